// Stand-in for the Unity engine: objects, components and the assets they hold. Physics is not simulated:
// the host reports contacts, and a body that isn't kinematic only moves by its velocity.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public class Object {
		public string name;
		internal bool destroyed;

		/// <summary>
		/// Only a GameObject can be cloned here, and only its own components, copied field by
		/// field. Unity's Instantiate also accepts a component and clones the object's children.
		/// </summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			var source = (GameObject)original;
			var clone = new GameObject(source.name + "(Clone)") { tag = source.tag, layer = source.layer };
			foreach (var c in source.components.Skip(1)) clone.Attach(c.Clone());
			clone.transform.position = position;
			clone.transform.rotation = rotation;
			foreach (var c in clone.components) Engine.Awake(c);
			return clone;
		}
		public static void Destroy(Object obj) => Engine.destroying.Add(obj);
		public override string ToString() => name;
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		public int layer;
		public Transform transform;
		internal List<Component> components = new List<Component>();

		// Like Unity's, a new object is part of the loaded scene.
		public GameObject(string name) {
			this.name = name;
			transform = Attach(new Transform());
			Engine.objects.Add(this);
		}
		public T AddComponent<T>() where T : Component, new() {
			var c = Attach(new T());
			if (!Engine.building) Engine.Awake(c);
			return c;
		}
		internal T Attach<T>(T c) where T : Component {
			c.gameObject = this;
			components.Add(c);
			return c;
		}
		public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();
		public T[] GetComponents<T>() where T : Component => components.OfType<T>().ToArray();
		public Rigidbody rigidbody => GetComponent<Rigidbody>();
		public Collider collider => GetComponent<Collider>();
		public Renderer renderer => GetComponent<Renderer>();
		public Camera camera => GetComponent<Camera>();
		public ParticleEmitter particleEmitter => GetComponent<ParticleEmitter>();
		public bool CompareTag(string tag) => this.tag == tag;
		/// <summary>
		/// A message that no script takes is dropped silently here. Unity's default logs an error
		/// that it has no receiver.
		/// </summary>
		public void SendMessage(string methodName, object value = null) {
			foreach (var b in components.OfType<MonoBehaviour>().ToList()) Engine.Call(b, methodName, value);
		}
		public static GameObject Find(string name) => Engine.objects.FirstOrDefault(o => o.name == name);
		public static GameObject FindWithTag(string tag) => Engine.objects.FirstOrDefault(o => o.tag == tag);
		public static GameObject FindGameObjectWithTag(string tag) => FindWithTag(tag);
	}

	public class Component : Object {
		public GameObject gameObject;
		public Transform transform => gameObject.transform;
		public string tag => gameObject.tag;
		public Rigidbody rigidbody => gameObject.rigidbody;
		public Collider collider => gameObject.collider;
		public AudioSource audio => gameObject.GetComponent<AudioSource>();
		public bool CompareTag(string tag) => gameObject.CompareTag(tag);
		public void SendMessage(string methodName, object value = null) => gameObject.SendMessage(methodName, value);
		internal virtual Component Clone() => (Component)MemberwiseClone();
		public override string ToString() => gameObject.name;
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool started;
		internal List<Routine> routines = new List<Routine>();

		internal override Component Clone() {
			var b = (MonoBehaviour)base.Clone();
			b.started = false;
			b.routines = new List<Routine>();
			return b;
		}
		// Runs the routine to its first yield, as Unity does; the engine resumes it from then on.
		public void StartCoroutine(IEnumerator routine) {
			var r = new Routine { steps = routine };
			routines.Add(r);
			Resume(r);
		}
		internal void Resume(Routine r) {
			bool more;
			try { more = r.steps.MoveNext(); }
			catch (Exception e) { Debug.Log(e); more = false; }
			if (!more) { routines.Remove(r); return; }
			r.frame = Engine.frame;
			r.at = r.steps.Current is WaitForSeconds wait ? Time.time + wait.seconds : 0;
		}
	}

	internal class Routine {
		public IEnumerator steps;
		public float at;
		public int frame;
	}

	public class Transform : Component {
		public Transform parent;
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 position {
			get => parent == null ? localPosition : parent.TransformPoint(localPosition);
			set => localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position);
		}
		public Quaternion rotation {
			get => parent == null ? localRotation : parent.rotation * localRotation;
			set => localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value;
		}
		public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
		public Vector3 up => rotation * Vector3.up;
		public Vector3 forward => rotation * Vector3.forward;
		public Vector3 TransformPoint(Vector3 point) => position + rotation * point;
		public Vector3 TransformPoint(float x, float y, float z) => TransformPoint(new Vector3(x, y, z));
		public void LookAt(Transform target, Vector3 worldUp) => rotation = Quaternion.LookRotation(target.position - position, worldUp);
	}

	public enum ForceMode { Impulse }

	public class Rigidbody : Component {
		public Vector3 velocity, angularVelocity;
		public float mass = 1;
		public bool isKinematic;
		public void AddForce(Vector3 force, ForceMode mode) {
			if (!isKinematic) velocity += force / mass;
		}
		public void AddRelativeTorque(Vector3 torque) {
			if (!isKinematic) angularVelocity += transform.rotation * torque * Time.deltaTime / mass;
		}
	}

	public class Collider : Component { }

	public struct WheelHit { }

	public class WheelCollider : Collider {
		public float motorTorque, brakeTorque, steerAngle;
		public bool isGrounded = true;
		/// <summary>
		/// Reports the isGrounded value set by the host, with an empty hit. Unity fills in the
		/// contact point, normal and other data.
		/// </summary>
		public bool GetGroundHit(out WheelHit hit) {
			hit = new WheelHit();
			return isGrounded;
		}
	}

	public class Collision {
		public Vector3 relativeVelocity;
		public GameObject gameObject;
	}

	public class Camera : Behaviour {
		public float fieldOfView = 60;
		// A perspective camera: z is the distance in front of it, x and y are screen pixels from the bottom left.
		public Vector3 ScreenToWorldPoint(Vector3 p) {
			float h = (float)Math.Tan(fieldOfView * Math.PI / 360) * p.z, w = h * Screen.width / Screen.height;
			return transform.TransformPoint((p.x / Screen.width * 2 - 1) * w, (p.y / Screen.height * 2 - 1) * h, p.z);
		}
	}

	public class Animation : Behaviour {
		public string crossFaded;
		/// <summary>
		/// Only records the name, whereas Unity blends the animation in over fadeLength seconds.
		/// </summary>
		public void CrossFade(string animation, float fadeLength) => crossFaded = animation;
	}

	public class AudioClip : Object { }

	public class AudioSource : Behaviour {
		public bool mute, isPlaying;
		public float volume = 1;
		public void Play() => isPlaying = true;
		public void Pause() => isPlaying = false;
		/// <summary>
		/// Plays nothing, whereas Unity plays the clip at that position.
		/// </summary>
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position) { }
	}

	public class ParticleEmitter : Component {
		public bool emit = true;
		public float minEmission, maxEmission;
	}

	public class Texture : Object { }
	public class Texture2D : Texture { }
	public class Mesh : Object { }
	public class Material : Object { public Color color; }
	public class GUIStyle { }
	public class GUISkin : Object { }

	public class GUITexture : Behaviour {
		public Texture texture;
		public Rect pixelInset;
	}

	public class Renderer : Component {
		public bool enabled = true;
		public Material material = new Material();
	}

	public class MeshFilter : Component {
		public Mesh mesh;
	}
}
