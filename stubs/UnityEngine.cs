// Stands in for the Unity engine: the members that src/ calls, working in plain C#, and the frame
// that the host runs (Engine.Frame). Nothing is drawn and no sound is heard.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine {

	public class Object {
		public string name;
		internal bool destroyed;

		/// <summary>
		/// Only this conversion treats a destroyed object as gone; == is not overloaded, so unlike
		/// Unity a destroyed object is still unequal to null.
		/// </summary>
		public static implicit operator bool(Object o){
			return o != null && !o.destroyed;
		}

		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Component {
			GameObject copy = Copy(original.gameObject, null);
			// The copy is always activated, unlike Unity, whose clone keeps the original's active
			// state.
			copy.SetActive(true);
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return (T)copy.components[original.gameObject.components.IndexOf(original)];
		}

		static GameObject Copy(GameObject original, Transform parent){
			GameObject copy = new GameObject(parent == null ? original.name + "(Clone)" : original.name);
			copy.layer = original.layer;
			copy.SetActive(original.activeSelf);
			// Shallow copies: references to objects inside the original still point there, whereas
			// Unity points them at the clone's own objects.
			copy.components = original.components.Select(c => (Component)c.MemberwiseClone()).ToList();
			foreach(Component c in copy.components){
				c.gameObject = copy;
				if(c is MonoBehaviour b){
					b.started = false;
					b.invokes = new List<MonoBehaviour.Invoke>();
				}
			}
			copy.transform = copy.GetComponent<Transform>();
			copy.transform.parent = parent;
			foreach(GameObject child in Engine.objects.Where(o => o.transform.parent == original.transform).ToList()){
				Copy(child, copy.transform);
			}
			return copy;
		}

		public static void Destroy(GameObject obj){
			if(obj != null){
				Engine.doomed.Add(obj);
			}
		}

		public static T FindObjectOfType<T>(){
			return Engine.Active<T>().FirstOrDefault();
		}
	}

	public class GameObject : Object {
		internal List<Component> components = new List<Component>();
		public Transform transform;
		public int layer;
		public bool activeSelf { get; private set; } = true;

		public bool activeInHierarchy {
			get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public GameObject(string name){
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public void SetActive(bool value){
			// No OnEnable or OnDisable is sent, unlike Unity.
			activeSelf = value;
		}

		/// <summary>
		/// No Awake runs here, unlike Unity, which calls it at once; Start waits for the next
		/// Engine.Frame.
		/// </summary>
		public T AddComponent<T>() where T : Component, new() {
			T component = new T();
			component.gameObject = this;
			components.Add(component);
			return component;
		}

		public T GetComponent<T>(){
			return components.OfType<T>().FirstOrDefault();
		}

		public static GameObject Find(string name){
			return Engine.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }

		public Transform transform {
			get { return gameObject.transform; }
		}

		public T GetComponent<T>(){
			return gameObject.GetComponent<T>();
		}

		public T GetComponentInParent<T>(){
			for(Transform t = transform; t != null; t = t.parent){
				T component = t.gameObject.GetComponent<T>();
				if(component != null){
					return component;
				}
			}
			return default(T);
		}
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal class Invoke {
			public string method;
			public float due;
			public float rate;
		}

		internal bool started;
		internal List<Invoke> invokes = new List<Invoke>();

		public void InvokeRepeating(string methodName, float time, float repeatRate){
			invokes.Add(new Invoke { method = methodName, due = Time.time + time, rate = repeatRate });
		}

		public void CancelInvoke(string methodName){
			invokes.RemoveAll(i => i.method == methodName);
		}
	}

	public class Transform : Component {
		/// <summary>
		/// A plain field: assigning it keeps localPosition, while Unity's parent setter keeps the
		/// world position.
		/// </summary>
		public Transform parent;
		public Vector3 localPosition;
		public Vector3 localScale = new Vector3(1, 1, 1);
		public Quaternion rotation = Quaternion.identity;

		public Vector3 position {
			// Ignores the parent's rotation and scale, which Unity applies.
			get { return parent == null ? localPosition : parent.position + localPosition; }
			set { localPosition = parent == null ? value : value - parent.position; }
		}
	}

	public struct Vector2 {
		public float x;
		public float y;

		public Vector2(float x, float y){
			this.x = x;
			this.y = y;
		}

		public static Vector2 zero { get { return new Vector2(0, 0); } }

		public static Vector2 operator -(Vector2 a, Vector2 b){ return new Vector2(a.x - b.x, a.y - b.y); }
		public static Vector2 operator *(Vector2 a, float d){ return new Vector2(a.x * d, a.y * d); }
		public static bool operator ==(Vector2 a, Vector2 b){ return a.x == b.x && a.y == b.y; }
		public static bool operator !=(Vector2 a, Vector2 b){ return !(a == b); }
		public static implicit operator Vector2(Vector3 v){ return new Vector2(v.x, v.y); }
		public static implicit operator Vector3(Vector2 v){ return new Vector3(v.x, v.y, 0); }
		public override bool Equals(object o){ return o is Vector2 v && this == v; }
		public override int GetHashCode(){ return x.GetHashCode() ^ y.GetHashCode(); }
	}

	public struct Vector3 {
		public float x;
		public float y;
		public float z;

		public Vector3(float x, float y, float z){
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public static Vector3 forward { get { return new Vector3(0, 0, 1); } }

		public static Vector3 operator +(Vector3 a, Vector3 b){ return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b){ return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float d){ return new Vector3(a.x * d, a.y * d, a.z * d); }
		public static bool operator ==(Vector3 a, Vector3 b){ return a.x == b.x && a.y == b.y && a.z == b.z; }
		public static bool operator !=(Vector3 a, Vector3 b){ return !(a == b); }
		public override bool Equals(object o){ return o is Vector3 v && this == v; }
		public override int GetHashCode(){ return x.GetHashCode() ^ y.GetHashCode() ^ z.GetHashCode(); }

		// A critically damped spring, solved exactly over one Time.deltaTime.
		public static Vector3 SmoothDamp(Vector3 current, Vector3 target, ref Vector3 currentVelocity, float smoothTime){
			float omega = 2f / smoothTime;
			float t = Time.deltaTime;
			float decay = (float)Math.Exp(-omega * t);
			Vector3 offset = current - target;
			Vector3 drive = currentVelocity + offset * omega;
			currentVelocity = (currentVelocity - drive * (omega * t)) * decay;
			return target + (offset + drive * t) * decay;
		}
	}

	public struct Quaternion {
		public float x;
		public float y;
		public float z;
		public float w;

		Quaternion(System.Numerics.Quaternion q){
			x = q.X;
			y = q.Y;
			z = q.Z;
			w = q.W;
		}

		System.Numerics.Quaternion numeric { get { return new System.Numerics.Quaternion(x, y, z, w); } }

		public static Quaternion identity { get { return new Quaternion(System.Numerics.Quaternion.Identity); } }

		public static Quaternion AngleAxis(float angle, Vector3 axis){
			return new Quaternion(System.Numerics.Quaternion.CreateFromAxisAngle(new System.Numerics.Vector3(axis.x, axis.y, axis.z), angle / Mathf.Rad2Deg));
		}

		public static Quaternion Slerp(Quaternion a, Quaternion b, float t){
			return new Quaternion(System.Numerics.Quaternion.Slerp(a.numeric, b.numeric, Mathf.Clamp(t, 0, 1)));
		}
	}

	public static class Mathf {
		public const float Rad2Deg = (float)(180 / Math.PI);

		public static float Clamp(float value, float min, float max){
			return value < min ? min : value > max ? max : value;
		}

		public static float Atan2(float y, float x){
			return (float)Math.Atan2(y, x);
		}
	}

	public static class Time {
		public static float timeScale = 1;
		public static float time { get; internal set; }
		/// <summary>
		/// A fixed 0.02 s per frame, not measured time as in Unity.
		/// </summary>
		public static float deltaTime { get { return 0.02f * timeScale; } }
	}

	public struct LayerMask {
		public int value;

		public static implicit operator int(LayerMask mask){
			return mask.value;
		}
	}

	public class HideInInspector : Attribute {
	}

	public class SerializeField : Attribute {
	}

	public class Rigidbody2D : Component {
		public Vector2 velocity;
		public float gravityScale = 1;
	}

	public abstract class Collider2D : Behaviour {
		public bool isTrigger;

		internal abstract Vector2 half { get; }

		internal Rigidbody2D body {
			get { return GetComponentInParent<Rigidbody2D>(); }
		}
	}

	public class BoxCollider2D : Collider2D {
		public Vector2 size = new Vector2(1, 1);

		internal override Vector2 half { get { return size * 0.5f; } }
	}

	public class CircleCollider2D : Collider2D {
		public float radius = 0.5f;

		internal override Vector2 half { get { return new Vector2(radius, radius); } }
	}

	public class Collision2D {
		public GameObject gameObject;
	}

	// Colliders are axis-aligned boxes, a circle as its square; solid ones with no body stop bodies.
	public static class Physics2D {
		const float Gravity = 9.81f;
		const float Friction = 0.9f;
		const float Touching = 0.01f;

		static HashSet<(Collider2D, Collider2D)> contacts = new HashSet<(Collider2D, Collider2D)>();

		static List<Collider2D> Live(){
			return Engine.Active<Collider2D>().Where(c => c.enabled).ToList();
		}

		// How far the two overlap along each axis; negative where they are apart.
		static Vector2 Overlap(Collider2D a, Collider2D b, out Vector2 apart){
			apart = (Vector2)a.transform.position - (Vector2)b.transform.position;
			return new Vector2(a.half.x + b.half.x - Math.Abs(apart.x), a.half.y + b.half.y - Math.Abs(apart.y));
		}

		/// <summary>
		/// The circle is tested as a square, so corners count that Unity's round test would miss.
		/// </summary>
		public static Collider2D[] OverlapCircleAll(Vector2 point, float radius, int layerMask){
			return Live().Where(c => (layerMask & 1 << c.gameObject.layer) != 0 &&
				Math.Abs(point.x - c.transform.position.x) <= radius + c.half.x &&
				Math.Abs(point.y - c.transform.position.y) <= radius + c.half.y).ToArray();
		}

		internal static void Step(){
			float dt = Time.deltaTime;
			List<Collider2D> colliders = Live();
			List<Collider2D> walls = colliders.Where(c => !c.isTrigger && c.body == null).ToList();
			foreach(Rigidbody2D body in Engine.Active<Rigidbody2D>().ToList()){
				body.velocity.y -= Gravity * body.gravityScale * dt;
				body.transform.position += (Vector3)(body.velocity * dt);
				foreach(Collider2D mine in colliders.Where(c => !c.isTrigger && c.body == body)){
					foreach(Collider2D wall in walls){
						Vector2 overlap = Overlap(mine, wall, out Vector2 apart);
						if(overlap.x <= 0 || overlap.y <= 0){
							continue;
						}
						if(overlap.x < overlap.y){
							body.transform.position += new Vector3(Math.Sign(apart.x) * overlap.x, 0, 0);
							if(body.velocity.x * apart.x < 0){
								body.velocity.x = 0;
							}
						}else{
							body.transform.position += new Vector3(0, Math.Sign(apart.y) * overlap.y, 0);
							if(body.velocity.y * apart.y < 0){
								body.velocity.y = 0;
							}
							if(apart.y > 0){
								body.velocity.x *= Friction;
							}
						}
					}
				}
			}

			// A pair counts once at least one side has a body; touching counts as contact.
			HashSet<(Collider2D, Collider2D)> now = new HashSet<(Collider2D, Collider2D)>();
			for(int i = 0; i < colliders.Count; i++){
				for(int j = i + 1; j < colliders.Count; j++){
					Vector2 overlap = Overlap(colliders[i], colliders[j], out _);
					if(colliders[i].body != colliders[j].body && overlap.x > -Touching && overlap.y > -Touching){
						now.Add((colliders[i], colliders[j]));
					}
				}
			}
			foreach((Collider2D a, Collider2D b) in now.Where(p => !contacts.Contains(p))){
				if(a.isTrigger || b.isTrigger){
					Engine.Send(a.gameObject, "OnTriggerEnter2D", b);
					Engine.Send(b.gameObject, "OnTriggerEnter2D", a);
				}else{
					Engine.Send(a.gameObject, "OnCollisionEnter2D", new Collision2D { gameObject = (b.body ? b.body.gameObject : b.gameObject) });
					Engine.Send(b.gameObject, "OnCollisionEnter2D", new Collision2D { gameObject = (a.body ? a.body.gameObject : a.gameObject) });
				}
			}
			foreach((Collider2D a, Collider2D b) in contacts.Where(p => !now.Contains(p) && (p.Item1.isTrigger || p.Item2.isTrigger))){
				Engine.Send(a.gameObject, "OnTriggerExit2D", b);
				Engine.Send(b.gameObject, "OnTriggerExit2D", a);
			}
			contacts = now;
		}
	}

	public class Animator : Behaviour {
		public float speed = 1;
		Dictionary<string, bool> parameters = new Dictionary<string, bool>();

		public void SetBool(string name, bool value){
			parameters[name] = value;
		}

		public bool GetBool(string name){
			return parameters.TryGetValue(name, out bool value) && value;
		}

		// With no state machine to consume it, a trigger stays set; it prints in place of the screen.
		public void SetTrigger(string name){
			parameters[name] = true;
			Console.WriteLine("animation: " + name);
		}
	}

	public class AudioClip : Object {
		public AudioClip(string name){
			this.name = name;
		}
	}

	public class AudioSource : Behaviour {
		public bool isPlaying { get; private set; }

		public void Play(){
			isPlaying = true;
		}

		public void Pause(){
			isPlaying = false;
		}

		public void Stop(){
			isPlaying = false;
		}

		public void PlayOneShot(AudioClip clip){
			Console.WriteLine("sound: " + clip.name);
		}
	}

	// Kept in playerprefs.txt in the working folder, a key=value line each.
	public static class PlayerPrefs {
		const string FileName = "playerprefs.txt";
		static Dictionary<string, int> prefs;

		static Dictionary<string, int> Prefs {
			get {
				if(prefs == null){
					prefs = System.IO.File.Exists(FileName) ? System.IO.File.ReadAllLines(FileName).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1])) : new Dictionary<string, int>();
				}
				return prefs;
			}
		}

		public static int GetInt(string key, int defaultValue){
			return Prefs.TryGetValue(key, out int value) ? value : defaultValue;
		}

		public static void SetInt(string key, int value){
			Prefs[key] = value;
			// Writes the file on every SetInt, while Unity keeps changes in memory until Save or
			// quit.
			Save();
		}

		public static void DeleteAll(){
			Prefs.Clear();
			Save();
		}

		static void Save(){
			System.IO.File.WriteAllLines(FileName, Prefs.Select(p => p.Key + "=" + p.Value));
		}
	}

	// The host's side: the loaded scene's objects and the frame that runs them.
	public static class Engine {
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<GameObject> doomed = new List<GameObject>();

		internal static IEnumerable<T> Active<T>(){
			return objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<T>());
		}

		static bool Live(MonoBehaviour b){
			return b.enabled && b.gameObject.activeInHierarchy && !b.gameObject.destroyed;
		}

		static List<MonoBehaviour> Behaviours(){
			return objects.SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
		}

		static void Call(MonoBehaviour b, string method, params object[] args){
			if(b.started && Live(b)){
				b.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(b, args);
			}
		}

		internal static void Send(GameObject target, string method, object arg){
			foreach(MonoBehaviour b in target.components.OfType<MonoBehaviour>().ToList()){
				Call(b, method, arg);
			}
		}

		// The host's input comes in the Update phase, where Unity's event system hands it on.
		public static void Frame(Action input = null){
			foreach(MonoBehaviour b in Behaviours().Where(b => !b.started && Live(b))){
				b.started = true;
				Call(b, "Start");
			}
			// What a phase creates starts next frame, so one list serves the rest of this one.
			List<MonoBehaviour> running = Behaviours();
			Time.time += Time.deltaTime;
			if(Time.timeScale != 0){
				foreach(MonoBehaviour b in running){
					Call(b, "FixedUpdate");
				}
				Physics2D.Step();
			}
			foreach(MonoBehaviour b in running){
				foreach(MonoBehaviour.Invoke due in b.invokes.Where(i => i.due <= Time.time).ToList()){
					due.due += due.rate;
					Call(b, due.method);
				}
			}
			input?.Invoke();
			foreach(MonoBehaviour b in running){
				Call(b, "Update");
			}

			foreach(GameObject o in doomed){
				o.destroyed = true;
			}
			doomed.Clear();
			// A child comes after its parent in the list, so one pass reaches every descendant.
			foreach(GameObject o in objects.Where(o => o.transform.parent != null && o.transform.parent.gameObject.destroyed)){
				o.destroyed = true;
			}
			objects.RemoveAll(o => o.destroyed);
			SceneManager.LoadPending();
		}
	}
}

