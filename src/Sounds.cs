/*
 * Plays game sound effects and music, gated by the "Sound" and "Music" PlayerPrefs flags, which
 * count as on when unset. One-shot effects go through AudioSource.PlayClipAtPoint at the main
 * camera, so they can overlap. Music-like clips replace the clip on this object's own AudioSource,
 * so starting one cuts off the other. Match-card sounds are looked up by texture name.
 */
using UnityEngine;

public class Sounds : MonoBehaviour {

	public AudioClip Break,SoftCrash,HardCrash,Break2,Head2Head;
	public AudioClip[] Levels;
	public AudioClip Idle,GameLose,LoseHeart,MainMenu,VideoSound;
	public AudioClip[] MatchCardSound;
	public Texture2D[] MatchCard;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	/// <summary>
	/// One-shot effects like this one create a temporary source at Camera.main, so the scene
	/// requires a camera tagged MainCamera.
	/// </summary>
	public void Play_Break()
	{
		if (PlayerPrefs.GetInt ("Sound", 1) == 1) {
						AudioSource.PlayClipAtPoint(Break,Camera.main.transform.position);
				}
	}
	
	public void Play_SoftCrash()
	{
		if (PlayerPrefs.GetInt ("Sound", 1) == 1) {
						AudioSource.PlayClipAtPoint(SoftCrash,Camera.main.transform.position);
		}
	}
	
	
	public void Play_HardCrash()
	{
		if (PlayerPrefs.GetInt ("Sound", 1) == 1) {
						AudioSource.PlayClipAtPoint(HardCrash,Camera.main.transform.position);
				}
	}
	
	public void Play_Break2()
	{
		if (PlayerPrefs.GetInt ("Sound", 1) == 1) {
						AudioSource.PlayClipAtPoint(Break2,Camera.main.transform.position);
				}
	}

	public void Play_Head2Head()
	{
		// Music clips need both flags at 1, so turning Sound off silences music too.
		if (PlayerPrefs.GetInt ("Sound", 1) == 1&& PlayerPrefs.GetInt ("Music", 1) == 1) {
		audio.Stop ();
		audio.clip = Head2Head;
		audio.Play ();
		}
		
	}

	public void Play_Levels(int level)
	{
		if (PlayerPrefs.GetInt ("Sound", 1) == 1 && PlayerPrefs.GetInt ("Music", 1) == 1) {
		// level must index Levels.
		audio.clip = Levels[level];
		audio.Play ();
		}
		
	}

	public void Play_Idle()
	{
		if (PlayerPrefs.GetInt ("Sound", 1) == 1) {
						AudioSource.PlayClipAtPoint(Idle,Camera.main.transform.position);
		}
		
	}

	public void Play_GameLose()
	{
		if (PlayerPrefs.GetInt ("Sound", 1) == 1&& PlayerPrefs.GetInt ("Music", 1) == 1) {
						audio.clip = GameLose;
						audio.Play();
		}
		
	}

	public void Play_Video()
	{
		if (PlayerPrefs.GetInt ("Sound", 1) == 1&& PlayerPrefs.GetInt ("Music", 1) == 1) {
						audio.clip = VideoSound;
						audio.Play ();
				}
		
	}

	public void Play_LoseHeart()
	{
		if (PlayerPrefs.GetInt ("Sound", 1) == 1) {
						AudioSource.PlayClipAtPoint(LoseHeart,Camera.main.transform.position);
		}
		
	}

	public void Play_MainMenu()
	{
		if (PlayerPrefs.GetInt ("Sound", 1) == 1&& PlayerPrefs.GetInt ("Music", 1) == 1) {
						audio.clip = MainMenu;
						audio.Play ();
				}
	}

	/// <summary>
	/// Stops whatever clip the shared source holds, not only MainMenu, and ignores both flags.
	/// </summary>
	public void Stop_MainMenu()
	{
		audio.Stop ();
	}

	/// <summary>
	/// Plays the clip paired by index with the MatchCard entry named like the texture; first match
	/// only, nothing if none.
	/// </summary>
	public void Play_MatchCardSound(Texture texture)
	{
		// MatchCard and MatchCardSound are parallel arrays, and the loop runs over
		// MatchCardSound's length, so MatchCard needs at least that many entries.
		if (PlayerPrefs.GetInt ("Sound", 1) == 1) {
						for (int i=0; i<MatchCardSound.Length; i++) {
								if (texture.name == MatchCard [i].name) {
										AudioSource.PlayClipAtPoint(MatchCardSound [i],Camera.main.transform.position);
										return;
								}
						}
				}

	}
}
