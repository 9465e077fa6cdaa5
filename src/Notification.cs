using UnityEngine;

public class Notification : MonoBehaviour {

	public UILabel MyLabel;
	private bool Move = false;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void MyText(string text)
	{
		gameObject.SetActive (true);
						MyLabel.text = text;
						Move = true;
		// Hidden again one second later; Invoke finds Disapear by its name.
		Invoke ("Disapear", 1f);
	}

	void Disapear()
	{
		gameObject.SetActive (false);

	}

}