namespace UnityEngine.UI {

	public class Text : Behaviour {
		public string text;
	}
}

namespace UnityEngine.EventSystems {

	public interface IPointerClickHandler {
		void OnPointerClick(PointerEventData eventData);
	}

	public class PointerEventData {
		public GameObject selectedObject;
	}
}

namespace UnityEngine.SceneManagement {

	public struct Scene {
		public string name;
		public int buildIndex;
	}

	public static class SceneManager {
		// Each scene's name and the host's builder that creates its objects.
		public static (string name, Action build)[] buildList;

		static int active;
		static int pending = -1;

		public static int sceneCountInBuildSettings { get { return buildList.Length; } }

		public static Scene GetActiveScene(){
			return new Scene { name = buildList[active].name, buildIndex = active };
		}

		public static void LoadScene(string name){
			LoadScene(Array.FindIndex(buildList, s => s.name == name));
		}

		// Like Unity, a scene that is not in the build list is reported and not loaded.
		public static void LoadScene(int buildIndex){
			if(buildIndex < 0 || buildIndex >= buildList.Length){
				Console.WriteLine("error: no scene " + buildIndex + " in the build list");
			}else{
				pending = buildIndex;
			}
		}

		internal static void LoadPending(){
			if(pending >= 0){
				foreach(GameObject o in Engine.objects){
					o.destroyed = true;
				}
				Engine.objects.Clear();
				active = pending;
				pending = -1;
				buildList[active].build();
			}
		}
	}
}
