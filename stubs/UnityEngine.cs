// A plain stand-in for the Unity engine, not Unity itself: only the members that the game's scripts
// and the other stand-ins call, and Engine, which plays the host's player loop.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		public string name;

		/// <summary>
		/// Gives true for any non-null reference; Unity's bool conversion also gives false for a
		/// destroyed object.
		/// </summary>
		public static implicit operator bool(Object exists) {
			return exists is not null;
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		internal bool awoken, started;

		public T GetComponent<T>() where T : Component {
			return gameObject.GetComponent<T>();
		}
	}

	public class MonoBehaviour : Component {
		/// <summary>
		/// The routine's first step runs here, as in Unity, but the returned Coroutine is empty: it
		/// can't stop the routine, and a routine that yields it waits one frame rather than waiting
		/// for its end.
		/// </summary>
		public Coroutine StartCoroutine(IEnumerator routine) {
			Engine.StartCoroutine(routine);
			return new Coroutine();
		}
	}

	public class GameObject : Object {
		readonly List<Component> components = new List<Component>();
		public Transform transform { get; }
		public bool activeSelf { get; private set; } = true;

		public GameObject(string name) {
			this.name = name;
			transform = AddComponent<Transform>();
		}

		public T AddComponent<T>() where T : Component, new() {
			// Unity runs Awake inside AddComponent; this stub defers both Awake and Start to the
			// next Engine.Frame.
			T component = new T { gameObject = this, name = name };
			components.Add(component);
			Engine.Add(component);
			return component;
		}

		public T GetComponent<T>() where T : Component {
			return components.OfType<T>().FirstOrDefault();
		}

		/// <summary>
		/// Only sets the flag: unlike in Unity, the object's components keep getting Update and
		/// OnGUI calls while inactive.
		/// </summary>
		public void SetActive(bool value) {
			activeSelf = value;
		}
	}

	public class Transform : Component {
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;
		public Vector3 forward { get { return rotation * new Vector3(0, 0, 1); } }
	}

	public struct Vector3 {
		public float x, y, z;

		public Vector3(float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }

		public static Vector3 operator +(Vector3 a, Vector3 b) {
			return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		}

		public static Vector3 operator *(Vector3 a, float d) {
			return new Vector3(a.x * d, a.y * d, a.z * d);
		}

		public static Vector3 Lerp(Vector3 a, Vector3 b, float t) {
			t = System.Math.Clamp(t, 0, 1);
			return new Vector3(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t);
		}
	}

	public struct Quaternion {
		public float x, y, z, w;
		public static Quaternion identity { get { return new Quaternion { w = 1 }; } }

		/// <summary>
		/// v + w*t + u×t, where u = (x, y, z) and t = 2 u×v.
		/// </summary>
		public static Vector3 operator *(Quaternion q, Vector3 v) {
			float tx = 2 * (q.y * v.z - q.z * v.y), ty = 2 * (q.z * v.x - q.x * v.z), tz = 2 * (q.x * v.y - q.y * v.x);
			return new Vector3(v.x + q.w * tx + q.y * tz - q.z * ty, v.y + q.w * ty + q.z * tx - q.x * tz, v.z + q.w * tz + q.x * ty - q.y * tx);
		}
	}

	public static class Time {
		public static float deltaTime { get; internal set; }
		public static float time { get; internal set; }
	}

	public class WaitForSeconds {
		internal readonly float seconds;

		public WaitForSeconds(float seconds) {
			this.seconds = seconds;
		}
	}

	public class Coroutine {
	}

	public class SerializeField : System.Attribute {
	}

	public class AnimationCurve {
	}

	public static class GUILayout {
		internal static string clicked;

		public static bool Button(string text) {
			if (text != clicked) return false;
			clicked = null;
			return true;
		}
	}

	public struct AnimatorStateInfo {
	}

	public class StateMachineBehaviour : Object {
		public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
		}

		public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
		}
	}

	public class Animator : Component {
		readonly Dictionary<string, int> parameters = new Dictionary<string, int>();

		public bool GetBool(string name) {
			return GetInteger(name) != 0;
		}

		public void SetBool(string name, bool value) {
			parameters[name] = value ? 1 : 0;
		}

		/// <summary>
		/// The flag stays set until SetBool clears it; Unity resets a trigger once a transition
		/// consumes it.
		/// </summary>
		public void SetTrigger(string name) {
			SetBool(name, true);
		}

		public void SetInteger(string name, int value) {
			parameters[name] = value;
		}

		public int GetInteger(string name) {
			return parameters.TryGetValue(name, out int value) ? value : 0;
		}
	}

	public class AnimationClip : Object {
		public float length;
	}

	public enum WrapMode {
		Default,
		Once,
		Loop
	}

	public class AnimationState {
		public WrapMode wrapMode;
		public int layer;
		public float speed = 1;
		public float time;
		internal AnimationClip clip;
		internal bool playing;
	}

	/// <summary>
	/// The legacy Animation component: cross-fades jump straight to the clip; Update plays the states.
	/// </summary>
	public class Animation : Component {
		public WrapMode wrapMode;
		readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();

		/// <summary>
		/// An unknown name throws KeyNotFoundException here, where Unity returns null.
		/// </summary>
		public AnimationState this[string name] { get { return states[name]; } }

		public void AddClip(AnimationClip clip, string newName) {
			states[newName] = new AnimationState { clip = clip };
		}

		public void Stop() {
			foreach (AnimationState state in states.Values) state.playing = false;
		}

		public void CrossFade(string animation) {
			AnimationState target = states[animation];
			foreach (AnimationState state in states.Values) {
				if (state != target && state.layer == target.layer) state.playing = false;
			}
			if (!target.playing) {
				target.time = 0;
				target.playing = true;
			}
		}

		public bool IsPlaying(string name) {
			return states[name].playing;
		}

		void Update() {
			foreach (AnimationState state in states.Values.Where(state => state.playing)) {
				state.time += state.speed * Time.deltaTime;
				if (state.time < state.clip.length) continue;
				WrapMode mode = state.wrapMode == WrapMode.Default ? wrapMode : state.wrapMode;
				if (mode == WrapMode.Loop) state.time %= state.clip.length;
				else state.playing = false;
			}
		}
	}

	/// <summary>
	/// The host's player loop: each frame Awake once, Start once, Update, the coroutines whose wait
	/// is over, then OnGUI, for every component made so far.
	/// </summary>
	public static class Engine {
		class Routine {
			public IEnumerator steps;
			public float wake;
		}

		static readonly List<Component> components = new List<Component>();
		static readonly List<Routine> routines = new List<Routine>();

		internal static void Add(Component component) {
			components.Add(component);
		}

		internal static void StartCoroutine(IEnumerator steps) {
			Routine routine = new Routine { steps = steps };
			if (Resume(routine)) routines.Add(routine);
		}

		/// <summary>
		/// Runs the coroutine to its next yield; false once it has ended.
		/// </summary>
		static bool Resume(Routine routine) {
			if (!routine.steps.MoveNext()) return false;
			routine.wake = Time.time + (routine.steps.Current is WaitForSeconds wait ? wait.seconds : 0);
			return true;
		}

		public static void Frame(float deltaTime) {
			Time.deltaTime = deltaTime;
			Time.time += deltaTime;
			for (int i = 0; i < components.Count; i++) {
				if (!components[i].awoken) {
					components[i].awoken = true;
					Call(components[i], "Awake");
				}
			}
			for (int i = 0; i < components.Count; i++) {
				if (components[i].awoken && !components[i].started) {
					components[i].started = true;
					Call(components[i], "Start");
				}
			}
			Call("Update");
			foreach (Routine routine in routines.FindAll(routine => Time.time >= routine.wake)) {
				if (!Resume(routine)) routines.Remove(routine);
			}
			Call("OnGUI");
		}

		static void Call(string method) {
			for (int i = 0; i < components.Count; i++) {
				if (components[i].started) Call(components[i], method);
			}
		}

		static void Call(Component component, string method) {
			BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
			component.GetType().GetMethod(method, flags, null, System.Type.EmptyTypes, null)?.Invoke(component, null);
		}

		public static void Click(string label) {
			GUILayout.clicked = label;
		}

		public static void Clear() {
			components.Clear();
			routines.Clear();
			Time.time = 0;
			GUILayout.clicked = null;
		}
	}
}
