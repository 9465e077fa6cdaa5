/*
 * Drives a track-selection menu in which each of three tracks has a main info panel and four
 * race-mode panels, all slid horizontally with iTween. One panel at a time is recorded in Opened.
 * Each button handler slides its panel in to local x 406, slides the previously open one out to
 * local x 771, then records the new one. Unlock progress comes from the PlayerPrefs key
 * "UnlokedLevels": Start reads it to hide lock overlays, and Track2 and Track3 read it again to
 * gate opening. Mode buttons write "RaceType" before a scene-loading method hides the open panel,
 * shows LoadingLabel and loads the track's scene.
 */
using UnityEngine;

public class TracksManager : MonoBehaviour {
	
	//level1's intels are here
	public GameObject Intel1;
	/// <summary>
	/// With Intel1 above as the first track's main panel, Intel1_0 to Intel1_3 are the mode panels
	/// opened by Track1_Versus, Track1_Solo, Track1_Classic and Track1_SmashCrash in that order,
	/// each returning to Intel1 through its Back_ method.
	/// </summary>
	public GameObject Intel1_0;
	public GameObject Intel1_1;
	public GameObject Intel1_2;
	public GameObject Intel1_3;

	//level2's intels are here
	public GameObject Intel2;
	/// <summary>
	/// Same layout for the second track, with Intel2 as the main panel that every Back_Track2_
	/// method returns to.
	/// </summary>
	public GameObject Intel2_0;
	public GameObject Intel2_1;
	public GameObject Intel2_2;
	public GameObject Intel2_3;

	//level3's intels are here
	public GameObject Intel3;
	/// <summary>
	/// Same layout for the third track, with Intel3 as the main panel that every Back_Track3_
	/// method returns to.
	/// </summary>
	public GameObject Intel3_0;
	public GameObject Intel3_1;
	public GameObject Intel3_2;
	public GameObject Intel3_3;

	//track controls
	public GameObject T2;
	/// <summary>
	/// T3 and T2 above are the locked-track buttons; each needs a child named "Lock" that Start
	/// hides once the track is unlocked, and each is shaken when pressed while still locked.
	/// </summary>
	public GameObject T3;

	/// <summary>
	/// Activated by City, Desert and Snow just before the scene load starts.
	/// </summary>
	public GameObject LoadingLabel;

	/// <summary>
	/// The panel currently slid in, or null before any Track method has run; the mode and Back
	/// methods move it out without a null check, so they rely on a track panel having been opened
	/// first.
	/// </summary>
	private GameObject Opened;
	// Use this for initialization
	void Start () {
	
		// Defaults to 1 when the key has never been saved, so on a first run only the first track
		// is usable and both locks stay visible.
		int UnlockedLevels = PlayerPrefs.GetInt("UnlokedLevels", 1);

		Debug.Log("Unlocked Levels: "+UnlockedLevels);

		// A value of 2 removes only the second lock; 3 or more removes both; 1, 0 or negative
		// values change nothing. If no child named "Lock" exists, FindChild returns null and
		// reading gameObject from it throws.
		if(UnlockedLevels == 2)
		{
			T2.transform.FindChild("Lock").gameObject.SetActive(false);
		}

		else if(UnlockedLevels >=3)
		{
			T2.transform.FindChild("Lock").gameObject.SetActive(false);
			T3.transform.FindChild("Lock").gameObject.SetActive(false);
		}



	}	
	
	// Update is called once per frame
	void Update ()
	{
	
	}


	//LEVEL ONE (CITY)
	public void Track1()
	{
		// The main panel slides in to local x 406 over 0.4 seconds with exponential ease-out, and
		// the previous panel, if any, slides out to local x 771 with the same timing, so both
		// moves run together.
		iTween.MoveTo(Intel1.gameObject,iTween.Hash("x",406,"islocal",true,"easetype", iTween.EaseType.easeOutExpo,"time", 0.4f));
		// The null check covers the first press after Start, when no panel is open yet.
		if(Opened != null){iTween.MoveTo(Opened.gameObject,iTween.Hash("x",771,"islocal",true,"easetype", iTween.EaseType.easeOutExpo,"time", 0.4f));}
		Opened = Intel1;
	}

