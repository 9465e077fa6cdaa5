using UnityEngine;

/// <summary>
/// Every launch marks the car named "1" as owned, since the store checks "InCollection" plus the
/// car's name.
/// </summary>
public class MenuManager : MonoBehaviour {

	public GameObject Loading,Play;
	// Use this for initialization
	void Start () {
	
		PlayerPrefs.SetString("InCollection1","Collected");

	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void play()
	{
		Loading.SetActive (true);
		Play.SetActive (false);
		Application.LoadLevel ("Store");
	}
				   
	public void MoreGames()
	{

	}

	public void OtherGame()
	{

		Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.othergame");
	}

}
