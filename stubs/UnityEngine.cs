// Stand-in for the Unity engine: only what src/ and Program.cs use.
global using Vector2 = System.Numerics.Vector2;
global using Vector3 = System.Numerics.Vector3;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public static class UnityNames
{
	extension (Vector3 v)
	{
		public float x => v.X;
		public float y => v.Y;
		public float z => v.Z;
		public static Vector3 zero => Vector3.Zero;
		public static Vector3 forward => Vector3.UnitZ;
		public static Vector3 down => -Vector3.UnitY;
		// This stub interpolates linearly and clamps t only above 1. Unity's Vector3.Slerp
		// interpolates spherically and clamps t to the range 0 to 1.
		public static Vector3 Slerp (Vector3 a, Vector3 b, float t) => Vector3.Lerp (a, b, Math.Min (t, 1));
	}

	extension (Vector2 v)
	{
		public float x => v.X;
		public float y => v.Y;
	}
}

public record struct Quaternion (Vector3 euler)
{
	public static Quaternion Euler (float x, float y, float z) => new (new (x, y, z));
	public static Quaternion LookRotation (Vector3 v) => Euler (-MathF.Atan2 (v.Y, new Vector2 (v.X, v.Z).Length ()) / Mathf.Deg2Rad, MathF.Atan2 (v.X, v.Z) / Mathf.Deg2Rad, 0);
	public System.Numerics.Quaternion turn => System.Numerics.Quaternion.CreateFromYawPitchRoll (euler.Y * Mathf.Deg2Rad, euler.X * Mathf.Deg2Rad, euler.Z * Mathf.Deg2Rad);
	public static Vector3 operator * (Quaternion q, Vector3 v) => Vector3.Transform (v, q.turn);
}

public static class Mathf
{
	public const float Deg2Rad = MathF.PI / 180;
	public static float Clamp (float v, float min, float max) => Math.Clamp (v, min, max);
	public static float Lerp (float a, float b, float t) => a + (b - a) * Math.Clamp (t, 0, 1);
	public static float Tan (float a) => MathF.Tan (a);
}

public static class Random
{
	public static float Range (float min, float max) => min + System.Random.Shared.NextSingle () * (max - min);
	public static int Range (int min, int max) => System.Random.Shared.Next (min, max);
	public static Vector3 insideUnitSphere => new Vector3 (Range (-1f, 1f), Range (-1f, 1f), Range (-1f, 1f)) is var v && v.Length () <= 1 ? v : insideUnitSphere;
	public static Vector2 insideUnitCircle => new Vector2 (Range (-1f, 1f), Range (-1f, 1f)) is var v && v.Length () <= 1 ? v : insideUnitCircle;
}

public static class Time
{
	public static float time, deltaTime;
}

public static class Debug
{
	public static void Log (object message) => Console.WriteLine (message);
}

public enum KeyCode { R }
public enum ForceMode { Impulse }
public enum SendMessageOptions { DontRequireReceiver }
public record struct Ray (Vector3 origin, Vector3 direction);
public record struct ContactPoint (Vector3 point, Vector3 normal);
public record Collision (Collider collider, ContactPoint[] contacts);
public record WaitForSeconds (float seconds);

public static class Input
{
	public static Dictionary<string, float> axes = new ();
	public static HashSet<string> pressed = new ();
	public static float GetAxis (string name) => axes.GetValueOrDefault (name);
	public static bool GetButtonDown (string name) => pressed.Contains (name);
	public static bool GetKeyDown (KeyCode key) => pressed.Contains (key.ToString ());
}

public class Object
{
	public string name;

	public static GameObject Instantiate (GameObject prefab, Vector3 position, Quaternion rotation)
	{
		var g = prefab.recipe ();
		(g.transform.position, g.transform.rotation) = (position, rotation);
		return g;
	}

	public static void Destroy (GameObject g, float delay = 0) => g.leaveAt = Time.time + delay;
}

public class Component : Object
{
	public GameObject gameObject;
	public bool enabled = true;
	public Transform transform => gameObject.transform;
	public T GetComponent<T> () => gameObject.GetComponent<T> ();
	public void Send (string message, params object[] args) => GetType ().GetMethod (message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke (this, args);
}

public class GameObject : Object
{
	public string tag;
	public Transform transform;
	public Func<GameObject> recipe;
	public float leaveAt = float.MaxValue;
	public List<Component> components = new ();

	public GameObject (string name)
	{
		this.name = name;
		transform = AddComponent<Transform> ();
		Scene.objects.Add (this);
	}

	/// <summary>
	/// A prefab here is only a recipe: it has no transform and is not in the scene. Instantiate
	/// calls the recipe to build a new object instead of cloning one, as Unity does.
	/// </summary>
	public GameObject (Func<GameObject> recipe) => this.recipe = recipe;

	public T AddComponent<T> () where T : Component, new ()
	{
		var c = new T { gameObject = this };
		components.Add (c);
		c.Send ("Awake");
		// Start runs at once, inside AddComponent, unlike Unity, which defers Start until just
		// before the component's first Update.
		c.Send ("Start");
		return c;
	}