	public void Track1_Versus()
	{
		// Stored in PlayerPrefs, so the choice survives the scene change: 1 Versus, 2 Solo, 3
		// Classic, 4 SmashCrash, with the same numbers for all three tracks.
		PlayerPrefs.SetInt("RaceType", 1);
		iTween.MoveTo(Intel1_0.gameObject,iTween.Hash("x",406,"islocal",true,"easetype", iTween.EaseType.easeOutExpo,"time", 0.4f));
		// Here Opened is normally Intel1, which slides out as the mode panel slides in.
		iTween.MoveTo(Opened.gameObject,iTween.Hash("x",771,"islocal",true,"easetype", iTween.EaseType.easeOutExpo,"time", 0.4f));
		Opened = Intel1_0;
	}

	public void Back_Track1_Versus()
	{
		// Reverses a mode selection: the main panel comes back in and the mode panel held in
		// Opened goes out, while the RaceType already written is left as it is.
		iTween.MoveTo(Intel1.gameObject,iTween.Hash("x",406,"islocal",true,"easetype", iTween.EaseType.easeOutExpo,"time", 0.4f));
		iTween.MoveTo(Opened.gameObject,iTween.Hash("x",771,"islocal",true,"easetype", iTween.EaseType.easeOutExpo,"time", 0.4f));
		Opened = Intel1;
	}

	public void Track1_Solo()
	{
		PlayerPrefs.SetInt("RaceType", 2);
		iTween.MoveTo(Intel1_1.gameObject,iTween.Hash("x",406,"islocal",true,"easetype", iTween.EaseType.easeOutExpo,"time", 0.4f));
		iTween.MoveTo(Opened.gameObject,iTween.Hash("x",771,"islocal",true,"easetype", iTween.EaseType.easeOutExpo,"time", 0.4f));
		Opened = Intel1_1;
	}

	public void Back_Track1_Solo()
	{
		iTween.MoveTo(Intel1.gameObject,iTween.Hash("x",406,"islocal",true,"easetype", iTween.EaseType.easeOutExpo,"time", 0.4f));
		iTween.MoveTo(Opened.gameObject,iTween.Hash("x",771,"islocal",true,"easetype", iTween.EaseType.easeOutExpo,"time", 0.4f));
		Opened = Intel1;
	}

	public void Track1_Classic()
	{
		PlayerPrefs.SetInt("RaceType", 3);
		iTween.MoveTo(Intel1_2.gameObject,iTween.Hash("x",406,"islocal",true,"easetype", iTween.EaseType.easeOutExpo,"time", 0.4f));
		iTween.MoveTo(Opened.gameObject,iTween.Hash("x",771,"islocal",true,"easetype", iTween.EaseType.easeOutExpo,"time", 0.4f));
		Opened = Intel1_2;
	}

	public void Back_Track1_Classic()
	{
		iTween.MoveTo(Intel1.gameObject,iTween.Hash("x",406,"islocal",true,"easetype", iTween.EaseType.easeOutExpo,"time", 0.4f));
		iTween.MoveTo(Opened.gameObject,iTween.Hash("x",771,"islocal",true,"easetype", iTween.EaseType.easeOutExpo,"time", 0.4f));
		Opened = Intel1;
	}

	public void Track1_SmashCrash()
	{
		PlayerPrefs.SetInt("RaceType", 4);
		iTween.MoveTo(Intel1_3.gameObject,iTween.Hash("x",406,"islocal",true,"easetype", iTween.EaseType.easeOutExpo,"time", 0.4f));
		iTween.MoveTo(Opened.gameObject,iTween.Hash("x",771,"islocal",true,"easetype", iTween.EaseType.easeOutExpo,"time", 0.4f));
		Opened = Intel1_3;
	}

