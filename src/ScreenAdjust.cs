using UnityEngine;

public class ScreenAdjust : MonoBehaviour {

	// Use this for initialization
	void Awake () {
		// Runs in Awake so the 1280x800 windowed size is set before any Start.
		Screen.SetResolution( 1280, 800, false );
	}
}