	public T GetComponent<T> () => components.OfType<T> ().FirstOrDefault ();
	public void SendMessage (string message, SendMessageOptions options) => components.ForEach (c => c.Send (message));
}

public class Transform : Component
{
	public Transform parent;
	public Vector3 localPosition, localEulerAngles;
	Vector3 ParentAngles => parent?.rotation.euler ?? Vector3.Zero;

	public Vector3 position
	{
		get => parent == null ? localPosition : parent.position + parent.rotation * localPosition;
		set => localPosition = parent == null ? value : Vector3.Transform (value - parent.position, System.Numerics.Quaternion.Inverse (parent.rotation.turn));
	}

	public Quaternion rotation
	{
		get => new (ParentAngles + localEulerAngles);
		set => localEulerAngles = value.euler - ParentAngles;
	}

	public Vector3 forward => rotation * Vector3.forward;

	public void SetParent (Transform p)
	{
		var (a, b) = (position, rotation);
		parent = p;
		(position, rotation) = (a, b);
	}
}

public class MonoBehaviour : Component
{
	IEnumerator routine;
	float wake;

	/// <summary>
	/// This stub keeps one coroutine per behaviour, and starting another replaces it. Unity runs
	/// several coroutines side by side.
	/// </summary>
	public void StartCoroutine (IEnumerator r)
	{
		routine = r;
		Resume ();
	}

	public void Resume ()
	{
		if (Time.time >= wake && routine?.MoveNext () == true)
			wake = Time.time + ((WaitForSeconds) routine.Current).seconds;
	}
}

public class Camera : Component
{
	public float aspect = 16 / 9f, fieldOfView = 60;
}

public class MeshRenderer : Component { }

public class AudioSource : Component
{
	public float pitch;
	public void Play () => Debug.Log ($"{gameObject.name} sounds, pitch {pitch:F2}");
}

public class ParticleSystem : Component
{
	public void Play () => Debug.Log ($"{gameObject.name} particles play");
	public void Stop () => Debug.Log ($"{gameObject.name} particles stop");
}

public class Collider : Component
{
	public Vector3 size;
	public Vector3 Nearest (Vector3 p) => Vector3.Clamp (p, transform.position - size / 2, transform.position + size / 2);
	public bool Holds (Vector3 p) => enabled && Nearest (p) == p;
}

public class BoxCollider : Collider { }

public class Rigidbody : Component
{
	public Vector3 velocity, angularVelocity;
	public bool isKinematic, freezeRotation;
	public void AddRelativeForce (Vector3 force, ForceMode mode) => velocity += transform.rotation * force;

	public void AddExplosionForce (float force, Vector3 point, float radius)
	{
		var d = Vector3.Distance (GetComponent<Collider> ().Nearest (point), point);
		velocity += Vector3.Normalize (transform.position - point) * force * Math.Max (0, 1 - d / radius) * Time.deltaTime;
	}
}

public static class Physics
{
	public static Collider[] OverlapSphere (Vector3 point, float radius) => Scene.All<Collider> ().Where (c => c.enabled && Vector3.Distance (c.Nearest (point), point) <= radius).ToArray ();
	/// <summary>
	/// This stub tests only the single point at the given distance. Unity's Raycast hits any
	/// collider along the whole ray up to that distance.
	/// </summary>
	public static bool Raycast (Ray ray, float distance) => Scene.All<Collider> ().Any (c => c.Holds (ray.origin + Vector3.Normalize (ray.direction) * distance));
}

public static class Application
{
	public static void LoadLevel (int level)
	{
		Scene.objects.Clear ();
		Scene.level ();
	}
}

public static class Scene
{
	public static List<GameObject> objects = new ();
	public static Action level;
	public static T[] All<T> () => objects.SelectMany (o => o.components).OfType<T> ().ToArray ();

	static void Send (string message) => Array.ForEach (All<Component> (), c => c.Send (message));

	public static void Step (float dt)
	{
		Time.deltaTime = dt;
		Time.time += dt;
		Send ("FixedUpdate");
		foreach (var b in All<Rigidbody> ().Where (b => !b.isKinematic)) {
			var was = b.transform.position;
			b.velocity += new Vector3 (0, -9.81f * dt, 0);
			b.transform.position += b.velocity * dt;
			var c = All<Collider> ().FirstOrDefault (c => c.gameObject != b.gameObject && c.Holds (b.transform.position));
			if (c != null) {
				b.velocity *= new Vector3 (0.9f, 0, 0.9f);
				b.transform.position = was + b.velocity * dt;
				var hit = new Collision (c, [new ContactPoint (c.Nearest (was), Vector3.Normalize (was - c.Nearest (was)))]);
				b.gameObject.components.ForEach (x => x.Send ("OnCollisionEnter", hit));
			}
		}
		Send ("Update");
		foreach (var m in All<MonoBehaviour> ())
			m.Resume ();
		Send ("LateUpdate");
		objects.RemoveAll (o => o.leaveAt <= Time.time);
		Input.pressed.Clear ();
	}
}
