// The host: does the Unity player's part, as Unity is not on this machine. It builds each scene's
// objects in code (art as blank placeholders: named materials, clips and textures), loads MainMenu,
// takes typed lines as clicks, presses and physics events, and prints the screen as text.
using System;
using System.Globalization;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnitySampleAssets.Vehicles.Car;

public static class Host {

	/// <summary>
	/// Loads MainMenu and prints it. Then, until input ends, it echoes each line after "&gt; ",
	/// runs it as one command plus a frame, and prints the screen again. An exception from a line
	/// is printed and the loop goes on, so one bad command does not end the session.
	/// </summary>
	public static void Main ()
	{
		// Must come first: the frame that the load below ends with looks the scene up by name in
		// PlayerLoop.Scenes.
		Register ();
		Run ("load MainMenu");
		Console.Write (Show ());
		string line;
		while ((line = Console.ReadLine ()) != null) {
			Console.WriteLine ("> " + line);
			try {
				Run (line);
			} catch (Exception e) {
				// Messages reach their methods through reflection, which wraps their exceptions,
				// so the inner exception carries the useful message.
				Console.WriteLine ((e.InnerException ?? e).Message);
			}
			Console.Write (Show ());
		}
	}

	/// <summary>
	/// Calling it again only overwrites the same six keys. The race number becomes GameTimer.Level
	/// and sets the reward: City 1, Desert 2, Jungle 3.
	/// </summary>
	public static void Register ()
	{
		PlayerLoop.Scenes ["MainMenu"] = MainMenu;
		PlayerLoop.Scenes ["Store"] = Store;
		PlayerLoop.Scenes ["Tracks"] = Tracks;
		PlayerLoop.Scenes ["City"] = () => Race (1);
		PlayerLoop.Scenes ["Desert"] = () => Race (2);
		PlayerLoop.Scenes ["Jungle"] = () => Race (3);
	}

	/// <summary>
	/// "OBJECT METHOD [ARG]", "OBJECT FIELD VALUE", "wait SECONDS" or "load SCENE"; then a frame runs.
	/// </summary>
	public static void Run (string line)
	{
		// Split on single spaces, so a name with a space, such as "Main Camera", cannot be a
		// target, and any words past the third are ignored.
		string[] words = line.Split (' ');
		float seconds = 0f;
		if (words [0] == "wait")
			seconds = float.Parse (words [1], CultureInfo.InvariantCulture);
		else if (words [0] == "load")
			Application.LoadLevel (words [1]);
		else {
			// Find sees only active objects, so a hidden panel cannot be addressed until something
			// shows it.
			GameObject target = GameObject.Find (words [0]);
			if (target == null)
				Console.WriteLine ("No active object named " + words [0]);
			else
				Send (target, words [1], words.Length > 2 ? words [2] : null);
		}
		// Runs even when no target was found; a "load" takes effect only here, at the end of the
		// frame. For example, "wait 3" at clock 0 runs an Invoke due at 3.
		PlayerLoop.Frame (seconds);
	}

	static void Send (GameObject target, string member, string arg)
	{
		// A public field on any component wins over a message: the first component that has the
		// field gets the argument, converted to the field's type. For example, "Car Speed 30" sets
		// CarUserControl.Speed to 30.
		foreach (Component c in target.GetComponents<Component> ()) {
			FieldInfo field = c.GetType ().GetField (member);
			if (field != null) {
				field.SetValue (c, Convert.ChangeType (arg, field.FieldType, CultureInfo.InvariantCulture));
				return;
			}
		}
		bool b;
		int i;
		float f;
		object value = null;
		// Otherwise the argument is tried as bool, then int, then float, so "true" becomes a bool,
		// "10" an int and "9.99" a float. A name stands for that object's Collision or Collider,
		// and a missing argument leaves value null.
		if (bool.TryParse (arg, out b))
			value = b;
		else if (int.TryParse (arg, out i))
			value = i;
		else if (float.TryParse (arg, NumberStyles.Float, CultureInfo.InvariantCulture, out f))
			value = f;
		else if (member == "OnCollisionEnter")
			value = new Collision (GameObject.Find (arg));
		else if (arg != null)
			value = GameObject.Find (arg).GetComponent<Collider> ();
		// Every component of the target gets the message; PlayerLoop.Call puts the parameter's
		// default value in place of null.
		target.SendMessage (member, value);
	}

	/// <summary>
	/// The first line names the scene and the screen; then each root object, in creation order, is
	/// printed with its subtree, indented two more spaces per level.
	/// </summary>
	public static string Show ()
	{
		StringBuilder text = new StringBuilder ();
		text.AppendLine ("== " + Application.loadedLevelName + " (screen " + Screen.width + "x" + Screen.height + (Screen.fullScreen ? " fullscreen)" : " windowed)"));
		foreach (GameObject o in PlayerLoop.Objects)
			if (o.transform.parent == null)
				Show (o, "  ", text);
		return text.ToString ();
	}