	public void Back_Track1_SmashCrash()
	{
		iTween.MoveTo(Intel1.gameObject,iTween.Hash("x",406,"islocal",true,"easetype", iTween.EaseType.easeOutExpo,"time", 0.4f));
		iTween.MoveTo(Opened.gameObject,iTween.Hash("x",771,"islocal",true,"easetype", iTween.EaseType.easeOutExpo,"time", 0.4f));
		Opened = Intel1;
	}

	public void City()
	{
		// Opened is hidden outright rather than animated out, because the scene load follows at
		// once; a null Opened here would throw before the label is shown or the load starts.
		Opened.gameObject.SetActive(false);
		LoadingLabel.SetActive(true);
		// Application.LoadLevel loads by scene name, so a scene named "City" must be in the build
		// settings.
		Application.LoadLevel("City");
	}

	//LEVEL TWO (DESERT)
	public void Track2()
	{
		// Read again on each press rather than cached from Start, so the check uses the current
		// stored value.
		int UnlockedLevels = PlayerPrefs.GetInt("UnlokedLevels", 1);

		// Needs at least 2; with the default of 1 the button only shakes.
		if(UnlockedLevels > 1)
		{
			iTween.MoveTo(Intel2.gameObject,iTween.Hash("x",406,"islocal",true,"easetype", iTween.EaseType.easeOutExpo,"time", 0.4f));
			if(Opened != null){iTween.MoveTo(Opened.gameObject,iTween.Hash("x",771,"islocal",true,"easetype", iTween.EaseType.easeOutExpo,"time", 0.4f));}
			Opened = Intel2;
		}
		else
		{
			// Shakes T2's rotation for 0.5 seconds as locked-track feedback; Opened is left
			// unchanged, so whatever panel was open stays in place.
			iTween.ShakeRotation(T2.gameObject, iTween.Hash("z",45, "time", 0.5f,"amount",new Vector3(0, 0, 10)));
		}
	}

	/// <summary>
	/// The second track's mode and Back handlers mirror the first track's, using Intel2 and
	/// Intel2_0 to Intel2_3.
	/// </summary>
	public void Track2_Versus()
	{
		PlayerPrefs.SetInt("RaceType", 1);
		iTween.MoveTo(Intel2_0.gameObject,iTween.Hash("x",406,"islocal",true,"easetype", iTween.EaseType.easeOutExpo,"time", 0.4f));
		iTween.MoveTo(Opened.gameObject,iTween.Hash("x",771,"islocal",true,"easetype", iTween.EaseType.easeOutExpo,"time", 0.4f));
		Opened = Intel2_0;
	}
	
	public void Back_Track2_Versus()
	{
		iTween.MoveTo(Intel2.gameObject,iTween.Hash("x",406,"islocal",true,"easetype", iTween.EaseType.easeOutExpo,"time", 0.4f));
		iTween.MoveTo(Opened.gameObject,iTween.Hash("x",771,"islocal",true,"easetype", iTween.EaseType.easeOutExpo,"time", 0.4f));
		Opened = Intel2;
	}
	
	public void Track2_Solo()
	{
		PlayerPrefs.SetInt("RaceType", 2);
		iTween.MoveTo(Intel2_1.gameObject,iTween.Hash("x",406,"islocal",true,"easetype", iTween.EaseType.easeOutExpo,"time", 0.4f));
		iTween.MoveTo(Opened.gameObject,iTween.Hash("x",771,"islocal",true,"easetype", iTween.EaseType.easeOutExpo,"time", 0.4f));
		Opened = Intel2_1;
	}
	
	public void Back_Track2_Solo()
	{
		iTween.MoveTo(Intel2.gameObject,iTween.Hash("x",406,"islocal",true,"easetype", iTween.EaseType.easeOutExpo,"time", 0.4f));
		iTween.MoveTo(Opened.gameObject,iTween.Hash("x",771,"islocal",true,"easetype", iTween.EaseType.easeOutExpo,"time", 0.4f));
		Opened = Intel2;
	}
	
