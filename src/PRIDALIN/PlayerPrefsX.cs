/*
 * Stores ints, floats and strings in PlayerPrefs as obscured text. Each value is XORed with a key
 * built from a fixed key and the pref name, prefixed with a 10-letter checksum and Base64 encoded.
 * Reads reverse this, and their bool result says whether the checksum still matches. Encrypt,
 * Decrypt and CustomMD5 each call Init first, and the initiated flag keeps it to once per run.
 */
namespace PRIDALIN
{
	    using System;
		using UnityEngine;
		using System.Text;
		using System.Security.Cryptography;
		using Object = UnityEngine.Object;

		public class PlayerPrefsX
		{
			static bool initiated = false;

			/// <summary>
			/// A missing key counts as success with a default of 0, while a failed check gives -1
			/// and false. int.Parse runs outside Decrypt's try, so text that passes the check but
			/// is not an integer throws to the caller.
			/// </summary>
			public static bool GetInt (string key, out int data)
			{
					if (!PlayerPrefs.HasKey (key)) {
							data = 0;
							return true;
					}
          string dataout=null;
					if (Decrypt (PlayerPrefs.GetString (key), out dataout,key)) {
							data = int.Parse (dataout);
							return true;
					}
					data = -1;
					return false;
			}
			public static bool GetFloat (string key, out float data)
			{

					if (!PlayerPrefs.HasKey (key)) {
							data = 0.0f;
							return true;
					}
					string dataout=null;
					if (Decrypt (PlayerPrefs.GetString (key), out dataout,key)) {
							data = float.Parse (dataout);
							return true;
					}
					data = -1.0f;
					return false;
			}
			public static bool GetString (string key, out string data)
			{
					if (!PlayerPrefs.HasKey (key)) {
							data = string.Empty;
							return true;
					}
					string dataout=null;
					if (Decrypt (PlayerPrefs.GetString (key), out dataout,key)) {
							data = dataout;
							return true;
					}
					data = string.Empty;
					return false;
			}
			
			
			public static void SetInt (string key, int data)
			{

					PlayerPrefs.SetString (key, Encrypt (data.ToString (), key));
			}
			
			public static void SetFloat (string key, float data)
			{
					PlayerPrefs.SetString (key, Encrypt (data.ToString (), key));
			}
			
			public static void SetString (string key, string data)
			{

					PlayerPrefs.SetString (key, Encrypt (data, key));
			}
			public static void Save()
			{
				PlayerPrefs.Save();
			}
			public static void Init ()
			{         
					if (!initiated) {
							initiated = true;
							SetKey ("PLACEHOLDER_PREFS_KEY");
					}
			}
	
			static void SetKey (string _key)
			{
					Key = _key;
			}

			public static bool Decrypt (string _e, out string data,string additionalKey)
			{
					try {
							Init ();
							// After decoding, the first lengthOfFinalMD5 characters are the
							// checksum and the rest is the XORed value. Shorter text makes
							// Substring throw, and the catch turns that into false.
							string encodedIn = DecodeFrom64 (_e);
							string orignalMD5 = encodedIn.Substring (0, lengthOfFinalMD5);
  
							char[] deled = new char[encodedIn.Length - lengthOfFinalMD5];
							for (int i = lengthOfFinalMD5; i < encodedIn.Length; i++)
									deled [i - lengthOfFinalMD5] = encodedIn [i];
							char[] didata = new char[deled.Length];
							char[] key = DiffuseStrings (PlayerPrefsX.Key, additionalKey);
 
							int id = 0;
							for (int i = 0; i < deled.Length; i++) {
									if (id == key.Length)
											id = 0;
									didata [i] = (char)(deled [i] ^ key [id]);
									id++;
							}
              string st= new string  (didata);
							string newmd5 = CustomMD5 (st + additionalKey);
		  
							// The checksum covers the plain value plus the pref name, so a stored
							// string that is edited or copied under another key fails here.
							if (newmd5 != orignalMD5) {
                  
									data = "<<0>>";
									return false;
							} else {
                  
									data = st;
									return true;
							}
					} catch {          
							data = string.Empty;
							return false;
					}
			}
			
			public static string Encrypt (string data, string additionalKey)
			{
					Init ();

					int idkey = 0;
					char[] eled = data.ToCharArray ();
  
					// The key repeats when the value is longer: with a 5-character key, value
					// index 7 uses key index 2.
					char[] key = DiffuseStrings (Key, additionalKey);
					for (int i = 0; i < data.Length; i++) {
							if (idkey == key.Length)
									idkey = 0; 
							eled [i] = (char)(data [i] ^ key [idkey]);
							idkey++;
					}
					string orignalMD5 = CustomMD5 (data + additionalKey);
					return EncodeTo64 (orignalMD5 + new string (eled));
			}

			public static string DecodeFrom64 (string encodedData)
			{
					byte[] encodedDataAsBytes = System.Convert.FromBase64String (encodedData);
					string returnValue = 
			System.Text.Encoding.UTF8.GetString (encodedDataAsBytes);
					return returnValue;
			}

			public static string EncodeTo64 (string toEncode)
			{
         
						byte[] toEncodeAsBytes = System.Text.Encoding.UTF8.GetBytes (toEncode);
						string returnValue = System.Convert.ToBase64String (toEncodeAsBytes); 
						return returnValue;
  
			
			}
			
			static char[] DiffuseStrings (string d1, string d2)
			{
					char[] data1 = d1.ToCharArray ();
					char[] data2 = d2.ToCharArray ();
					char[] diffuseKey = new char[data1.Length];
          
					for (int i = 0; i < data1.Length; i++) {
							diffuseKey [i] = data1 [i];
							for (int j = 0; j < data2.Length; j++)              
									diffuseKey [i] ^= data2 [j];
					}
					return diffuseKey;
			}
			
			public static string CustomMD5 (string data)
			{
					Init ();  

		 
					// This is not the MD5 algorithm. Each of the lengthOfFinalMD5 positions mixes
					// every character of data with MD5_KEY twice, once through scaled sums and
					// once through XOR, and id carries on through MD5_KEY across positions rather
					// than being reset.
					int id = 0;
					char[] md5 = new char[lengthOfFinalMD5];
					for (int i = 0; i < lengthOfFinalMD5; i++) {
							md5 [i] = (char)0;
					}
					for (int i = 0; i < lengthOfFinalMD5; i++) {
							for (int j = 0; j < data.Length; j++) {     
	
									md5 [i] = (char)(int)((md5 [i] + data [j] + MD5_KEY [id] + i) * 0.25f);
									id++;
									if (id == MD5_KEY.Length)
											id = 0;                       
							}
							for (int j = 0; j < data.Length; j++) {
									md5 [i] = (char)(md5 [i] ^ data [j] ^ MD5_KEY [id]);
									id++;
									if (id == MD5_KEY.Length)
											id = 0;                     
							}  
 
							// Maps the mixed value to a capital letter: a value of 10 becomes 138,
							// 138 % 26 = 8, and 8 + 65 gives 'I'.
							int ch = (int)md5 [i];
							ch += 128;
							ch = ch % 26 + 65;
							md5 [i] = (char)ch; 
 
					}
					return new string (md5); 
			}
      
			private static string MD5_KEY = "PLACEHOLDER_CHECKSUM_KEY";
			private static string Key = "PLACEHOLDER_PREFS_KEY";
			private static int lengthOfFinalMD5 = 10;
		}
}
