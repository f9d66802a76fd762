// Stand-in for Unity's components (UnityEngine), not Unity: nothing is drawn or heard, animations and sounds
// keep what was played, and collisions are reported by the host.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	/** An orthographic camera looking along +z: screen pixels map linearly to world x and y */
	public class Camera : Component {
		public static Camera main {
			get { return GameObject.FindGameObjectsWithTag("MainCamera").Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null); }
		}

		private float unitsPerPixel { get { return 10f / Screen.height; } }

		public Vector3 ScreenToWorldPoint(Vector3 p){
			Vector3 c = transform.position;
			return new Vector3(c.x + (p.x - Screen.width / 2f) * unitsPerPixel, c.y + (p.y - Screen.height / 2f) * unitsPerPixel, c.z + p.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 p){
			Vector3 c = transform.position;
			return new Vector3(Screen.width / 2f + (p.x - c.x) / unitsPerPixel, Screen.height / 2f + (p.y - c.y) / unitsPerPixel, p.z - c.z);
		}

		public Ray ScreenPointToRay(Vector3 p){
			return new Ray { origin = ScreenToWorldPoint(new Vector3(p.x, p.y, 0)) };
		}
	}

	/** A ray along +z */
	public struct Ray {
		public Vector3 origin;
	}

	public struct RaycastHit {
		public Collider collider;

		public Transform transform { get { return collider.transform; } }
	}

	public static class Physics {
		public static bool Raycast(Ray ray, out RaycastHit hit){
			return Raycast(ray, out hit, float.PositiveInfinity);
		}

		/** The nearest live collider, a box at its position sized by its scale, that a ray along +z meets */
		public static bool Raycast(Ray ray, out RaycastHit hit, float distance){
			hit = new RaycastHit();
			float nearest = distance;
			foreach(GameObject o in Host.scene){
				Collider c = o.collider;
				if(!o.live || c == null) continue;
				Vector3 p = o.transform.position, half = o.transform.localScale * 0.5f;
				float d = Math.Max(0, p.z - Math.Abs(half.z) - ray.origin.z);
				if(Math.Abs(ray.origin.x - p.x) <= Math.Abs(half.x) && Math.Abs(ray.origin.y - p.y) <= Math.Abs(half.y)
					&& p.z + Math.Abs(half.z) >= ray.origin.z && d <= nearest){
					nearest = d;
					hit.collider = c;
				}
			}
			return hit.collider != null;
		}
	}

	public class Collider : Component {
	}

	public struct ContactPoint {
		public Vector3 point;
	}

	public class Collision {
		public Collider collider;
		public ContactPoint[] contacts;

		public Collision(Collider collider, Vector3 point){
			this.collider = collider;
			contacts = new[] { new ContactPoint { point = point } };
		}

		public GameObject gameObject { get { return collider.gameObject; } }
	}

	/** Mass 1, no gravity, no collisions: each physics step moves it by its velocity */
	public class Rigidbody : Component {
		public Vector3 velocity;

		public Quaternion rotation { get { return transform.rotation; } }

		public void AddForce(Vector3 force){
			velocity = velocity + force * Time.deltaTime;
		}

		public void MoveRotation(Quaternion rotation){
			transform.rotation = rotation;
		}

		private void FixedUpdate(){
			transform.position = transform.position + velocity * Time.deltaTime;
		}
	}

	public class AnimationState {
		public float time;
		public float length;
		public int playCount;
	}

	/** Keeps its clips' times; the one playing runs on with game time. Events are fired by the host */
	public class Animation : Component {
		public string playing;
		private string first;
		private Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();

		public AnimationState this[string name] { get { return states[name]; } }

		public void AddClip(string name, float length){
			if(first == null) first = name;
			states[name] = new AnimationState { length = length };
		}

		public void Play(){
			Play(first);
		}

		/** Plays the clip from its start; the others stop */
		public void Play(string name){
			playing = name;
			states[name].time = 0;
			states[name].playCount++;
		}

		/** Nothing to apply: the stand-in's clips have no curves */
		public void Sample(){
		}

		private void Update(){
			if(playing != null) states[playing].time += Time.deltaTime;
		}

		internal override Component Copy(){
			Animation a = (Animation)base.Copy();
			a.states = new Dictionary<string, AnimationState>();
			foreach(KeyValuePair<string, AnimationState> s in states) a.states[s.Key] = new AnimationState { length = s.Value.length };
			return a;
		}
	}

	public class AudioClip : Object {
	}

	/** Plays nothing aloud; keeps what it was asked to play */
	public class AudioSource : Component {
		public AudioClip clip;
		public float pitch = 1;
		public int timeSamples;
		public bool isPlaying;
		public int playCount;

		public void Play(){
			isPlaying = true;
			playCount++;
		}

		public static void PlayClipAtPoint(AudioClip clip, Vector3 position){
			GameObject o = new GameObject("One shot audio");
			o.transform.position = position;
			AudioSource source = o.AddComponent<AudioSource>();
			source.clip = clip;
			source.Play();
		}
	}

	public class Texture : Object {
	}

	public class Texture2D : Texture {
	}

	public class Material {
		public Texture mainTexture;
	}

	public class Renderer : Component {
		public bool enabled = true;
		public Material sharedMaterial = new Material();

		public Material material { get { return sharedMaterial; } }
	}

	public class TextMesh : Component {
		public string text;
	}
}