	public void Track2_Classic()
	{
		PlayerPrefs.SetInt("RaceType", 3);
		iTween.MoveTo(Intel2_2.gameObject,iTween.Hash("x",406,"islocal",true,"easetype", iTween.EaseType.easeOutExpo,"time", 0.4f));
		iTween.MoveTo(Opened.gameObject,iTween.Hash("x",771,"islocal",true,"easetype", iTween.EaseType.easeOutExpo,"time", 0.4f));
		Opened = Intel2_2;
	}
	
	public void Back_Track2_Classic()
	{
		iTween.MoveTo(Intel2.gameObject,iTween.Hash("x",406,"islocal",true,"easetype", iTween.EaseType.easeOutExpo,"time", 0.4f));
		iTween.MoveTo(Opened.gameObject,iTween.Hash("x",771,"islocal",true,"easetype", iTween.EaseType.easeOutExpo,"time", 0.4f));
		Opened = Intel2;
	}
	
	public void Track2_SmashCrash()
	{
		PlayerPrefs.SetInt("RaceType", 4);
		iTween.MoveTo(Intel2_3.gameObject,iTween.Hash("x",406,"islocal",true,"easetype", iTween.EaseType.easeOutExpo,"time", 0.4f));
		iTween.MoveTo(Opened.gameObject,iTween.Hash("x",771,"islocal",true,"easetype", iTween.EaseType.easeOutExpo,"time", 0.4f));
		Opened = Intel2_3;
	}
	
	public void Back_Track2_SmashCrash()
	{
		iTween.MoveTo(Intel2.gameObject,iTween.Hash("x",406,"islocal",true,"easetype", iTween.EaseType.easeOutExpo,"time", 0.4f));
		iTween.MoveTo(Opened.gameObject,iTween.Hash("x",771,"islocal",true,"easetype", iTween.EaseType.easeOutExpo,"time", 0.4f));
		Opened = Intel2;
	}

	public void Desert()
	{
		Opened.gameObject.SetActive(false);
		LoadingLabel.SetActive(true);
		// A scene named "Desert" must be in the build settings.
		Application.LoadLevel("Desert");
	}

	//LEVEL THREE (JUNGLE/SNOW)
	public void Track3()
	{
		int UnlockedLevels = PlayerPrefs.GetInt("UnlokedLevels", 1);
		
		// Needs at least 3. For example, a stored 2 lets Track2 open but lands this call in the
		// else branch.
		if(UnlockedLevels > 2)
		{
			// The old panel's tween is started before the new one, but both begin in the same
			// frame with equal timing.
			if(Opened != null){iTween.MoveTo(Opened.gameObject,iTween.Hash("x",771,"islocal",true,"easetype", iTween.EaseType.easeOutExpo,"time", 0.4f));}
			iTween.MoveTo(Intel3.gameObject,iTween.Hash("x",406,"islocal",true,"easetype", iTween.EaseType.easeOutExpo,"time", 0.4f));
			Opened = Intel3;
		}
		else
		{
			// Same locked-track shake as in Track2, applied to T3.
			iTween.ShakeRotation(T3.gameObject, iTween.Hash("z",45, "time", 0.5f,"amount",new Vector3(0, 0, 10)));
		}
	}
	
	/// <summary>
	/// The third track's mode and Back handlers mirror the first track's, using Intel3 and Intel3_0
	/// to Intel3_3.
	/// </summary>
	public void Track3_Versus()
	{
		PlayerPrefs.SetInt("RaceType", 1);
		iTween.MoveTo(Intel3_0.gameObject,iTween.Hash("x",406,"islocal",true,"easetype", iTween.EaseType.easeOutExpo,"time", 0.4f));
		iTween.MoveTo(Opened.gameObject,iTween.Hash("x",771,"islocal",true,"easetype", iTween.EaseType.easeOutExpo,"time", 0.4f));
		Opened = Intel3_0;
	}
	
