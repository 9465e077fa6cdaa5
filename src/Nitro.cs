using UnityEngine;

public class Nitro : MonoBehaviour {

	public static int Nitrous = 0;
	public GameManager GM;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	/// <summary>
	/// NGUI press handler: Nitrous is 20 only while the button is held.
	/// </summary>
	void OnPress(bool isDown)
	{
		if (isDown) {
			Nitrous = 20;
			GM.ActivateNitro ();
		}
		else
		{
			Nitrous = 0;
			GM.DisableNitro ();
		}
	}
	
}
