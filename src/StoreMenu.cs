/*
 * Runs the car store: one car from CarsToDisplay is shown at a time with its details panel, and
 * the player can cycle cars and colours, buy with the "TotalCash" balance, and move on to the
 * "Tracks" scene. Ownership is a non-empty "InCollection" + car name string in PlayerPrefs.
 * setLockNText re-reads it after each car change or purchase to lock or unlock the race button and
 * slide the price tag. Start sets ActiveCar, so it must run before any button handler.
 */
using UnityEngine;

public class StoreMenu : MonoBehaviour {

	int ind=0;
	public UIButton RaceBtn,BuyBtn;
	public GameObject[] CarsToDisplay;
	GameObject ActiveCar;
	public AudioClip MainSound;
	string selectedCarForPurchase;

	public Notification Notify;
	public GameObject PriceTag;
	public UILabel Price,PriceText,TotalPrice;
	public GameObject PlayBtn,LoadingNotif;
	public GameObject[] MyDetails;

	/// <summary>
	/// Saved as "MyColour" on purchase or race, and copied from the new car's ShowRoomDisplay.ind
	/// when switching cars.
	/// </summary>
	int colourInd = 0;
	// Use this for initialization
	void Start () {
		ActiveCar = CarsToDisplay [0];
		AudioSource.PlayClipAtPoint (MainSound, Camera.main.transform.position);

		TotalPrice.text = string.Empty + PlayerPrefs.GetFloat ("TotalCash", 0f).ToString ("F0");
		setLockNText ();
	}

	/// <summary>
	/// Update clears this flag after acting on it, so each time it is raised selectedCarForPurchase
	/// is marked owned once.
	/// </summary>
	public static bool CarPurchaseSuccesfully = false;

	// Update is called once per frame
	void Update () {
		if(CarPurchaseSuccesfully) {
			CarPurchaseSuccesfully = false;
			UnlockSpecificCar();
		}
	}

	public void Back(){
		Application.LoadLevel ("MainMenu");
	}

	public GameObject GetActiveCar()
	{
		return ActiveCar;
	}

	public void Buy(){
		selectedCarForPurchase = "InCollection" + ActiveCar.name;
		// Example: with 500 cash and a 300 price, 200 is saved, the car is marked owned and the
		// chosen colour is saved too.
		if (PlayerPrefs.GetFloat("TotalCash", 0f) >= ActiveCar.GetComponent<ShowRoomDisplay> ().MyPrice) {
			float cash = PlayerPrefs.GetFloat ("TotalCash", 0f);
			cash -= ActiveCar.GetComponent<ShowRoomDisplay> ().MyPrice;
			PlayerPrefs.SetFloat ("TotalCash", cash);
				TotalPrice.text =  string.Empty + PlayerPrefs.GetFloat("TotalCash", 0f).ToString("F0");
				PlayerPrefs.SetString(selectedCarForPurchase,"True");
			PlayerPrefs.SetInt("MyColour",colourInd);
			Notify.gameObject.SetActive(true);
			Notify.MyText("Purchased");
		}
		else
		{
			Notify.MyText("Less   Cash");
		}
		setLockNText();
	}

	public void  NextLevel()
	{
		string collectionKey = "InCollection" + ActiveCar.name;
		// Only an owned car becomes "SelectedCar"; the scene loads either way, and for an unowned
		// car the earlier selection stays.
		if (PlayerPrefs.GetString (collectionKey, string.Empty) != string.Empty) {
			PlayerPrefs.SetString ("SelectedCar", ActiveCar.name);
			PlayerPrefs.SetInt("MyColour",colourInd);
		}
		PlayBtn.SetActive (false);LoadingNotif.SetActive(true);
		Application.LoadLevel ("Tracks");
	}

	void UnlockSpecificCar() {
		PlayerPrefs.SetString(selectedCarForPurchase, "True");
	}
	
	private void setLockNText() {
		string collectionKey = "InCollection" + ActiveCar.name;
		if (PlayerPrefs.GetString(collectionKey, string.Empty) == string.Empty) {
			RaceBtn.enabled = false;
			RaceBtn.transform.FindChild("Locked").gameObject.SetActive(true);
			// When locked, the price tag slides to local y 286.72 and the text shows the
			// shortfall; for example, a price of 800 with 300 cash reads 500 more coins.
			iTween.MoveTo(PriceTag.gameObject,iTween.Hash("y",286.72f,"islocal",true,"easetype",iTween.EaseType.easeOutCirc,"time",0.3f));
			if(PlayerPrefs.GetFloat ("TotalCash", 0f) < ActiveCar.GetComponent<ShowRoomDisplay> ().MyPrice)
				PriceText.text = "You need " + (ActiveCar.GetComponent<ShowRoomDisplay> ().MyPrice - PlayerPrefs.GetFloat ("TotalCash", 0f)) + " more coins to buy this car";
			else 
				PriceText.text = "You can buy this";
			Price.text = "Price: " + ActiveCar.GetComponent<ShowRoomDisplay> ().MyPrice;
		} else {
			RaceBtn.enabled = true;
			RaceBtn.transform.FindChild("Locked").gameObject.SetActive(false);
			iTween.MoveTo(PriceTag.gameObject,iTween.Hash("y",450.9799f,"islocal",true,"easetype",iTween.EaseType.easeOutBack,"time",0.2f));

		}
	}

	public void Next(){
				CarsToDisplay[ind].SetActive(false);
		MyDetails [ind].SetActive (false);
		ind = (ind + 1) % CarsToDisplay.Length;
				CarsToDisplay[ind].SetActive(true);
		MyDetails [ind].SetActive (true);
		ActiveCar = CarsToDisplay [ind];
		colourInd = ActiveCar.GetComponent<ShowRoomDisplay> ().ind;
		setLockNText ();
	}

	public void Previous(){
		CarsToDisplay[ind].SetActive(false);
		MyDetails [ind].SetActive (false);
				// Wraps from the first car to the last.
				ind = ind-1;
		if(ind<0)
			ind = CarsToDisplay.Length-1;
				CarsToDisplay[ind].SetActive(true);
		MyDetails [ind].SetActive (true);
		ActiveCar = CarsToDisplay [ind];
		colourInd = ActiveCar.GetComponent<ShowRoomDisplay> ().ind;
		setLockNText ();
	}

	public void NextColour()
	{
		colourInd = (colourInd+1) % 6;
		ActiveCar.GetComponent<ShowRoomDisplay> ().NextColour ();
	}
}
