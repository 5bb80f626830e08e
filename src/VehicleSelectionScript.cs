/*
 * Drives the vehicle garage menu. One model is visible at a time, and the arrows step a 1-based
 * position through the Vehicles array. showVehicleInfo then sets the stat bars and the locked, buy
 * or select state for that position. Ownership and cash persist in PlayerPrefs under keys such as
 * "Vehicle3Status" and "Cash". Buying runs from BuyButtonClicked through the confirm dialog to
 * ConfirmBuy. Selecting stores the position in "SelectedVehicle" and loads Level1 after a short
 * loading screen.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using GoogleMobileAds.Api;
using GoogleMobileAds;
using UnityEngine.Advertisements;
public class VehicleSelectionScript : MonoBehaviour {

	public Text cashText;
	public GameObject BuyButton, SelectButton, Locked;
	public Text VehiclePriceText;
	public GameObject BuyDialog, NotEnoughCashDialog, Loading, right, left;
	/// <summary>
	/// Three fill bars for power, handling and brake, each filled from 0 to 1.
	/// </summary>
	public Image[] VehicleInfo;

	/// <summary>
	/// 1-based position of the shown vehicle; position n displays Vehicles[n-1].
	/// </summary>
	int DefaultVehicle;
	/// <summary>
	/// Prices start at position 2: position n costs VehiclePrices[n-2], so position 1 has no entry.
	/// </summary>
	public int[] VehiclePrices;

	public GameObject[] Vehicles;

	void Awake()
	{
		// The second argument turns Unity Ads test mode off.
		Advertisement.Initialize ("YOUR_UNITY_ADS_GAME_ID",false);
		// Each visit resets the stored choice and the shown position to vehicle 1, matching
		// Vehicles[0] being activated below.
		PlayerPrefs.SetInt ("SelectedVehicle", 1);
		DefaultVehicle = 1;
		// Restores normal time, because ShowLoading's WaitForSeconds runs on scaled time and would
		// never finish at zero.
		Time.timeScale = 1;
		HideAllVehicles ();
		Vehicles [0].SetActive (true);
		cashText.text = " " + PlayerPrefs.GetInt ("Cash");
		PlayerPrefs.SetInt ("Vehicle" + 0 + "Status", 1);
		for (int i = 0; i < Vehicles.Length; i++) {
			if (PlayerPrefs.GetInt ("Vehicle"+i+"Status") == 1) {
				Locked.SetActive (false);
				VehiclePriceText.text = string.Empty;
			}
		}

	}

	void Start()
	{
		GameObject.Find ("MainmenuSound").GetComponent<AudioSource> ().volume = PlayerPrefs.GetFloat ("Music");
	}


	void Update()
	{
		// Re-checked every frame: the right arrow is disabled at the last position and the left
		// arrow at the first.
		if(DefaultVehicle==Vehicles.Length)
			right.GetComponent<Button>().enabled= false;
		else right.GetComponent<Button>().enabled= true;
		if(DefaultVehicle==1)
			left.GetComponent<Button>().enabled= false;
		else left.GetComponent<Button>().enabled= true;

	}


	public void BackButtonClicked()
	{
		SceneManager.LoadScene ("LevelSelection");
	}

	void HideAllVehicles()
	{
		for (int i=0;i<Vehicles.Length; i++) {
			Vehicles [i].SetActive (false);
		}
	}

	public void LeftClicked()
	{
		// Each branch shows the model one position lower, Vehicles[n-2]; position 1 has no branch.
		if (DefaultVehicle == 1) {

		}
		else if (DefaultVehicle == 2) {
			HideAllVehicles ();
			Vehicles [0].SetActive (true);

		}
		else if (DefaultVehicle == 3) {
			HideAllVehicles ();
			Vehicles [1].SetActive (true);
		}else if (DefaultVehicle == 4) {
			HideAllVehicles ();
			Vehicles [2].SetActive (true);
		}else if (DefaultVehicle == 5) {
			HideAllVehicles ();
			Vehicles [3].SetActive (true);
		}else if (DefaultVehicle == 6) {
			HideAllVehicles ();
			Vehicles [4].SetActive (true);
		}else if (DefaultVehicle == 7) {
			HideAllVehicles ();
			Vehicles [5].SetActive (true);
		}

		// Position 1 wraps to Vehicles.Length, and any other position steps down. For example, at
		// position 3 the branch shows Vehicles[1] and the position becomes 2.
		if (DefaultVehicle == 1) {
			DefaultVehicle = Vehicles.Length;
		}
		else
			DefaultVehicle--;

		showVehicleInfo (DefaultVehicle);
	}

	public void RightClicked()
	{
		// Branches cover positions 1 to 6 and show Vehicles[n], the next model.
		if (DefaultVehicle == 1) {
			HideAllVehicles ();
			Vehicles [1].SetActive (true);
		}
		else if (DefaultVehicle == 2) {
			HideAllVehicles ();
			Vehicles [2].SetActive (true);
		}
		else if (DefaultVehicle == 3) {
			HideAllVehicles ();
			Vehicles [3].SetActive (true);
		}
		else if (DefaultVehicle == 4) {
			HideAllVehicles ();
			Vehicles [4].SetActive (true);
		}else if (DefaultVehicle == 5) {
			HideAllVehicles ();
			Vehicles [5].SetActive (true);
		}else if (DefaultVehicle == 6) {
			HideAllVehicles ();
			Vehicles [6].SetActive (true);
		}

		// The last position wraps to 1, and any other position steps up. For example, at position
		// 2 the branch shows Vehicles[2] and the position becomes 3.
		if (DefaultVehicle == Vehicles.Length) {
			DefaultVehicle = 1;
		}
		else
			DefaultVehicle++;

		showVehicleInfo (DefaultVehicle);
	}

	/// <summary>
	/// Image.fillAmount takes 0 to 1, so these values set how full each stat bar is.
	/// </summary>
	void ShowDetails(float power,float handling,float brake)
	{
		VehicleInfo [0].fillAmount = power;
		VehicleInfo [1].fillAmount = handling;
		VehicleInfo [2].fillAmount = brake;
	}


	public void showVehicleInfo(int vehicleNo)
	{
		// Fixed stat table for positions 1 to 7; for example, position 4 fills the bars to 0.6,
		// 0.7 and 0.8.
		if (DefaultVehicle == 1) {
			ShowDetails (0.3f, 0.38f, 0.5f);
		}
		if (DefaultVehicle == 2) {
			ShowDetails (0.4f, 0.5f, 0.6f);
		}
		if (DefaultVehicle == 3) {
			ShowDetails (0.5f, 0.6f, 0.6f);
		}
		if (DefaultVehicle == 4) {
			ShowDetails (0.6f, 0.7f, 0.8f);
		}
		if (DefaultVehicle == 5) {
			ShowDetails (0.6f, 0.8f, 0.9f);
		}
		if (DefaultVehicle == 6) {
			ShowDetails (0.7f, 0.8f, 0.9f);
		}
		if (DefaultVehicle == 7) {
			ShowDetails (0.8f, 0.9f, 0.9f);
		}

		// A status of 0, which is also what PlayerPrefs returns for a missing key, means locked:
		// show the price and Buy. A status of 1 means owned. For example, vehicleNo 3 reads
		// Vehicle3Status and, if locked, shows VehiclePrices[1].
		if (vehicleNo != 1) {
			int keyStatus = PlayerPrefs.GetInt ("Vehicle" + vehicleNo + "Status");
			if (keyStatus == 0) {
				Locked.SetActive (true);
				BuyButton.SetActive (true);
				SelectButton.SetActive (false);
				VehiclePriceText.text = VehiclePrices [vehicleNo-2] + "$";
			} else if (keyStatus == 1) {
				
				SelectButton.SetActive (true);
				Locked.SetActive (false);
				BuyButton.SetActive (false);
				VehiclePriceText.text = string.Empty;
			}
		} else if (vehicleNo == 1) {
			Locked.SetActive (false);
			BuyButton.SetActive (false);
			SelectButton.SetActive (true);
			VehiclePriceText.text = string.Empty;
		}

	}

	public void BuyButtonClicked()
	{
		int cash =  PlayerPrefs.GetInt ("Cash");
		// Opens the confirm dialog only when stored cash covers the price; for example, 500 cash
		// against a price of 800 opens the not-enough-cash dialog instead.
		if (cash >= VehiclePrices [DefaultVehicle - 2]) {
			BuyDialog.SetActive (true);
		} else {
			NotEnoughCashDialog.SetActive (true);
		}	
	}

	public void NocashClicked()
	{
		NotEnoughCashDialog.SetActive (false);
	}

	public void CancleBuy()
	{
		BuyDialog.SetActive (false);
	}

	public void ConfirmBuy()
	{
		// Cash is not checked again here; the dialog only opens after BuyButtonClicked's check.
		// The price is deducted and the UI is switched to the same owned state that
		// showVehicleInfo uses.
		BuyDialog.SetActive (false);
		PlayerPrefs.SetInt ("Vehicle" + DefaultVehicle + "Status", 1);
		int cash =  PlayerPrefs.GetInt ("Cash");
		cash = cash - VehiclePrices [DefaultVehicle - 2];
		PlayerPrefs.SetInt ("Cash", cash);
		BuyButton.SetActive (false);
		cashText.text = cash + string.Empty;
		VehiclePriceText.text = string.Empty;
		Locked.SetActive (false);
		SelectButton.SetActive (true);
	}

	public void PlayClicked()
	{
		StartCoroutine (ShowLoading ());
	}



	public void SelectButtonClicked()
	{
		// Position 1 is selectable without a status key, while locked vehicles fall through to the
		// buy flow.
		int keyStatus = PlayerPrefs.GetInt ("Vehicle" + DefaultVehicle + "Status");
		print ("Vehicle Status : " + keyStatus);
		if (keyStatus == 1 || DefaultVehicle == 1) {
			PlayerPrefs.SetInt ("SelectedVehicle", DefaultVehicle);
			StartCoroutine (ShowLoading ());
		} else {
			BuyButtonClicked ();
		}
	
	}

	IEnumerator ShowLoading()
	{
		// Shows the loading panel for one second of scaled time before switching to Level1.
		Loading.SetActive (true);
		yield return new WaitForSeconds (1.0f);
		SceneManager.LoadScene ("Level1");

	}

	public void MoreAppsClicked()
	{
		Application.OpenURL ("https://play.google.com/store/apps/developer?id=Sample+Studio");
	}





	public void showExitDialouge()
	{
		
		// Plays a Unity Ads video when one is ready, otherwise asks the scene's
		// GoogleMobileAdsDemoScript to show its interstitial.
		if (Advertisement.IsReady ())
			Advertisement.Show ();
		else
			FindObjectOfType<GoogleMobileAdsDemoScript>().ShowInterstitial();

	}


	public void YesClickedExitDial()
	{
		Application.Quit ();
	}



}
