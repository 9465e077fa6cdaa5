/*
 * Sets a car's "Body" material from MyTexts: random under an "Enemy" root, the saved "MyColour"
 * index elsewhere, and stepped or set by index in the store.
 */
using UnityEngine;

public class ShowRoomDisplay : MonoBehaviour {

	public Material[] MyTexts;
		public int ind;
	public int MyPrice;
	// Use this for initialization
	void Awake () {
		if (Application.loadedLevelName != "Store") {
			int colourInd = 0;
			if(transform.root.name.Contains("Enemy"))
				colourInd = Random.Range(0,MyTexts.Length);
			else
			colourInd = PlayerPrefs.GetInt("MyColour",0);
			transform.FindChild("Body").transform.renderer.material = MyTexts [colourInd];
				}
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void NextColour()
	{
		// Wraps to 0 after the last material; with 4 materials, index 3 becomes 0.
		ind = (ind + 1) % MyTexts.Length;
		transform.FindChild ("Body").transform.renderer.material = MyTexts [ind];
	}

	public void SetMyTexture(int ind)
	{
		transform.FindChild ("Body").transform.renderer.material = MyTexts [ind];
	}
}
