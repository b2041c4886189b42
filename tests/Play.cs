using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine stand-in's state is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts as the app does: a fresh engine, the game's statics at their start values, the
// host's scenes registered. The game's log is kept in log.
public class Play
{
	protected StringWriter log = new StringWriter();

	protected Play () {
		Engine.Reset();
		foreach (var type in typeof(menu).Assembly.GetTypes().Where(t => t.Namespace == null))
			foreach (var f in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
				if (!f.IsLiteral && !f.IsInitOnly) f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
		menu.firstTimeGameStart = true;
		AdsManager.Instance = new AdsManager();
		Console.SetError(log);
		Host.Register();
	}

	// Loads the scene and runs its first frame (Start).
	protected static void Scene (string name) { Host.Load(name); Engine.Step(); }
	protected static void Frames (int n) { for (int i = 0; i < n; i++) Engine.Step(); }
	protected static void Seconds (float s) { Frames((int)Math.Round(s * 60)); }
	protected static T Get<T> () { return Engine.objects.Select(o => o.GetComponent<T>()).First(c => c != null); }
	protected static GameObject Obj (string name) { return Engine.objects.First(o => o.name == name); }
	protected static bool On (string name) { return Obj(name).activeInHierarchy; }
	protected static string Text (string name) { return string.Concat(Obj(name).transform.GetComponentsInChildren<Text>().Select(t => t.text)); }
	protected static bool Drawn (string what) { return Engine.draws.Any(d => d.what == what); }
	protected static string Pref (string key) { return PlayerPrefs.GetString(key); }
	protected static AdsManager Ads { get { return AdsManager.Instance; } }
	protected static void Key (KeyCode key) { Engine.down.Add(key); Engine.up.Add(key); Engine.Step(); }
	protected static void Touch (float x, float y, TouchPhase phase = TouchPhase.Began, int finger = 0) {
		Engine.touches.Add(new Touch { fingerId = finger, position = new Vector2(x, y), phase = phase });
		Engine.Step();
	}
	protected static void Damage (float amount) { Obj("Player").SendMessage("ApplyDamage", amount, SendMessageOptions.DontRequireReceiver); }
}
