/*
 * Checks the prefs wrapper and the random filler. Values written through PlayerPrefsX are stored
 * as a string that is not the plain value, read back only under the key they were written to, and
 * rejected after any change. A missing key reads as success with 0.
 */
using System.Linq;
using PRIDALIN;
using UnityEngine;
using Xunit;

public class PrefsTests : GameTest
{
	[Fact]
	public void PlayerPrefsX_gives_back_what_it_stored_and_zero_for_a_missing_key ()
	{
		PlayerPrefsX.SetInt ("coins", 42);
		PlayerPrefsX.SetFloat ("speed", 2.5f);
		PlayerPrefsX.SetString ("player", "ana");
		Assert.True (PlayerPrefsX.GetInt ("coins", out int coins) && coins == 42);
		Assert.True (PlayerPrefsX.GetFloat ("speed", out float speed) && speed == 2.5f);
		Assert.True (PlayerPrefsX.GetString ("player", out string player) && player == "ana");
		Assert.NotEqual ("42", PlayerPrefs.GetString ("coins"));
		Assert.True (PlayerPrefsX.GetInt ("never", out int none) && none == 0);
	}

	[Fact]
	public void PlayerPrefsX_refuses_an_altered_value_and_one_moved_to_another_key ()
	{
		PlayerPrefsX.SetInt ("coins", 42);
		string stored = PlayerPrefs.GetString ("coins");
		// The same stored string under another key fails, so the stored form is tied to its key.
		PlayerPrefs.SetString ("gems", stored);
		Assert.False (PlayerPrefsX.GetInt ("gems", out _));
		int at = stored.Length / 2;
		// Swapping one middle character for A, or for B when it is already A, always changes the
		// string.
		PlayerPrefs.SetString ("coins", stored.Substring (0, at) + (stored [at] == 'A' ? 'B' : 'A') + stored.Substring (at + 1));
		Assert.False (PlayerPrefsX.GetInt ("coins", out _));
	}

	[Fact]
	public void FillArray_gives_distinct_values_in_range ()
	{
		// The upper bound is exclusive, so the ten values must be 3 to 12, each exactly once.
		int[] values = RandoNos.FillArray (3, 13, 10);
		Assert.Equal (10, values.Distinct ().Count ());
		Assert.All (values, v => Assert.InRange (v, 3, 12));
	}
}