	static void Show (GameObject o, string indent, StringBuilder text)
	{
		// An inactive object hides its whole subtree, because the return comes before the children
		// are printed.
		if (!o.activeSelf)
			return;
		text.Append (indent + o.name);
		Vector3 p = o.transform.localPosition;
		// Only a local position away from the origin is printed.
		if (!p.Equals (Vector3.zero))
			text.Append (string.Format (CultureInfo.InvariantCulture, " at ({0}, {1}, {2})", p.x, p.y, p.z));
		foreach (Component c in o.GetComponents<Component> ()) {
			if (c is UILabel)
				text.Append (" \"" + ((UILabel)c).text + "\"");
			if (c is UIButton && !((UIButton)c).enabled)
				text.Append (" disabled");
			if (c is Renderer && ((Renderer)c).material != null)
				text.Append (" material " + ((Renderer)c).material.name);
			if (c is ParticleEmitter)
				text.Append (((ParticleEmitter)c).emit ? " emitting" : " not emitting");
			if (c is AudioSource && ((AudioSource)c).isPlaying)
				text.Append (" playing " + ((AudioSource)c).clip.name);
		}
		text.AppendLine ();
		foreach (Transform child in o.transform)
			Show (child.gameObject, indent + "  ", text);
	}

	/// <summary>
	/// An object made inactive is unseen by Find and Show, and by Awake, Start and Update, until
	/// something shows it.
	/// </summary>
	static GameObject Make (string name, GameObject parent = null, bool active = true)
	{
		GameObject o = new GameObject (name);
		if (parent != null)
			o.transform.parent = parent.transform;
		o.SetActive (active);
		return o;
	}

	static UILabel Label (string name, GameObject parent = null)
	{
		return Make (name, parent).AddComponent<UILabel> ();
	}

	/// <summary>
	/// Each AudioClip field left empty gets a blank clip named as the field.
	/// </summary>
	static void Clips (Component c)
	{
		// Sets every public AudioClip field, whatever it held, to a new clip named after the
		// field. Arrays such as Sounds.Levels are not of that type, so the caller fills them.
		foreach (FieldInfo field in c.GetType ().GetFields ())
			if (field.FieldType == typeof (AudioClip))
				field.SetValue (c, new AudioClip { name = field.Name });
	}

	static void Camera ()
	{
		GameObject camera = Make ("Main Camera");
		// Camera.main finds the camera by this tag.
		camera.tag = "MainCamera";
		camera.AddComponent<Camera> ();
	}

	/// <summary>
	/// A car with a "Body" and six colours for it.
	/// </summary>
	static GameObject Car (string name, bool active, int price)
	{
		// The index in MyTexts is the colour number the tests save as MyColour: 0 is Red, 1 Blue
		// and 3 Yellow. The Body starts with no material.
		GameObject car = Make (name, null, active);
		ShowRoomDisplay display = car.AddComponent<ShowRoomDisplay> ();
		display.MyPrice = price;
		display.MyTexts = new Material[6];
		string[] colours = { "Red", "Blue", "Green", "Yellow", "Black", "White" };
		for (int i = 0; i < 6; i++)
			display.MyTexts [i] = new Material { name = colours [i] };
		Make ("Body", car).AddComponent<Renderer> ();
		return car;
	}

	static void MainMenu ()
	{
		Camera ();
		MenuManager menu = Make ("MenuManager").AddComponent<MenuManager> ();
		menu.gameObject.AddComponent<ScreenAdjust> ();
		menu.Loading = Make ("Loading", null, false);
		menu.Play = Make ("Play");
	}

	static void Store ()
	{
		Camera ();
		StoreMenu store = Make ("StoreMenu").AddComponent<StoreMenu> ();
		Clips (store);
		store.CarsToDisplay = new GameObject[4];
		store.MyDetails = new GameObject[4];
		for (int i = 0; i < 4; i++) {
			// The cars are named "1" to "4" and priced at i * 500, that is 0, 500, 1000 and 1500.
			// Only car 1 and its details start shown.
			store.CarsToDisplay [i] = Car (string.Empty + (i + 1), i == 0, i * 500);
			store.MyDetails [i] = Make ("Details" + (i + 1), null, i == 0);
		}
		store.RaceBtn = Make ("RaceBtn").AddComponent<UIButton> ();
		Make ("Locked", store.RaceBtn.gameObject, false);
		store.BuyBtn = Make ("BuyBtn").AddComponent<UIButton> ();
		store.PriceTag = Make ("PriceTag");
		store.Price = Label ("Price", store.PriceTag);
		store.PriceText = Label ("PriceText", store.PriceTag);
		store.TotalPrice = Label ("TotalPrice");
		store.PlayBtn = Make ("PlayBtn");
		store.LoadingNotif = Make ("LoadingNotif", null, false);
		store.Notify = Make ("Notification", null, false).AddComponent<Notification> ();
		store.Notify.MyLabel = store.Notify.gameObject.AddComponent<UILabel> ();
	}

