/*
 * Drives a vehicle-selection screen. Arrow buttons step an index through the Vehicles array,
 * showing one vehicle and its matching CharacterInfo panel. The lock overlay, price and Buy/Select
 * buttons are set from PlayerPrefs keys of the form Vehicle{n}Status, where 1 means owned. Cash
 * lives in the Cash pref: BuyButtonClicked opens a confirmation or a not-enough-cash dialog, and
 * ConfirmBuy then deducts the price and marks the vehicle owned. Selecting stores SelectedVehicle
 * and loads the level-selection scene after an interstitial, and a finished rewarded Unity ad adds
 * cash.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.Advertisements;
using UnityEngine.UI;


public class CharacterSelectionScript : MonoBehaviour
{

    public Text cashText, VehiclePriceText;
    public GameObject BuyButton,SelectButton,Locked,VideoButton,BuyDialog,NotEnoughCashDialog,Loading;
    public GameObject right,left;
    /// <summary>
    /// Index of the vehicle on display; the arrows move it by one, and the buy and select handlers
    /// act on it.
    /// </summary>
    private int DefaultVehicle;
    /// <summary>
    /// Prices are shifted by one against Vehicles: vehicle n costs VehiclePrices[n - 1], because
    /// vehicle 0 is marked owned, so vehicle 3 reads VehiclePrices[2].
    /// </summary>
    public int[] VehiclePrices;
    public GameObject[] Vehicles,CharacterInfo;
    void Awake()
    {
        // Each visit starts at vehicle 0 and resets the stored selection to it, so SelectedVehicle
        // keeps another value only once Select is pressed.
        PlayerPrefs.SetInt("SelectedVehicle", 0);
        DefaultVehicle = 0;
        Time.timeScale = 1;
        HideAllVehicles();
        Vehicles[0].SetActive(true);
        cashText.text = " "+ PlayerPrefs.GetInt("Cash");
        // Vehicle 0 is marked owned on every load, so it never shows a price.
        PlayerPrefs.SetInt("Vehicle0Status",1);
        for (int a = 0; a < Vehicles.Length; a++)
        {
            if (PlayerPrefs.GetInt("Vehicle" + a + "Status") == 1)
            {
                Locked.SetActive(false);
                VehiclePriceText.text = string.Empty;
            }
        }
    }

    void Start()
    {
        GameObject.Find("MainmenuSound").GetComponent<AudioSource>().volume = PlayerPrefs.GetFloat("Music");
        Time.timeScale = 1;
    }

    /// <summary>
    /// Update this instance.
    /// </summary>
    void Update()
    {
        // Disabling the arrow Button at either end keeps DefaultVehicle within 0 to
        // Vehicles.Length - 1, which LeftClicked and RightClicked rely on when they index Vehicles
        // and CharacterInfo.
        if (DefaultVehicle == Vehicles.Length - 1)
        {
            right.GetComponent<Button>().enabled = false;
        }
		else
		{
			right.GetComponent<Button>().enabled = true;
		}

        if (DefaultVehicle == 0)
        {
            left.GetComponent<Button>().enabled = false;
        }
		else
		{
			left.GetComponent<Button>().enabled = true;
		}

		// Checked every frame, so the video button appears only while Unity Ads reports an ad
		// ready.
		if (Advertisement.IsReady ())
		{
			VideoButton.SetActive (true);
		} else
		{
			VideoButton.SetActive (false);
		}
    }

    void Cheat()
    {
        for (int a = 1; a <= Vehicles.Length; a++)
        {
            PlayerPrefs.SetInt("Vehicle" + (a) + "Status", 1);
        }
    }

    public void BackButtonClicked() {
        Application.LoadLevel("MainMenu");
    }

    void HideAllVehicles() {
        for (int a = 0; a < Vehicles.Length; a++)
        {
            Vehicles[a].SetActive(false);
        }
    }

    public void LeftClicked() {
        DefaultVehicle--;
        HideAllVehicles();
        Vehicles[DefaultVehicle].SetActive(true);
        showVehicleInfo(DefaultVehicle);
    }

    public void RightClicked()
	{
        DefaultVehicle++;
        HideAllVehicles();
        Vehicles[DefaultVehicle].SetActive(true);
        showVehicleInfo(DefaultVehicle);
    }


    void HideCharacterInfo()
	{
        foreach(GameObject g in CharacterInfo)
		{
            g.SetActive(false);
        }
    }

    /// <summary>
    /// A status pref that was never set reads as 0, so any vehicle not yet bought shows as locked,
    /// with its price followed by a dollar sign.
    /// </summary>
    public void showVehicleInfo(int vehicleNo)
    {
		HideCharacterInfo();
		CharacterInfo[vehicleNo].SetActive(true);
		
		if (vehicleNo != 0) {
			var statusPref = PlayerPrefs.GetInt("Vehicle" + vehicleNo + "Status");
			if (statusPref == 0)
			{
                Locked.SetActive(true);
                BuyButton.SetActive(true);
                SelectButton.SetActive(false);
                VehiclePriceText.text = VehiclePrices[vehicleNo - 1] + "$";
            }
			else if (statusPref == 1)
			{
                SelectButton.SetActive(true);
                Locked.SetActive(false);
                BuyButton.SetActive(false);
                VehiclePriceText.text = string.Empty;
            }
        } else if (vehicleNo == 0) {
            Locked.SetActive(false);
            BuyButton.SetActive(false);
            SelectButton.SetActive(true);
            VehiclePriceText.text = string.Empty;
        }
    }
			
    public void BuyButtonClicked()
    {
        // This only opens a dialog; cash is not changed until ConfirmBuy.
        var cashCurrent = PlayerPrefs.GetInt("Cash");

        if (cashCurrent >= VehiclePrices[DefaultVehicle -1])
        {
            BuyDialog.SetActive(true);
        }
        else
        {
           NotEnoughCashDialog.SetActive(true);
        }

    }

    public void NocashClicked()
    {
        NotEnoughCashDialog.SetActive(false);
    }

    public void CancleBuy()
    {
        BuyDialog.SetActive(false);
    }

    public void ConfirmBuy()
    {
		BuyDialog.SetActive(false);
		// Marks the displayed vehicle owned and deducts its price, e.g. 700 cash and a price of
		// 500 leaves 200. It then switches the panel to the owned state directly rather than
		// through showVehicleInfo.
		PlayerPrefs.SetInt("Vehicle" + DefaultVehicle + "Status", 1);

		int cash = PlayerPrefs.GetInt("Cash");
		cash -= VehiclePrices[DefaultVehicle - 1];

        PlayerPrefs.SetInt("Cash", cash);

		BuyButton.SetActive(false);
		cashText.text = cash + string.Empty;
		VehiclePriceText.text = string.Empty;
		Locked.SetActive(false);
        SelectButton.SetActive(true);
    }

    public void SelectButtonClicked()
    {
        int v = PlayerPrefs.GetInt("Vehicle" + DefaultVehicle + "Status");
        print("Vehicle Status : " + v);
        // An owned vehicle, or index 1, is stored as SelectedVehicle; any other case falls back to
        // the buy flow.
        if (v == 1 || DefaultVehicle == 1)
        {
            PlayerPrefs.SetInt("SelectedVehicle", DefaultVehicle);
            StartCoroutine(ShowLoading());

        }
        else
        {
            BuyButtonClicked();
        }
    }

    /// <summary>
    /// Shows the loading overlay for a second, asks the GoogleMobileAdsDemoScript in the scene for
    /// an interstitial, then waits another second before loading LevelSelection. The waits use
    /// scaled time, which Awake and Start set to 1.
    /// </summary>
    IEnumerator ShowLoading()
    {
        Loading.SetActive(true);
        yield return new WaitForSeconds(1f);
        FindObjectOfType<GoogleMobileAdsDemoScript>().ShowInterstitial();
        yield return new WaitForSeconds(1f);
        Application.LoadLevel("LevelSelection");
    }

	public void ShowRewardedAd()
	{
		if (!Advertisement.IsReady("rewardedVideo"))
		{
			Debug.Log(string.Format("Ads not ready for placement '{0}'", "rewardedVideo"));
			return;
		}

		// HandleShowResult runs when the ad closes, and only a Finished result grants cash.
		var options = new ShowOptions { resultCallback = HandleShowResult };
		Advertisement.Show("rewardedVideo", options);
	}

	private void HandleShowResult(ShowResult result)
	{
		switch (result)
		{
		case ShowResult.Finished:
			Debug.Log("The ad was successfully shown.");
			RewardCash();
			break;
		case ShowResult.Skipped:
			Debug.Log("The ad was skipped before reaching the end.");
			break;
		case ShowResult.Failed:
			Debug.LogError("The ad failed to be shown.");
			break;
		}
	}

		/// <summary>
		/// Adds a fixed 10 to the stored cash and refreshes the label.
		/// </summary>
		public void RewardCash() {
		int cash = PlayerPrefs.GetInt("Cash");
		cash += 10;

		PlayerPrefs.SetInt("Cash", cash);
		cashText.text = cash + string.Empty;
		}
}