	public void Back_Track3_Versus()
	{
		iTween.MoveTo(Intel3.gameObject,iTween.Hash("x",406,"islocal",true,"easetype", iTween.EaseType.easeOutExpo,"time", 0.4f));
		iTween.MoveTo(Opened.gameObject,iTween.Hash("x",771,"islocal",true,"easetype", iTween.EaseType.easeOutExpo,"time", 0.4f));
		Opened = Intel3;
	}
	
	public void Track3_Solo()
	{
		PlayerPrefs.SetInt("RaceType", 2);
		iTween.MoveTo(Intel3_1.gameObject,iTween.Hash("x",406,"islocal",true,"easetype", iTween.EaseType.easeOutExpo,"time", 0.4f));
		iTween.MoveTo(Opened.gameObject,iTween.Hash("x",771,"islocal",true,"easetype", iTween.EaseType.easeOutExpo,"time", 0.4f));
		Opened = Intel3_1;
	}
	
	public void Back_Track3_Solo()
	{
		iTween.MoveTo(Intel3.gameObject,iTween.Hash("x",406,"islocal",true,"easetype", iTween.EaseType.easeOutExpo,"time", 0.4f));
		iTween.MoveTo(Opened.gameObject,iTween.Hash("x",771,"islocal",true,"easetype", iTween.EaseType.easeOutExpo,"time", 0.4f));
		Opened = Intel3;
	}
	
	public void Track3_Classic()
	{
		PlayerPrefs.SetInt("RaceType", 3);
		iTween.MoveTo(Intel3_2.gameObject,iTween.Hash("x",406,"islocal",true,"easetype", iTween.EaseType.easeOutExpo,"time", 0.4f));
		iTween.MoveTo(Opened.gameObject,iTween.Hash("x",771,"islocal",true,"easetype", iTween.EaseType.easeOutExpo,"time", 0.4f));
		Opened = Intel3_2;
	}
	
	public void Back_Track3_Classic()
	{
		iTween.MoveTo(Intel3.gameObject,iTween.Hash("x",406,"islocal",true,"easetype", iTween.EaseType.easeOutExpo,"time", 0.4f));
		iTween.MoveTo(Opened.gameObject,iTween.Hash("x",771,"islocal",true,"easetype", iTween.EaseType.easeOutExpo,"time", 0.4f));
		Opened = Intel3;
	}
	
	public void Track3_SmashCrash()
	{
		PlayerPrefs.SetInt("RaceType", 4);
		iTween.MoveTo(Intel3_3.gameObject,iTween.Hash("x",406,"islocal",true,"easetype", iTween.EaseType.easeOutExpo,"time", 0.4f));
		iTween.MoveTo(Opened.gameObject,iTween.Hash("x",771,"islocal",true,"easetype", iTween.EaseType.easeOutExpo,"time", 0.4f));
		Opened = Intel3_3;
	}
	
	public void Back_Track3_SmashCrash()
	{
		iTween.MoveTo(Intel3.gameObject,iTween.Hash("x",406,"islocal",true,"easetype", iTween.EaseType.easeOutExpo,"time", 0.4f));
		iTween.MoveTo(Opened.gameObject,iTween.Hash("x",771,"islocal",true,"easetype", iTween.EaseType.easeOutExpo,"time", 0.4f));
		Opened = Intel3;
	}

	public void Snow()
	{
		// Same sequence as City, but for the third track the scene loaded is named "Jungle".
		Opened.gameObject.SetActive(false);
		LoadingLabel.SetActive(true);
		Application.LoadLevel("Jungle");
	}

	public void BackToStore()
	{
		// Leaves the menu without hiding Opened or showing LoadingLabel.
		Application.LoadLevel("Store");
	}
	
}
