/*
 * Plays the game's scenes through Host.Run lines, direct SendMessage calls and PlayerLoop.Frame,
 * then checks what they leave in PlayerPrefs, labels, positions, object visibility and one-shot
 * sounds. The engine state is static, so the constructor clears PlayerPrefs and the WinCollider
 * flags and registers the scenes before each test. Each test begins with a "load" line, and that
 * line's frame rebuilds the scene. A null from Find means the object is hidden or absent, which is
 * how the tests read a panel as shut. Most expected numbers follow from what Host builds, such as
 * car prices of i * 500 and the colour order.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnitySampleAssets.Vehicles.Car;
using Xunit;

// The engine's state is static: one test at a time.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>
/// What a player does in each scene, and the rules it rests on, played through the host's scenes.
/// </summary>
public class JobTests {

	public JobTests ()
	{
		PlayerPrefs.DeleteAll ();
		// Static flags outlive a scene load, so a half-finished race would carry into the next
		// test.
		WinCollider.PreCollided = WinCollider.PostCollided = false;
		Host.Register ();
	}

	static void Run (params string[] lines)
	{
		foreach (string line in lines)
			Host.Run (line);
	}

	/// <summary>
	/// GameObject.Find skips inactive objects, so null here means hidden.
	/// </summary>
	static GameObject Find (string name)
	{
		return GameObject.Find (name);
	}

	static string Text (string name)
	{
		return Find (name).GetComponent<UILabel> ().text;
	}

	static float X (string name)
	{
		return Find (name).transform.localPosition.x;
	}

	static string Body (string car)
	{
		// Host.Car names each material after its colour, so this returns a colour name such as
		// "Blue".
		return Find (car).transform.FindChild ("Body").renderer.material.name;
	}

	static string[] OneShots ()
	{
		// One-shot objects last until the next load, so within a scene the list keeps growing, in
		// the order the sounds were played.
		return PlayerLoop.Objects.Where (o => o.name == "One shot audio").Select (o => o.GetComponent<AudioSource> ().clip.name).ToArray ();
	}

	static ParticleEmitter[] Wheels ()
	{
		// Reads the whole object list rather than using Find, so inactive copies are counted too.
		return PlayerLoop.Objects.Where (o => o.name == "WheelParticle").Select (o => o.GetComponent<ParticleEmitter> ()).ToArray ();
	}

	static void AssertOwnedState ()
	{
		Assert.True (Find ("RaceBtn").GetComponent<UIButton> ().enabled);
		Assert.Null (Find ("Locked"));
		// An owned car puts the price tag at y 450.9799; an unowned one puts it at 286.72.
		Assert.Equal (450.9799f, Find ("PriceTag").transform.localPosition.y);
	}

	[Fact]
	public void LaunchOwnsCarOneAndSetsTheScreen ()
	{
		// The screen starts at 0 x 0 fullscreen so that the test sees MainMenu set it to 1280 x
		// 800 windowed. Launch also marks car 1 as owned.
		Screen.SetResolution (0, 0, true);
		Run ("load MainMenu");
		Assert.Equal ("Collected", PlayerPrefs.GetString ("InCollection1"));
		Assert.Equal (1280, Screen.width);
		Assert.Equal (800, Screen.height);
		Assert.False (Screen.fullScreen);
	}

	[Fact]
	public void PlayShowsLoadingAndLoadsTheStore ()
	{
		Run ("load MainMenu");
		// Loading and Play swap at once, before any frame; the store loads only when the frame
		// below runs.
		Find ("MenuManager").SendMessage ("play");
		Assert.NotNull (Find ("Loading"));
		Assert.Null (Find ("Play"));
		PlayerLoop.Frame ();
		Assert.Equal ("Store", Application.loadedLevelName);
	}

	[Fact]
	public void OtherGameOpensItsStorePage ()
	{
		// OpenURL only prints the address, so the console is captured to read it.
		TextWriter console = Console.Out;
		StringWriter output = new StringWriter ();
		Console.SetOut (output);
		Run ("load MainMenu", "MenuManager OtherGame");
		Console.SetOut (console);
		Assert.Contains ("OpenURL https://play.google.com/store/apps/details?id=com.example.othergame", output.ToString ());
	}

	[Fact]
	public void StoreOpensWithMusicCashAndTheFirstCarsLockState ()
	{
		PlayerPrefs.SetString ("InCollection1", "Collected");
		PlayerPrefs.SetFloat ("TotalCash", 1234.6f);
		Run ("load Store");
		Assert.Equal (new[] { "MainSound" }, OneShots ());
		// 1234.6 coins are shown as "1235", not "1234".
		Assert.Equal ("1235", Text ("TotalPrice"));
		AssertOwnedState ();
	}

	[Fact]
	public void UnownedCarShowsItsPriceAndWhatCashLacks ()
	{
		PlayerPrefs.SetFloat ("TotalCash", 100f);
		// Next shows car 2, priced 1 * 500. With 100 coins the label asks for 500 - 100 = 400
		// more; with exactly 500 the car can be bought.
		Run ("load Store", "StoreMenu Next");
		Assert.False (Find ("RaceBtn").GetComponent<UIButton> ().enabled);
		Assert.NotNull (Find ("Locked"));
		Assert.Equal (286.72f, Find ("PriceTag").transform.localPosition.y);
		Assert.Equal ("Price: 500", Text ("Price"));
		Assert.Equal ("You need 400 more coins to buy this car", Text ("PriceText"));
		PlayerPrefs.SetFloat ("TotalCash", 500f);
		Run ("load Store", "StoreMenu Next");
		Assert.Equal ("You can buy this", Text ("PriceText"));
	}

	[Fact]
	public void PreviousAndNextWrapAtBothEnds ()
	{
		// Previous from car 1 wraps to car 4, priced 3 * 500 = 1500; Next from car 4 wraps back to
		// car 1, priced 0.
		Run ("load Store", "StoreMenu Previous");
		Assert.NotNull (Find ("4"));
		Assert.NotNull (Find ("Details4"));
		Assert.Null (Find ("1"));
		Assert.Null (Find ("Details1"));
		Assert.Equal ("Price: 1500", Text ("Price"));
		Run ("StoreMenu Next");
		Assert.NotNull (Find ("1"));
		Assert.NotNull (Find ("Details1"));
		Assert.Null (Find ("4"));
		Assert.Null (Find ("Details4"));
		Assert.Equal ("Price: 0", Text ("Price"));
	}

	[Fact]
	public void NextColourStepsTheIndexAndTheBodyRoundSix ()
	{
		PlayerPrefs.SetString ("InCollection1", "Collected");
		Run ("load Store", "StoreMenu NextColour");
		Assert.Equal ("Blue", Body ("1"));
		// With six colours, one NextColour gives 1, Blue; five more reach 6, which wraps to 0,
		// Red. NextLevel then saves that 0.
		Run ("StoreMenu NextColour", "StoreMenu NextColour", "StoreMenu NextColour", "StoreMenu NextColour", "StoreMenu NextColour");
		Assert.Equal ("Red", Body ("1"));
		Run ("StoreMenu NextLevel");
		Assert.Equal (0, PlayerPrefs.GetInt ("MyColour", -1));
	}

	[Fact]
	public void BuyWithCashEqualToThePriceOwnsTheCar ()
	{
		PlayerPrefs.SetFloat ("TotalCash", 500f);
		// 500 coins buy car 2 at 500 and leave 0. The bought car is saved as "True", unlike
		// launch's "Collected", and MyColour takes the 1 from NextColour. The notice is gone one
		// second later.
		Run ("load Store", "StoreMenu Next", "StoreMenu NextColour", "StoreMenu Buy");
		Assert.Equal (0f, PlayerPrefs.GetFloat ("TotalCash"));
		Assert.Equal ("0", Text ("TotalPrice"));
		Assert.Equal ("True", PlayerPrefs.GetString ("InCollection2"));
		Assert.Equal (1, PlayerPrefs.GetInt ("MyColour"));
		Assert.Equal ("Purchased", Text ("Notification"));
		AssertOwnedState ();
		Run ("wait 1");
		Assert.Null (Find ("Notification"));
	}

	[Fact]
	public void BuyWithTooLittleCashOnlyNotifies ()
	{
		// 499 is one coin short. Only the notice shows, with its spacing kept as the label holds
		// it, and cash, ownership and MyColour stay unset.
		PlayerPrefs.SetFloat ("TotalCash", 499f);
		Run ("load Store", "StoreMenu Next", "StoreMenu Buy");
		Assert.Equal ("Less   Cash", Text ("Notification"));
		Assert.Equal (499f, PlayerPrefs.GetFloat ("TotalCash"));
		Assert.Equal ("499", Text ("TotalPrice"));
		Assert.Equal (string.Empty, PlayerPrefs.GetString ("InCollection2"));
		Assert.Equal (-1, PlayerPrefs.GetInt ("MyColour", -1));
	}

	[Fact]
	public void PurchaseCallbackOwnsTheCarPickedForPurchase ()
	{
		Run ("load Store", "StoreMenu Next", "StoreMenu Buy");
		// The next frame takes up the flag, clears it and owns car 2, the car shown when Buy was
		// pressed, even though cash is 0.
		StoreMenu.CarPurchaseSuccesfully = true;
		PlayerLoop.Frame ();
		Assert.False (StoreMenu.CarPurchaseSuccesfully);
		Assert.Equal ("True", PlayerPrefs.GetString ("InCollection2"));
	}

	[Fact]
	public void RaceSavesTheCarOnlyWhenOwned ()
	{
		PlayerPrefs.SetString ("InCollection1", "Collected");
		PlayerPrefs.SetString ("SelectedCar", "3");
		Run ("load Store", "StoreMenu Next");
		// Car 2 is not owned, so SelectedCar keeps the "3" set above, yet PlayBtn still hides and
		// the frame below loads Tracks. Owned car 1 with colour 1 is then saved.
		Find ("StoreMenu").SendMessage ("NextLevel");
		Assert.Equal ("3", PlayerPrefs.GetString ("SelectedCar"));
		Assert.Null (Find ("PlayBtn"));
		Assert.NotNull (Find ("LoadingNotif"));
		PlayerLoop.Frame ();
		Assert.Equal ("Tracks", Application.loadedLevelName);
		Run ("load Store", "StoreMenu NextColour", "StoreMenu NextLevel");
		Assert.Equal ("1", PlayerPrefs.GetString ("SelectedCar"));
		Assert.Equal (1, PlayerPrefs.GetInt ("MyColour"));
	}

	[Theory]
	[InlineData ("Store", "StoreMenu Back", "MainMenu")]
	[InlineData ("Tracks", "TracksManager BackToStore", "Store")]
	public void BackLoadsTheSceneBefore (string scene, string line, string before)
	{
		Run ("load " + scene, line);
		Assert.Equal (before, Application.loadedLevelName);
	}

	[Theory]
	[InlineData (0, true, true)]
	[InlineData (2, false, true)]
	[InlineData (4, false, false)]
	public void UnlockedLevelsHideTheLocks (int unlocked, bool t2Locked, bool t3Locked)
	{
		// A lock shows while UnlokedLevels is below its track's number: 0 locks T2 and T3, 2 frees
		// T2, and 4 frees both.
		PlayerPrefs.SetInt ("UnlokedLevels", unlocked);
		Run ("load Tracks");
		Assert.Equal (t2Locked, Find ("T2").transform.FindChild ("Lock").gameObject.activeSelf);
		Assert.Equal (t3Locked, Find ("T3").transform.FindChild ("Lock").gameObject.activeSelf);
	}

	[Theory]
	[InlineData (1, "2", false)]
	[InlineData (2, "2", true)]
	[InlineData (2, "3", false)]
	[InlineData (3, "3", true)]
	public void TrackSlidesItsPanelInOnlyWhenUnlocked (int unlocked, string track, bool opens)
	{
		PlayerPrefs.SetInt ("UnlokedLevels", unlocked);
		// Track1 opens first. Another track then slides in to x 406 and sends Intel1 back to 771,
		// but only if UnlokedLevels is at least that track's number; with 2 unlocked, track 3
		// leaves Intel1 open.
		Run ("load Tracks", "TracksManager Track1", "TracksManager Track" + track);
		Assert.Equal (opens ? 406f : 771f, X ("Intel" + track));
		Assert.Equal (opens ? 771f : 406f, X ("Intel1"));
	}

	[Theory]
	[InlineData ("1", "Versus", 1)]
	[InlineData ("1", "Solo", 2)]
	[InlineData ("1", "Classic", 3)]
	[InlineData ("1", "SmashCrash", 4)]
	[InlineData ("2", "Versus", 1)]
	[InlineData ("2", "Solo", 2)]
	[InlineData ("2", "Classic", 3)]
	[InlineData ("2", "SmashCrash", 4)]
	[InlineData ("3", "Versus", 1)]
	[InlineData ("3", "Solo", 2)]
	[InlineData ("3", "Classic", 3)]
	[InlineData ("3", "SmashCrash", 4)]
	public void ModeSavesRaceTypeAndBackKeepsIt (string track, string mode, int raceType)
	{
		// Mode panels are numbered from 0: Versus, RaceType 1, is Intel1_0 on track 1, and
		// SmashCrash on track 3 is Intel3_3.
		string panel = "Intel" + track + "_" + (raceType - 1);
		PlayerPrefs.SetInt ("UnlokedLevels", 3);
		Run ("load Tracks", "TracksManager Track" + track, "TracksManager Track" + track + "_" + mode);
		Assert.Equal (raceType, PlayerPrefs.GetInt ("RaceType"));
		Assert.Equal (406f, X (panel));
		Assert.Equal (771f, X ("Intel" + track));
		// Back slides the mode panel out and the track panel in, and keeps the saved RaceType.
		Run ("TracksManager Back_Track" + track + "_" + mode);
		Assert.Equal (771f, X (panel));
		Assert.Equal (406f, X ("Intel" + track));
		Assert.Equal (raceType, PlayerPrefs.GetInt ("RaceType"));
	}

	[Theory]
	[InlineData ("1", "City", "City")]
	[InlineData ("2", "Desert", "Desert")]
	[InlineData ("3", "Snow", "Jungle")]
	public void GoHidesThePanelAndLoadsTheRace (string track, string go, string scene)
	{
		PlayerPrefs.SetInt ("UnlokedLevels", 3);
		Run ("load Tracks", "TracksManager Track" + track);
		// Track 3's go message is "Snow", yet the scene it loads is Jungle.
		Find ("TracksManager").SendMessage (go);
		Assert.Null (Find ("Intel" + track));
		Assert.NotNull (Find ("LoadingLabel"));
		PlayerLoop.Frame ();
		Assert.Equal (scene, Application.loadedLevelName);
	}

	[Fact]
	public void RaceStartsWithTheSavedCarColourAndWheelParticles ()
	{
		PlayerPrefs.SetString ("SelectedCar", "2");
		// Colour 3 is Yellow in Host.Car's order; GameManager.Awake hides car 1 and keeps car 2.
		PlayerPrefs.SetInt ("MyColour", 3);
		Run ("load Desert");
		GameObject car = Find ("2");
		Assert.Null (Find ("1"));
		Assert.Same (car, Find ("GameManager").GetComponent<GameManager> ().GetActiveCar ());
		Assert.Equal ("Yellow", Body ("2"));
		Assert.NotNull (Find ("Enemy").transform.FindChild ("Body").renderer.material);
		Transform chassis = car.transform.FindChild ("Car");
		ParticleEmitter[] wheels = Wheels ();
		// There is one wheel particle per front hub, in hub order, at the hub's world position,
		// parented to the chassis and not emitting at the start.
		Assert.Equal (new[] { "WheelHubFrontRight", "WheelHubFrontLeft" }.Select (h => chassis.FindChild (h).position), wheels.Select (w => w.transform.position));
		Assert.All (wheels, w => Assert.Same (chassis, w.transform.parent));
		Assert.All (wheels, w => Assert.False (w.emit));
	}

	[Fact]
	public void RaceWithNoSavedCarRacesCarOne ()
	{
		// With no SelectedCar saved, GameManager.Awake falls back to "1".
		Run ("load City");
		Assert.NotNull (Find ("1"));
		Assert.Null (Find ("2"));
	}

	[Fact]
	public void NitroBoostsOnlyWhileHeld ()
	{
		// Speed is set through Host.Send's field path. Nitrous is 20 while the button is held,
		// giving 30 + 20 = 50, and returns to 0 on release.
		Run ("load City", "Car Speed 30", "NitroButton OnPress true");
		Assert.Equal (20, Nitro.Nitrous);
		Assert.NotNull (Find ("NitroFlame"));
		Assert.Equal (50f, Find ("Car").GetComponent<CarUserControl> ().CurrentSpeed ());
		Run ("NitroButton OnPress false");
		Assert.Equal (0, Nitro.Nitrous);
		Assert.Null (Find ("NitroFlame"));
		Assert.Equal (30f, Find ("Car").GetComponent<CarUserControl> ().CurrentSpeed ());
	}

	[Fact]
	public void ScoreCountsThePlayersCarOncePerTrigger ()
	{
		// The Enemy's collider scores nothing; the chassis's first entry scores 1, and its second
		// adds nothing.
		Run ("load City", "ScoreTrigger OnTriggerEnter Enemy", "ScoreTrigger OnTriggerEnter Car", "ScoreTrigger OnTriggerEnter Car");
		Assert.Equal ("1", Text ("ScoreLabel"));
	}

	[Fact]
	public void ObstaclePlaysSoftCrashForThePlayersCarOnly ()
	{
		Run ("load City", "Obstacle OnCollisionEnter Enemy");
		Assert.Empty (OneShots ());
		Run ("Obstacle OnCollisionEnter Car");
		Assert.Equal (new[] { "SoftCrash" }, OneShots ());
	}

	[Fact]
	public void EnemyLosesTheRaceAtTheFinishOnly ()
	{
		// The enemy at the pre-finish changes nothing. At the finish, Endgame shows LosePanel and
		// plays GameLose on the manager's AudioSource.
		Run ("load City", "PreFinishCollider OnTriggerEnter Enemy");
		Assert.Null (Find ("LosePanel"));
		Run ("FinishCollider OnTriggerEnter Enemy");
		Assert.NotNull (Find ("LosePanel"));
		AudioSource music = Find ("GameManager").GetComponent<AudioSource> ();
		Assert.True (music.isPlaying);
		Assert.Equal ("GameLose", music.clip.name);
	}

	[Fact]
	public void PlayerWinsAfterThePreFinishAndAnEvenNumberOfFinishEntries ()
	{
		PlayerPrefs.SetFloat ("TotalCash", 50f);
		// Finish entries before the pre-finish do not win, nor does the first one after it; the
		// next one does. Desert's reward of 2 * 100 takes 50 coins to 250, and level 2 raises the
		// unlocked levels to 3.
		Run ("load Desert", "FinishCollider OnTriggerEnter Car", "FinishCollider OnTriggerEnter Car");
		Assert.Null (Find ("WinPanel"));
		Run ("PreFinishCollider OnTriggerEnter Car", "FinishCollider OnTriggerEnter Car");
		Assert.Null (Find ("WinPanel"));
		Run ("FinishCollider OnTriggerEnter Car");
		Assert.NotNull (Find ("WinPanel"));
		Assert.Equal (250f, PlayerPrefs.GetFloat ("TotalCash"));
		Assert.Equal (3, PlayerPrefs.GetInt ("UnlokedLevels"));
	}

	[Fact]
	public void WinNeverLowersUnlockedLevels ()
	{
		PlayerPrefs.SetInt ("UnlokedLevels", 3);
		// Winning City gives 1 + 1 = 2, which is below the saved 3, so GameTimer leaves it as it
		// is.
		Run ("load City", "PreFinishCollider OnTriggerEnter Car", "FinishCollider OnTriggerEnter Car", "FinishCollider OnTriggerEnter Car");
		Assert.NotNull (Find ("WinPanel"));
		Assert.Equal (3, PlayerPrefs.GetInt ("UnlokedLevels"));
	}

	[Theory]
	[InlineData ("9.99", false, false)]
	[InlineData ("10", false, true)]
	[InlineData ("-10", false, true)]
	[InlineData ("19.99", true, false)]
	[InlineData ("20", true, true)]
	public void BrakeParticlesNeedTheSpeedAndStopThreeSecondsLater (string speed, bool leftRight, bool emits)
	{
		// The bool goes as a message to ParticleManagement on the manager. Going straight needs a
		// speed of at least 10 and turning left or right at least 20, measured by size, since -10
		// also emits. Emission is still on at 2 s and off at 3 s.
		Run ("load City", "Car Speed " + speed, "GameManager BrakeParticles " + leftRight);
		Assert.All (Wheels (), w => Assert.Equal (emits, w.emit));
		Run ("wait 2");
		Assert.All (Wheels (), w => Assert.Equal (emits, w.emit));
		Run ("wait 1");
		Assert.All (Wheels (), w => Assert.False (w.emit));
	}

	[Theory]
	[InlineData (1, 1, true, true)]
	[InlineData (1, 0, true, false)]
	[InlineData (0, 1, false, false)]
	public void SoundsFollowTheSoundAndMusicSettings (int sound, int music, bool effects, bool tracks)
	{
		PlayerPrefs.SetInt ("Sound", sound);
		PlayerPrefs.SetInt ("Music", music);
		Run ("load City");
		GameObject manager = Find ("GameManager");
		AudioSource source = manager.GetComponent<AudioSource> ();
		string[] clips = { "Break", "SoftCrash", "HardCrash", "Break2", "Idle", "LoseHeart" };
		foreach (string clip in clips)
			manager.SendMessage ("Play_" + clip);
		// The six effects play as one-shots, in call order, only while Sound is 1.
		Assert.Equal (effects ? clips : new string[0], OneShots ());
		foreach (string clip in new[] { "Head2Head", "GameLose", "VideoSound", "MainMenu", "Jungle" }) {
			source.Stop ();
			// Tracks play only when Sound and Music are both 1. Stopping the source before each
			// call makes isPlaying reflect that call. Play_Video is expected to play VideoSound,
			// and Play_Levels with 2 to play Jungle, the third of Host's Levels clips.
			manager.SendMessage (clip == "Jungle" ? "Play_Levels" : "Play_" + clip.Replace ("Sound", string.Empty), 2);
			Assert.Equal (tracks, source.isPlaying);
			Assert.Equal (tracks, source.clip != null && source.clip.name == clip);
		}
		source.Play ();
		// Stop_MainMenu stops the source whatever the settings are.
		manager.SendMessage ("Stop_MainMenu");
		Assert.False (source.isPlaying);
	}

	[Fact]
	public void MatchCardSoundPlaysTheClipPairedWithTheTexture ()
	{
		Run ("load City");
		// A new texture object is passed each time, so playing StarSound shows the pairing goes by
		// the texture's name. Moon is not in MatchCard, so it plays nothing.
		Find ("GameManager").SendMessage ("Play_MatchCardSound", new Texture2D { name = "Moon" });
		Assert.Empty (OneShots ());
		Find ("GameManager").SendMessage ("Play_MatchCardSound", new Texture2D { name = "Star" });
		Assert.Equal (new[] { "StarSound" }, OneShots ());
	}
}
