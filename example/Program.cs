// The host program: it plays the engine's part for the game's scripts. It registers the scene list,
// lays out each scene's objects, starts at "MainMenu 1", then reads one command a line from standard
// input and steps frames; its answers go to standard output and the game's log to standard error.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public static class Host
{
	// The objects that a scene shows from its start; every other wired object starts inactive.
	static readonly string[] shown = { "GamePlayBtnPanel", "sitBtnGO", "healthBarBG", "healthBarFG", "distanceText", "ArrowHead",
		"joystickGO", "prisoner", "finalDestination", "secondCrossHair", "BombTimer", "bombBeep", "typingSoundGO", "colorChangingGOs",
		"NormalCanvas", "loadingTex", "joyStick", "joystcikBaseChild", "txt_ammo", "OfftheseThings", "lockedImageGO", "turnTheseOff" };
	/// <summary>
	/// Lets Member reach private and static members as well as public instance ones.
	/// </summary>
	const BindingFlags all = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Instance;

	public static void Main () {
		// Float parsing and printing then use a dot on any machine; every number in a command and
		// in Show's output relies on this.
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		Register();
		// Load also runs one frame, so the menu is built and awake before the first command is
		// read.
		Load("MainMenu 1");
		string line;
		// Reading stops at the end of input or as soon as the game sets Engine.quit through
		// Application.Quit.
		while (!Engine.quit && (line = Console.ReadLine()) != null) {
			// Text after # is dropped and repeated spaces are ignored: "wait 1.5  # menu" gives
			// the words wait and 1.5.
			var words = line.Split('#')[0].Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0) continue;
			if (words[0] == "quit") break;
			// A failing command is logged to standard error and the loop goes on; reflection wraps
			// the script's exception, so its inner message is the one shown.
			try { Run(words); }
			catch (Exception e) { Engine.Log("error: " + (e.InnerException ?? e).Message); }
		}
	}

	/// <summary>
	/// The list is cleared first, so a second call adds no duplicates. Its order sets
	/// Application.loadedLevel: MainMenu 1 is 0, the map is 1, Level1_TLC to Level5_TLC are 2 to 6,
	/// and Level_TLC_1 to Level_TLC_5 are 7 to 11.
	/// </summary>
	public static void Register () {
		Engine.scenes.Clear();
		Engine.scenes.Add("MainMenu 1");
		Engine.scenes.Add("LevelSelectionMapNew");
		for (int i = 1; i <= 5; i++) Engine.scenes.Add("Level" + i + "_TLC");
		for (int i = 1; i <= 5; i++) Engine.scenes.Add("Level_TLC_" + i);
		// Engine.Step calls this with the scene's name after it has destroyed the old scene's
		// objects.
		Engine.builder = Build;
	}

	// Asks for the scene and runs the frame at whose end it loads.
	public static void Load (string scene) {
		// An unregistered name is only logged, so the step below then runs an ordinary frame of
		// the current scene.
		Application.LoadLevel(scene);
		Engine.Step();
	}

	/// <summary>
	/// The last branch takes every other registered scene: names starting with Level_TLC get a
	/// MissionManager, and the Level1_TLC style ones get a GameController_TLC2.
	/// </summary>
	static void Build (string scene) {
		if (scene == "MainMenu 1") {
			Spawn("Menu", typeof(AudioSource), typeof(menu));
		} else if (scene == "LevelSelectionMapNew") {
			Spawn("MissionImages", typeof(UnlockedMissionImageSelector));
			Spawn("LevelGlow", typeof(Image), typeof(levelGlow));
		} else {
			// The Player comes first, so a later FPSPlayerGO field finds this object by name
			// instead of getting a blank one.
			Spawn("Player", typeof(FPSPlayer), typeof(InputControl), typeof(AudioSource), typeof(FPSInputController));
			// Built with AddComponent rather than Spawn, so it is not wired. weaponOrder gets ten
			// objects, weapon0 to weapon9, each with a wired WeaponBehavior. A field of type
			// PlayerWeapons elsewhere finds this object by its name.
			new GameObject("Weapons").AddComponent<PlayerWeapons>().weaponOrder = Enumerable.Range(0, 10).Select(i => Spawn("weapon" + i, typeof(WeaponBehavior))).ToArray();
			Spawn("PlayerMovementSound", typeof(AudioSource));
			Spawn("FPSCameraGO", typeof(AutoFireController));
			if (scene.StartsWith("Level_TLC")) Spawn("MissionManager", typeof(AudioSource), typeof(MissionManager));
			else Spawn("GameController", typeof(AudioSource), typeof(GameController_TLC2));
		}
	}

	// A new object with these components, their empty public fields wired before it is activated.
	public static GameObject Spawn (string name, params Type[] types) {
		var go = new GameObject(name);
		// AddComponent on an inactive object wakes nothing, so Awake and OnEnable first run at
		// SetActive(true) below, with every field already wired.
		go.SetActive(false);
		foreach (var type in types) Wire(go.AddComponent(type));
		go.SetActive(true);
		return go;
	}

	// The player for FPSPlayerGO, the weapons for a PlayerWeapons field, the right half of the
	// screen for InputControl's look area; else an object named after the field (4 for an array),
	// the scene's own where it has one by that name, or a blank asset.
	static void Wire (Component c) {
		// Only public fields are visited. One already set, by an initializer or by earlier wiring,
		// is kept.
		foreach (var f in c.GetType().GetFields()) {
			if (f.IsStatic || f.GetValue(c) != null) continue;
			// An array is wired by its element type.
			var type = f.FieldType.IsArray ? f.FieldType.GetElementType() : f.FieldType;
			string name = f.Name == "FPSPlayerGO" ? "Player" : type == typeof(PlayerWeapons) ? "Weapons" : f.Name;
			// Value-type fields never read as null and are skipped above, so only an empty Rect[]
			// gets here. It gets one rectangle starting at x 0.5 with width 0.5.
			if (type == typeof(Rect)) f.SetValue(c, new[] { new Rect(0.5f, 0, 0.5f, 1) });
			else if (!typeof(Object).IsAssignableFrom(type)) continue;
			else if (!f.FieldType.IsArray) f.SetValue(c, Make(type, name, f.Name));
			else {
				// Four elements, named with a suffix 0 to 3: a field named clips gets clips0 to
				// clips3.
				var array = Array.CreateInstance(type, 4);
				for (int i = 0; i < 4; i++) array.SetValue(Make(type, name + i, f.Name), i);
				f.SetValue(c, array);
			}
		}
	}

	/// <summary>
	/// Types that are neither a GameObject nor a component, such as AudioClip or Texture, are made
	/// new on every call and named, so GUI draws and get can show them.
	/// </summary>
	static object Make (Type type, string name, string field) {
		if (type != typeof(GameObject) && !typeof(Component).IsAssignableFrom(type)) {
			var asset = (Object)Activator.CreateInstance(type);
			asset.name = name;
			return asset;
		}
		// Inactive objects are searched too. An existing object of that name is reused, so two
		// fields with one name share an object.
		var go = Engine.objects.Find(o => o.name == name);
		if (go == null) {
			go = new GameObject(name);
			// It has no behaviours yet, so nothing is woken whichever way it is set.
			go.SetActive(shown.Contains(field));
			// A made object is then 100 units from any object left at the origin, where spawned
			// objects stay unless moved.
			go.transform.position = new Vector3(0, 0, 100);
			foreach (var t in new[] { typeof(AudioSource), typeof(Image), typeof(Text), typeof(Renderer) }) go.AddComponent(t);
			// Show joins the non-empty texts of an object and of its children, this child
			// included.
			new GameObject("Text").AddComponent<Text>().transform.parent = go.transform;
		}
		// For a component type, the object's own component of that type is used, or one is added.
		// Adding wakes it only if the object is active.
		return type == typeof(GameObject) ? go : (object)(go.GetComponent(type) ?? go.AddComponent(type));
	}

	static void Run (string[] w) {
		switch (w[0]) {
		case "load": Load(string.Join(" ", w.Skip(1))); break;
		case "frames": Frames(int.Parse(w[1])); break;
		// Seconds become 60 frames each, rounded: wait 0.5 runs 30 frames. The count ignores
		// timeScale, so at timeScale 0 frames still run but game time stands still.
		case "wait": Frames((int)Math.Round(float.Parse(w[1]) * 60)); break;
		// The key is down and up for one frame without being held. Step clears down and up after
		// each frame; held lasts until release.
		case "key": Engine.down.Add(Key(w[1])); Engine.up.Add(Key(w[1])); break;
		case "hold": Engine.held.Add(Key(w[1])); Engine.down.Add(Key(w[1])); break;
		case "release": Engine.held.Remove(Key(w[1])); Engine.up.Add(Key(w[1])); break;
		// w[^1] is the last word: "button Fire 1 on" presses the button named "Fire 1".
		case "button": if (w[^1] == "on") Engine.buttons.Add(Between(w)); else Engine.buttons.Remove(Between(w)); break;
		case "axis": Engine.axes[Between(w)] = float.Parse(w[^1]); break;
		case "accel": Engine.acceleration = Vector(w[1], w[2], w[3]); break;
		case "touch": Engine.touches.Add(new Touch { fingerId = int.Parse(w[1]), position = new Vector2(float.Parse(w[2]), float.Parse(w[3])), phase = Enum.Parse<TouchPhase>(w[4]) }); break;
		// The click lasts one frame, and in that frame a GUI.Button whose rectangle contains it
		// returns true.
		case "click": Engine.click = new Vector2(float.Parse(w[1]), float.Parse(w[2])); break;
		case "add": Spawn(w[1], w.Skip(2).Select(TypeNamed).ToArray()); break;
		case "active": Named(w[1]).SetActive(w[2] == "on"); break;
		case "move": Named(w[1]).transform.position = Vector(w[2], w[3], w[4]); break;
		case "call": case "get": case "set": Member(w); break;
		case "show": Show(); break;
		default: Engine.Log("error: no command " + w[0]); break;
		}
	}

	/// <summary>
	/// Stops early if the game quits in between.
	/// </summary>
	static void Frames (int n) { for (int i = 0; i < n && !Engine.quit; i++) Engine.Step(); }

	// TYPE.MEMBER: static, or on the first such component.
	static void Member (string[] w) {
		// Splits at the last dot: GameController.isPause gives the type GameController and the
		// member isPause.
		int dot = w[1].LastIndexOf('.');
		var type = TypeNamed(w[1].Remove(dot));
		string name = w[1].Substring(dot + 1);
		// This takes the first object in creation order, active or not, that has such a component.
		// The target can be null, which is fine for a static member; an instance member then fails
		// and Main logs the failure.
		object target = Engine.objects.Select(o => o.GetComponent(type)).FirstOrDefault(c => c != null);
		if (w[0] == "call") {
			var method = type.GetMethod(name, all);
			// At most one argument, converted to the first parameter's type. Without one, the
			// method must take no parameters.
			method.Invoke(target, w.Length > 2 ? new[] { Value(method.GetParameters()[0].ParameterType, w[2]) } : null);
			return;
		}
		// A field wins over a property of the same name.
		var field = type.GetField(name, all);
		var property = field == null ? type.GetProperty(name, all) : null;
		if (field == null && property == null) throw new ArgumentException("no member " + w[1]);
		if (w[0] == "get") {
			var value = field != null ? field.GetValue(target) : property.GetValue(target);
			// An engine object is printed by its name, anything else by ToString.
			Console.WriteLine(w[1] + " = " + (value is Object ? ((Object)value).name : value));
		} else {
			var value = Value(field != null ? field.FieldType : property.PropertyType, w[2]);
			if (field != null) field.SetValue(target, value); else property.SetValue(target, value);
		}
	}

	/// <summary>
	/// Player gives that object; for a component type, Player gives the component of that type on
	/// it, or null. 1,2,3 gives a Vector3, an enum takes a member name, and anything else goes
	/// through Convert.
	/// </summary>
	static object Value (Type type, string text) {
		if (type == typeof(GameObject)) return Named(text);
		if (typeof(Component).IsAssignableFrom(type)) return Named(text).GetComponent(type);
		if (type == typeof(Vector3)) { var xyz = text.Split(','); return Vector(xyz[0], xyz[1], xyz[2]); }
		if (type.IsEnum) return Enum.Parse(type, text);
		return Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
	}

	static void Show () {
		Console.WriteLine("scene " + Application.loadedLevelName + ", timeScale " + Time.timeScale);
		// Only root objects are listed; a child shows up only through its parent's text.
		foreach (var o in Engine.objects.Where(o => !o.transform.parent)) {
			var image = o.GetComponent<Image>();
			var renderer = o.GetComponent<Renderer>();
			// An object without a renderer counts as white. Colour is printed only when the
			// channels sum below 4, that is when one is under 1: red 1,0,0,1 sums to 2 and is
			// printed.
			var color = renderer ? renderer.material.color : new Color(1, 1, 1, 1);
			string text = string.Join(" | ", o.transform.GetComponentsInChildren<Text>().Select(t => t.text).Where(t => t != ""));
			Console.WriteLine("  " + o.name + (o.activeSelf ? " on" : " off") + (text != "" ? " text \"" + text + "\"" : "")
				+ (image ? " fill " + image.fillAmount + (image.enabled ? "" : " (image hidden)") : "")
				+ (color.r + color.g + color.b + color.a < 4 ? " colour " + color.r + "," + color.g + "," + color.b + "," + color.a : ""));
		}
		// These are the draws of the last OnGUI pass, since Step clears the list right before each
		// pass.
		foreach (var d in Engine.draws) Console.WriteLine("  gui \"" + d.what + "\" at " + d.rect.x + "," + d.rect.y + " size " + d.rect.width + "x" + d.rect.height);
		var ads = AdsManager.Instance;
		Console.WriteLine("  ads: banner " + ads.banner + ", small native " + ads.smallNative + ", large native " + ads.largeNative + ", interstitials " + ads.interstitials);
		foreach (var p in Engine.prefs) Console.WriteLine("  pref " + p.Key + " = " + p.Value);
	}

	/// <summary>
	/// Inactive objects are found too, unlike GameObject.Find.
	/// </summary>
	static GameObject Named (string name) { return Engine.objects.Find(o => o.name == name) ?? throw new ArgumentException("no object " + name); }
	/// <summary>
	/// Matches the simple name of a type in the assembly that holds menu; the first match wins.
	/// </summary>
	static Type TypeNamed (string name) { return typeof(menu).Assembly.GetTypes().FirstOrDefault(t => t.Name == name) ?? throw new ArgumentException("no type " + name); }
	// The words between the command and its last word: a gamepad button's or axis's name.
	static string Between (string[] w) { return string.Join(" ", w.Skip(1).SkipLast(1)); }
	static KeyCode Key (string name) { return Enum.Parse<KeyCode>(name); }
	static Vector3 Vector (string x, string y, string z) { return new Vector3(float.Parse(x), float.Parse(y), float.Parse(z)); }
}