	/// <summary>
	/// The panels Intel1 to Intel3_3 wait at local x 771; T2 and T3 hold a "Lock".
	/// </summary>
	static void Tracks ()
	{
		Camera ();
		TracksManager tracks = Make ("TracksManager").AddComponent<TracksManager> ();
		// Makes one object per public field that TracksManager itself declares, named after the
		// field; DeclaredOnly keeps inherited fields such as enabled out. SetValue needs each of
		// these fields to be a GameObject.
		foreach (FieldInfo field in typeof (TracksManager).GetFields (BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)) {
			// All start shown except LoadingLabel. The Intel panels start at x 771, and the tests
			// expect 406 once a panel is opened.
			GameObject o = Make (field.Name, null, field.Name != "LoadingLabel");
			if (field.Name.StartsWith ("Intel"))
				o.transform.localPosition = new Vector3 (771, 0, 0);
			field.SetValue (tracks, o);
		}
		Make ("Lock", tracks.T2);
		Make ("Lock", tracks.T3);
	}

	/// <summary>
	/// City, Desert and Jungle share this layout: player cars "1" to "4" and an "Enemy".
	/// </summary>
	static void Race (int level)
	{
		Camera ();
		// The five components share one object, so "GameManager METHOD" lines reach all of them.
		GameObject manager = Make ("GameManager");
		GameManager gm = manager.AddComponent<GameManager> ();
		GameTimer timer = manager.AddComponent<GameTimer> ();
		Sounds sounds = manager.AddComponent<Sounds> ();
		manager.AddComponent<AudioSource> ();
		ParticleManagement particles = manager.AddComponent<ParticleManagement> ();
		Clips (sounds);
		sounds.Levels = new[] { new AudioClip { name = "City" }, new AudioClip { name = "Desert" }, new AudioClip { name = "Jungle" } };
		sounds.MatchCard = new[] { new Texture2D { name = "Star" } };
		sounds.MatchCardSound = new[] { new AudioClip { name = "StarSound" } };
		gm.S = sounds;
		gm.NitroFlame = Make ("NitroFlame", null, false);
		gm.LosePanel = Make ("LosePanel", null, false);
		gm.ScoreLabel = Label ("ScoreLabel");
		gm.ScoreLabel.text = "0";
		gm.Cars = new GameObject[4];
		for (int i = 0; i < 4; i++) {
			// All four cars start active, and GameManager.Awake then keeps only the one saved as
			// SelectedCar. That is why "Car" lines reach that car's chassis: it is the first
			// active object with the name.
			gm.Cars [i] = Car (string.Empty + (i + 1), true, 0);
			gm.Cars [i].tag = "Player";
			GameObject car = Make ("Car", gm.Cars [i]);
			car.AddComponent<Collider> ();
			car.AddComponent<CarUserControl> ();
			Make ("WheelHubFrontRight", car).transform.localPosition = new Vector3 (1, 0, 1);
			Make ("WheelHubFrontLeft", car).transform.localPosition = new Vector3 (-1, 0, 1);
		}
		Car ("Enemy", true, 0).AddComponent<Collider> ();
		timer.WinPanel = Make ("WinPanel", null, false);
		timer.Level = level;
		// Desert earns 2 * 100 = 200 coins for a win.
		timer.Reward = 100 * level;
		particles.GM = gm;
		particles.brakePos = new GameObject[2];
		// Prefabs: under an inactive holder, so that only their copies show.
		GameObject prefabs = Make ("Prefabs", null, false);
		// Copies made by Instantiate keep the prefab's own active flag, which is true, and start
		// as roots, so they show and get Update.
		particles.brakeParticle = Make ("brakeParticle", prefabs);
		particles.NormParticle = Make ("NormParticle", prefabs);
		foreach (GameObject prefab in new[] { particles.brakeParticle, particles.NormParticle }) {
			prefab.AddComponent<ParticleEmitter> ();
			prefab.AddComponent<Renderer> ().material = new Material { name = prefab.name };
		}
		Make ("NitroButton").AddComponent<Nitro> ().GM = gm;
		Make ("ScoreTrigger").AddComponent<ScoreImplementation> ();
		Make ("Obstacle").AddComponent<ObstacleSound> ().S = sounds;
		// Both colliders get the same GameManager and GameTimer; the tests reset WinCollider's
		// static flags between runs.
		foreach (string name in new[] { "PreFinishCollider", "FinishCollider" }) {
			WinCollider finish = Make (name).AddComponent<WinCollider> ();
			finish.GM = gm;
			finish.GT = timer;
		}
	}
}
