// Stand-in for the game engine, not the engine itself: its objects, components and assets, with
// only the members that the scripts under src/ use.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		public virtual string name { get; set; }
		internal bool destroyed;

		// A destroyed object tests false, as in the engine.
		public static implicit operator bool (Object o) { return o != null && !o.destroyed; }

		// The object goes at the end of the frame, or t seconds of scaled time later.
		public static void Destroy (Object obj, float t = 0) { Engine.destroys.Add((obj, Engine.time + t)); }
	}

	public class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		public Transform transform { get; private set; }
		public bool activeSelf { get; private set; }

		public GameObject (string name) {
			this.name = name;
			activeSelf = true;
			transform = new Transform { gameObject = this };
			components.Add(transform);
			Engine.objects.Add(this);
		}

		public GameObject gameObject { get { return this; } }
		public bool activeInHierarchy { get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		public void SetActive (bool value) {
			if (value == activeSelf) return;
			activeSelf = value;
			// Deactivating calls nothing here, unlike Unity, which calls OnDisable.
			if (activeInHierarchy) Engine.Wake(this);
		}

		public Component GetComponent (Type type) { return components.Find(c => type.IsInstanceOfType(c)); }
		public T GetComponent<T> () { return (T)(object)GetComponent(typeof(T)); }

		public Component AddComponent (Type type) {
			var c = (Component)Activator.CreateInstance(type);
			c.gameObject = this;
			components.Add(c);
			if (activeInHierarchy && c is Behaviour) Engine.Wake((Behaviour)c);
			return c;
		}
		public T AddComponent<T> () where T : Component { return (T)AddComponent(typeof(T)); }

		public static GameObject Find (string name) { return Engine.objects.Find(o => o.name == name && o.activeInHierarchy); }

		public void SendMessage (string methodName, object value, SendMessageOptions options) {
			bool received = false;
			foreach (var c in components.ToArray())
				if (c is MonoBehaviour) received |= Engine.Call((Behaviour)c, methodName, value);
			if (!received && options == SendMessageOptions.RequireReceiver) Engine.Log("SendMessage " + methodName + " has no receiver!");
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		// A component's name is its object's, as in the engine.
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public Transform transform { get { return gameObject.transform; } }
		public T GetComponent<T> () { return gameObject.GetComponent<T>(); }

		// This object's components of type T, then those of every child, depth first.
		public T[] GetComponentsInChildren<T> () {
			// Inactive children are included, unlike Unity, where this overload skips inactive
			// objects.
			var found = new List<T>();
			foreach (var c in gameObject.components) if (c is T) found.Add((T)(object)c);
			foreach (var child in transform.children) found.AddRange(child.GetComponentsInChildren<T>());
			return found.ToArray();
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
		internal bool awoken, started;
	}

	public class MonoBehaviour : Behaviour
	{
		public void Invoke (string methodName, float time) { Engine.invokes.Add((this, methodName, Engine.time + time)); }
		public static void print (object message) { Engine.Log(message == null ? "Null" : message.ToString()); }
	}

	// Positions are world positions; a parent only groups its children.
	public class Transform : Component
	{
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;
		public Vector3 localScale = new Vector3(1, 1, 1);
		internal List<Transform> children = new List<Transform>();
		Transform parentTransform;

		public Transform parent {
			get { return parentTransform; }
			set {
				if (parentTransform) parentTransform.children.Remove(this);
				parentTransform = value;
				if (value) value.children.Add(this);
			}
		}
		public Vector3 eulerAngles {
			get { return rotation.eulerAngles; }
			set { rotation = Quaternion.Euler(value.x, value.y, value.z); }
		}
		public Transform GetChild (int index) { return children[index]; }
		public void Translate (Vector3 translation) { position += rotation * translation; }
	}

	public class Texture : Object { }
	public class AudioClip : Object { }
	public class GUISkin : Object { }
	public class AnimationClip : Object { }
	public class Material : Object { public Color color = new Color(1, 1, 1, 1); }

	public class Animator : Behaviour { }

	public class AudioSource : Behaviour
	{
		public float volume = 1;
		public int played;
		/// <summary>
		/// Only counts the call in played; no sound plays, unlike Unity's AudioSource.
		/// </summary>
		public void PlayOneShot (AudioClip clip, float volumeScale) { played++; }
	}

	public static class AudioListener { public static bool pause; }

	public class Renderer : Component { public Material material = new Material(); }

	public class Rigidbody : Component
	{
		Vector3 currentVelocity;
		/// <summary>
		/// Only stored: nothing moves the object by it, unlike Unity's physics.
		/// </summary>
		public Vector3 velocity { get { return currentVelocity; } set { currentVelocity = value; } }
		public bool isKinematic;
	}

	// Moves its transform straight toward the destination at speed, unless stopped.
	public class NavMeshAgent : Behaviour
	{
		public float speed;
		Vector3 target;
		bool hasPath, stopped;
		public Vector3 destination { get { return target; } set { target = value; hasPath = true; } }
		public void Stop (bool stopUpdates) { stopped = true; }
		public void Resume () { stopped = false; }
		void Update () {
			if (hasPath && !stopped) transform.position = Vector3.MoveTowards(transform.position, target, speed * Time.deltaTime);
		}
	}

	public class AsyncOperation { }

	public class HideInInspector : Attribute { }
}
