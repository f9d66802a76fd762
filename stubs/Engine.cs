// Stand-in for the Unity engine (UnityEngine), not Unity: the objects, messages, frames, levels, time, input and
// device settings that the scripts call, and Host, through which a program does the rest of Unity's part.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		internal bool destroyed;
		public virtual string name { get; set; }

		internal virtual bool alive { get { return !destroyed; } }

		/** A destroyed object tests false, as in Unity */
		public static implicit operator bool(Object o){
			return !ReferenceEquals(o, null) && o.alive;
		}

		/** Clones a GameObject with its components into the scene */
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation){
			// Only a GameObject can be passed here, unlike Unity, which also takes a component and
			// clones it with its object.
			GameObject clone = ((GameObject)original).Clone();
			clone.transform.position = position;
			clone.transform.rotation = rotation;
			Host.AwakeAll();
			return clone;
		}

		public static void Destroy(Object o){
			// Removes the object at once, unlike Unity, which destroys it only after the current
			// Update loop; here a destroyed object vanishes from Find within the same frame.
			if(o) o.Remove();
		}

		/** Destroys the object t seconds of game time later */
		public static void Destroy(Object o, float t){
			Host.timed.Add(new KeyValuePair<Object, float>(o, Time.time + t));
		}

		internal virtual void Remove(){
			destroyed = true;
		}
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		public bool active = true;
		public Transform transform;
		internal List<Component> components = new List<Component>();

		public GameObject(string name){
			this.name = name;
			transform = new Transform();
			transform.gameObject = this;
			components.Add(transform);
			Host.scene.Add(this);
		}

		/** Active, not destroyed, and so are all its parents */
		internal bool live {
			get { return active && !destroyed && (transform.parent == null || transform.parent.gameObject.live); }
		}

		public Animation animation { get { return GetComponent<Animation>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }

		public T AddComponent<T>() where T : Component, new(){
			T c = new T();
			c.gameObject = this;
			components.Add(c);
			Host.AwakeAll();
			return c;
		}

		public T GetComponent<T>() where T : Component {
			return components.OfType<T>().FirstOrDefault();
		}

		/// <summary>
		/// Matches the whole name only, unlike Unity, which also takes a path through parents
		/// separated by slashes.
		/// </summary>
		public static GameObject Find(string name){
			return Host.scene.FirstOrDefault(o => o.live && o.name == name);
		}

		public static GameObject[] FindGameObjectsWithTag(string tag){
			return Host.scene.Where(o => o.live && o.tag == tag).ToArray();
		}

		/** Sets this object and all its children active or not; what comes alive wakes */
		public void SetActiveRecursively(bool state){
			active = state;
			foreach(Transform child in transform.children) child.gameObject.SetActiveRecursively(state);
			if(state) Host.AwakeAll();
		}

		internal GameObject Clone(){
			GameObject clone = new GameObject(name + "(Clone)");
			clone.tag = tag;
			clone.transform.localScale = transform.localScale;
			foreach(Component c in components.Skip(1)){
				Component copy = c.Copy();
				copy.gameObject = clone;
				clone.components.Add(copy);
			}
			return clone;
		}

		internal override void Remove(){
			destroyed = true;
			Host.scene.Remove(this);
			foreach(Transform child in transform.children.ToArray()) child.gameObject.Remove();
			transform.parent = null;
		}
	}

	public class Component : Object {
		public GameObject gameObject;
		internal bool awoken, started;

		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		internal override bool alive { get { return !destroyed && gameObject.alive; } }

		public Transform transform { get { return gameObject.transform; } }
		public Animation animation { get { return gameObject.animation; } }
		public AudioSource audio { get { return gameObject.audio; } }
		public Renderer renderer { get { return gameObject.renderer; } }
		public Rigidbody rigidbody { get { return gameObject.rigidbody; } }
		public Collider collider { get { return gameObject.collider; } }

		internal virtual Component Copy(){
			Component c = (Component)MemberwiseClone();
			c.awoken = c.started = false;
			return c;
		}

		internal override void Remove(){
			destroyed = true;
			gameObject.components.Remove(this);
		}
	}

	public class MonoBehaviour : Component {
		public void StartCoroutine(IEnumerator routine){
			Host.Run(this, routine);
		}
	}

	public class WaitForSeconds {
		internal float seconds;

		public WaitForSeconds(float seconds){
			this.seconds = seconds;
		}
	}

	public class Transform : Component {
		public Vector3 localPosition;
		public Quaternion rotation = Quaternion.identity;
		public Vector3 localScale = new Vector3(1, 1, 1);
		internal List<Transform> children = new List<Transform>();
		private Transform parentTransform;

		/** Parenting keeps the local position */
		public Transform parent {
			get { return parentTransform; }
			// The world position jumps when the parent changes, unlike Unity's parent setter,
			// which keeps the world position.
			set {
				if(parentTransform != null) parentTransform.children.Remove(this);
				parentTransform = value;
				if(value != null) value.children.Add(this);
			}
		}

		public Vector3 position {
			// Adds positions only, ignoring the parent's rotation and scale, unlike Unity, which
			// applies the parent's whole transform.
			get { return parent == null ? localPosition : parent.position + localPosition; }
			set { localPosition = parent == null ? value : value - parent.position; }
		}

		public Transform Find(string name){
			return children.FirstOrDefault(c => c.name == name);
		}

		/** Turns the forward axis toward the target, the up axis toward worldUp */
		public void LookAt(Transform target, Vector3 worldUp){
			Vector3 f = (target.position - position).normalized;
			Vector3 r = Vector3.Cross(worldUp, f).normalized;
			Vector3 u = Vector3.Cross(f, r);
			rotation = Quaternion.Euler(new Vector3(-Mathf.Asin(f.y), Mathf.Atan2(f.x, f.z), Mathf.Atan2(r.y, u.y)) * Mathf.Rad2Deg);
		}
	}

	/** What a program does in Unity's place */
	public static class Host {
		public static List<GameObject> scene = new List<GameObject>();
		internal static List<KeyValuePair<Object, float>> timed = new List<KeyValuePair<Object, float>>();
		internal static string pending;
		internal static List<string> names = new List<string>();
		private static Dictionary<string, Action> builders = new Dictionary<string, Action>();
		private static List<Routine> routines = new List<Routine>();
		private static bool loading;

		private class Routine {
			public MonoBehaviour owner;
			public IEnumerator body;
			public float at;
		}

		/** Registers the builder of a scene, in build order */
		public static void AddScene(string name, Action builder){
			if(!names.Contains(name)) names.Add(name);
			builders[name] = builder;
		}

		/** Clears the scene, builds the named one and wakes it */
		public static void Load(string name){
			foreach(GameObject o in scene.ToArray()) o.Remove();
			timed.Clear();
			routines.Clear();
			pending = null;
			Application.loadedLevelName = name;
			Application.loadedLevel = names.IndexOf(name);
			Console.WriteLine("Level loaded: " + name);
			loading = true;
			builders[name]();
			loading = false;
			AwakeAll();
		}

		/** Takes an object out of the scene to serve as a prefab */
		public static GameObject Prefab(GameObject o){
			scene.Remove(o);
			return o;
		}

		/** Sends Awake to every component on a live object that has not had it */
		internal static void AwakeAll(){
			if(!loading) Message("Awake");
		}

		/** Plays frames: Start, FixedUpdate, Update, coroutines, LateUpdate, timed destroys, a level asked for */
		public static void Step(int frames = 1){
			for(int f = 0; f < frames; f++){
				// Each frame lasts a fixed 0.02 seconds scaled by timeScale and runs FixedUpdate
				// at most once, unlike Unity, whose frame time varies and which may run
				// FixedUpdate several times in one frame.
				Time.deltaTime = 0.02f * Time.timeScale;
				Time.time += Time.deltaTime;
				Message("Start");
				if(Time.timeScale > 0) Message("FixedUpdate");
				Message("Update");
				foreach(Routine r in routines.ToArray())
					if(Time.time >= r.at) Resume(r);
				Message("LateUpdate");
				foreach(KeyValuePair<Object, float> d in timed.ToArray())
					if(Time.time >= d.Value){
						timed.Remove(d);
						Object.Destroy(d.Key);
					}
				Input.touches = new Touch[0];
				Input.mouseHeld = false;
				Input.keysDown.Clear();
				if(pending != null) Load(pending);
			}
		}

		/** Sends a message to the object's components, as an animation event or a collision does */
		public static void Send(GameObject o, string method, params object[] args){
			foreach(Component c in o.components.ToArray())
				if(c.alive) Call(c, method, args);
		}

		internal static void Run(MonoBehaviour owner, IEnumerator body){
			Routine r = new Routine { owner = owner, body = body };
			routines.Add(r);
			Resume(r);
		}

		private static void Resume(Routine r){
			if(!r.owner || !r.body.MoveNext()){
				routines.Remove(r);
				return;
			}
			WaitForSeconds wait = r.body.Current as WaitForSeconds;
			r.at = Time.time + (wait == null ? 0.02f : wait.seconds);
		}

		private static void Message(string method){
			foreach(GameObject o in scene.ToArray())
				foreach(Component c in o.components.ToArray()){
					bool due = method == "Awake" ? !c.awoken : method == "Start" ? c.awoken && !c.started : c.started;
					if(!o.live || !c.alive || !due) continue;
					if(method == "Awake") c.awoken = true;
					if(method == "Start") c.started = true;
					Call(c, method, new object[0]);
				}
		}

		private static void Call(Component c, string method, object[] args){
			MethodInfo m = c.GetType().GetMethod(method, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
			if(m == null || m.GetParameters().Length != args.Length) return;
			IEnumerator routine = m.Invoke(c, args) as IEnumerator;
			if(routine != null) Run((MonoBehaviour)c, routine);
		}
	}

	public enum RuntimePlatform { OSXEditor, WindowsEditor, Android }

	public static class Application {
		public static string loadedLevelName;
		public static int loadedLevel;
		public static RuntimePlatform platform = RuntimePlatform.Android;
		public static string openedURL;

		/** Loads the level at the end of the frame */
		public static void LoadLevel(string name){
			Host.pending = name;
		}

		public static void LoadLevel(int index){
			Host.pending = Host.names[index];
		}

		public static void OpenURL(string url){
			openedURL = url;
			Console.WriteLine("Open URL: " + url);
		}
	}

	public static class Time {
		public static float time;
		public static float deltaTime;
		public static float timeScale = 1;
	}

	public enum TouchPhase { Began, Moved }

	public enum KeyCode { KeypadMinus, KeypadPlus, KeypadMultiply }

	public struct Touch {
		public TouchPhase phase;
		public int tapCount;
	}

	/** What the host sets for the coming frame; it is cleared after the frame */
	public static class Input {
		public static Touch[] touches = new Touch[0];
		public static Vector3 mousePosition;
		public static bool mouseHeld;
		public static HashSet<KeyCode> keysDown = new HashSet<KeyCode>();

		public static int touchCount { get { return touches.Length; } }

		public static Touch GetTouch(int index){
			return touches[index];
		}

		public static bool GetMouseButton(int button){
			return button == 0 && mouseHeld;
		}

		public static bool GetMouseButtonDown(int button){
			return GetMouseButton(button) && touches[0].phase == TouchPhase.Began;
		}

		public static bool GetKeyDown(KeyCode key){
			return keysDown.Contains(key);
		}
	}

	public static class Debug {
		public static void Log(object message){
			Console.WriteLine(message);
		}
	}

	public static class Handheld {
		public static int vibrations;

		public static void Vibrate(){
			vibrations++;
			Console.WriteLine("Vibrate");
		}
	}

	public static class Screen {
		/// <summary>
		/// A fixed 480 by 800 screen, unlike Unity, which reports the device's size.
		/// </summary>
		public static int width = 480;
		public static int height = 800;
		public static int sleepTimeout;
	}

	public static class SleepTimeout {
		public const int NeverSleep = -1;
	}

	public static class iPhoneKeyboard {
		public static bool autorotateToPortrait = true;
		public static bool autorotateToPortraitUpsideDown = true;
		public static bool autorotateToLandscapeLeft = true;
		public static bool autorotateToLandscapeRight = true;
	}
}
