/*
 * Runs a shop and an exit popup from cached copies of the "TotalPoints" and "TotalCrystal" prefs.
 * checkForLock enables each buy button only while the item is not yet owned and the balance covers
 * its price: 10 crystals for a power stone, 15 for one-minute mode, and 3000, 5000 and 7000 points
 * for themes 2 to 4. Each purchase subtracts from the cache, writes it and any ownership flag
 * back, saves, then reruns checkForLock.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShopScreen : MonoBehaviour {


	public TextMesh Points;
	public TextMesh Crystals;
	public int _points,_crystals;

	public Button PowerStoneButton;
	public Button OneminBuyButton;
	public Button Theme2BuyButton;
	public Button Theme3BuyButton;
	public Button Theme4BuyButton;
	public Button ShopButton;
	public GameObject ShopScreenObject;

	public GameObject ExitPopup;
	// Use this for initialization
	void Start () 
	{
		_points = PlayerPrefs.GetInt("TotalPoints",0);
		_crystals = PlayerPrefs.GetInt("TotalCrystal",0);
		Points.text  = PlayerPrefs.GetInt("TotalPoints",0).ToString();
		Crystals.text = PlayerPrefs.GetInt("TotalCrystal",0).ToString();
		checkForLock(); 
	}
	void Update()
	{

        // Escape closes the shop if it is open; otherwise it toggles the exit popup.
        if (Input.GetKeyDown(KeyCode.Escape))
		   {

			Debug.Log("Escape");
			if(ShopScreenObject.activeSelf)
			{
			   ShopScreenClose();
			}	  
			else if(ExitPopup.activeSelf)
			  ExitPopup.SetActive(false);
			else
			  ExitPopup.SetActive(true);


		   }
	}
	
	public void ExitPopupYes()
	{
		 SoundManager.Instance.PlayTapSound();
         Application.Quit();
	}
	public void ExitPopupNo()
	{
     SoundManager.Instance.PlayTapSound();
     ExitPopup.SetActive(false);	
	}
	
	void checkForLock()
	{
	    _points = PlayerPrefs.GetInt("TotalPoints",0);
		_crystals = PlayerPrefs.GetInt("TotalCrystal",0);
		Points.text  = PlayerPrefs.GetInt("TotalPoints",0).ToString();
		Crystals.text = PlayerPrefs.GetInt("TotalCrystal",0).ToString();
		
		if(_crystals >= 10)
		{
			PowerStoneButton.interactable = true;
		}
		else
		{
			
			PowerStoneButton.interactable = false;
		}
		
		
		// An owned item stays disabled even with enough balance, which is why the flag is checked
		// before the price.
		if(PlayerPrefs.GetInt("OneMin",0) == 1)
		{
			OneminBuyButton.interactable = false;
		}
		else if(_crystals >= 15)
		{
			OneminBuyButton.interactable = true;
		}
		else
		{
			
			OneminBuyButton.interactable = false;
		}
		
		if(PlayerPrefs.GetInt("t2",0) == 1)
		{
			Theme2BuyButton.interactable = false;
		}
		else if(_points >= 3000)
		{
			Theme2BuyButton.interactable = true;
		}
		else
		{
			
			Theme2BuyButton.interactable = false;
		}
		
		if(PlayerPrefs.GetInt("t3",0) == 1)
		{
			Theme3BuyButton.interactable = false;
		}
		else if(_points >= 5000)
		{
			Theme3BuyButton.interactable = true;
		}
		else
		{
			
			Theme3BuyButton.interactable = false;
		}
		
		if(PlayerPrefs.GetInt("t4",0) == 1)
		{
			Theme4BuyButton.interactable = false;
		}
		else if(_points >= 7000)
		{
			Theme4BuyButton.interactable = true;
		}
		else
		{
			
			Theme4BuyButton.interactable = false;
		}
		
		
	}
	
	public void ShopScreenOpen()
	{
     MyAdManager.Instace.ShowInterstitial();
	 MyAdManager.Instace.LoadInterstitial();

		ShopScreenObject.SetActive(true);
		SoundManager.Instance.PlayTapSound();
		ShopButton.interactable = false;
	}
	
	public void ShopScreenClose()
	{
		 SoundManager.Instance.PlayTapSound();
         ShopScreenObject.SetActive(false);
		ShopButton.interactable = true;	
		
	}
	
	public void PowerStonePurchase()
	{
		 SoundManager.Instance.PlayTapSound();
		// Purchases do not test the balance themselves; they rely on checkForLock having disabled
		// the button when the balance is short.
		_crystals -= 10;
		PlayerPrefs.SetInt("TotalCrystal",_crystals);
		// PowerStones is a count that grows by one per purchase rather than a flag, so only the
		// crystal balance locks this button.
		int powerStones = PlayerPrefs.GetInt("PowerStones",0);
		powerStones++;
		PlayerPrefs.SetInt("PowerStones",powerStones);
		PlayerPrefs.Save();
		// checkForLock reloads the cached totals from prefs and refreshes the buttons at once,
		// so a second tap cannot spend a balance that is already gone.
		checkForLock();
	}
	
	public void Theme2Unlock()
	{
		 SoundManager.Instance.PlayTapSound();
		// For example, starting from 3500 points, 500 is saved. checkForLock then keeps this
		// button off through "t2", and Theme3 needs 5000, so it stays off too.
		_points -= 3000;
		PlayerPrefs.SetInt("TotalPoints",_points);
		Theme2BuyButton.interactable = false;
		PlayerPrefs.SetInt("t2",1);
		PlayerPrefs.Save();
		checkForLock();

	}
	
	public void Theme3Unlock()
	{
		 SoundManager.Instance.PlayTapSound();
		_points -= 5000;
		PlayerPrefs.SetInt("TotalPoints",_points);
		Theme3BuyButton.interactable = false;
		PlayerPrefs.SetInt("t3",1);
		PlayerPrefs.Save();
		checkForLock();
	}
	
	public void Theme4Unlock()
	{
		 SoundManager.Instance.PlayTapSound();
		_points -= 7000;
		PlayerPrefs.SetInt("TotalPoints",_points);
		Theme4BuyButton.interactable = false;
		PlayerPrefs.SetInt("t4",1);
		PlayerPrefs.Save();
		checkForLock();	
	}
	
	public void OneMinuteUnlock()
	{
		 SoundManager.Instance.PlayTapSound();
		_crystals -= 15;
		PlayerPrefs.SetInt("TotalCrystal",_crystals);
		OneminBuyButton.interactable = false;
		PlayerPrefs.SetInt("OneMin",1);
		PlayerPrefs.Save();
		checkForLock();
	}
}
