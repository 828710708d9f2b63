// Stand-in for the Unity engine: what the game's scripts call, and the host's part (Scene).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public class SerializeField : Attribute { }
public class ExecuteInEditMode : Attribute { }
public class ContextMenu (string itemName) : Attribute { }
public class Header (string header) : Attribute { }

public struct Vector3 (float x, float y, float z) {
	public float x = x, y = y, z = z;
	public static Vector3 zero => default;
	public static Vector3 up => new(0, 1, 0);
	public static Vector3 operator + (Vector3 a, Vector3 b) => new(a.x + b.x, a.y + b.y, a.z + b.z);
	public static Vector3 operator - (Vector3 a, Vector3 b) => a + -b;
	public static Vector3 operator - (Vector3 a) => a * -1;
	public static Vector3 operator * (Vector3 a, float d) => new(a.x * d, a.y * d, a.z * d);
	public float magnitude => MathF.Sqrt(Dot(this, this));
	public Vector3 normalized => magnitude > 0 ? this * (1 / magnitude) : zero;
	public float this[int i] => i == 0 ? x : i == 1 ? y : z;
	public static float Dot (Vector3 a, Vector3 b) => a.x * b.x + a.y * b.y + a.z * b.z;
	public static Vector3 Cross (Vector3 a, Vector3 b) => new(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
	public static Vector3 Lerp (Vector3 a, Vector3 b, float t) => a + (b - a) * Math.Clamp(t, 0, 1);
	public override string ToString () => $"({x:F1}, {y:F1}, {z:F1})";
}

public struct Vector2 { public float x, y; }
public struct Quaternion { public static Quaternion identity => default; }
public struct Color { public float r, g, b, a; public static Color white => new() { r = 1, g = 1, b = 1, a = 1 }; }
public struct LayerMask { public int value; }
public class AnimationCurve { }
public enum FogMode { Linear }
public enum ForceMode { Force, VelocityChange }
public enum RigidbodyConstraints { None, FreezeAll }

public static class Random {
	public static float Range (float min, float max) => min + System.Random.Shared.NextSingle() * (max - min);
	public static int Range (int min, int max) => System.Random.Shared.Next(min, max);
}

public static class Time { public static float deltaTime { get; internal set; } }
public static class Application { public static bool isPlaying { get; internal set; } }

public static class Shader {
	static Dictionary<string, float> _globals = new();
	public static void SetGlobalFloat (string name, float value) => _globals[name] = value;
	public static float GetGlobalFloat (string name) => _globals.GetValueOrDefault(name);
}

public static class RenderSettings {
	public static bool fog;
	public static Color fogColor;
	public static FogMode fogMode;
	public static float fogStartDistance, fogEndDistance;
}

public struct RaycastHit { public Vector3 point; }
public struct ContactPoint { public Collider thisCollider, otherCollider; }
public class Collision { public ContactPoint[] contacts; }

public static class Physics {
	public static bool Raycast (Vector3 origin, Vector3 direction, out RaycastHit hitInfo)
	{
		var nearest = float.MaxValue;
		// Only BoxColliders are cast against, as boxes aligned to the world axes, unlike Unity,
		// which tests every collider type with its rotation.
		foreach (var box in Object.FindObjectsOfType<BoxCollider>()) {
			float near = 0, far = nearest;
			for (int i = 0; i < 3; i++) {
				var centre = box.transform.position[i] - origin[i];
				var low = (centre - box.size[i] / 2) / direction[i];
				var high = (centre + box.size[i] / 2) / direction[i];
				near = Math.Max(near, Math.Min(low, high));
				far = Math.Min(far, Math.Max(low, high));
			}
			if (near <= far)
				nearest = near;
		}
		hitInfo = new() { point = origin + direction * nearest };
		return nearest < float.MaxValue;
	}
}

public class Object {
	public string name;

	public static Object Instantiate (Object original, Vector3 position, Quaternion rotation)
	{
		var source = (GameObject)original;
		var copy = (GameObject)source.MemberwiseClone();
		// Components are copied field by field, so array and list fields stay shared with the
		// original, whereas Unity gives the copy its own.
		copy.components = source.components.Select(c => (Component)c.MemberwiseClone()).ToList();
		copy.components.ForEach(c => c.gameObject = copy);
		Scene.objects.Add(copy);
		copy.transform.parent = null;
		copy.transform.position = position;
		foreach (var child in source.transform.children.ToList())
			((GameObject)Instantiate(child.gameObject, position + child.position - source.transform.position, rotation)).transform.parent = copy.transform;
		return copy;
	}

	public static void DestroyImmediate (Object obj)
	{
		foreach (var part in ((GameObject)obj).transform.GetComponentsInChildren<Transform>())
			Scene.objects.Remove(part.gameObject);
	}

	public static T FindObjectOfType<T> () where T : Object => FindObjectsOfType<T>().FirstOrDefault();

	public static T[] FindObjectsOfType<T> () where T : Object =>
		Scene.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<T>()).ToArray();
}

public class ScriptableObject : Object { }

public class Material : Object {
	Dictionary<string, object> _values = new();
	public void SetColor (string name, Color value) => _values[name] = value;
	public void SetFloat (string name, float value) => _values[name] = value;
	public Color GetColor (string name) => (Color)_values[name];
	public float GetFloat (string name) => (float)_values[name];
}

public class GameObject : Object {
	internal List<Component> components = new();
	public int layer;
	public string tag = "Untagged";
	public bool activeSelf = true;

	public GameObject ()
	{
		AddComponent<Transform>();
		Scene.objects.Add(this);
	}

	public Transform transform => (Transform)components[0];
	public bool activeInHierarchy => activeSelf && (transform.parent?.gameObject.activeInHierarchy ?? true);
	public void SetActive (bool value) => activeSelf = value;
	public T GetComponent<T> () => components.OfType<T>().FirstOrDefault();

	public T AddComponent<T> () where T : Component, new()
	{
		var component = new T { gameObject = this };
		components.Add(component);
		return component;
	}

	public void SendMessage (string methodName, object value = null)
	{
		// A method no component defines is skipped silently, while Unity's SendMessage by default
		// logs an error when nothing receives it.
		foreach (var behaviour in components.OfType<MonoBehaviour>().ToList())
			behaviour.Call(methodName, value);
	}
}

public class Component : Object {
	public GameObject gameObject { get; internal set; }
	public Transform transform => gameObject.transform;
	public Rigidbody rigidbody => gameObject.GetComponent<Rigidbody>();
	public Renderer renderer => gameObject.GetComponent<Renderer>();

	public T GetComponentInParent<T> () => gameObject.GetComponent<T>() ?? (transform.parent is { } parent ? parent.GetComponentInParent<T>() : default);

	public T[] GetComponentsInChildren<T> () =>
		gameObject.components.OfType<T>().Concat(transform.children.SelectMany(c => c.GetComponentsInChildren<T>())).ToArray();
}

public class Transform : Component {
	public Transform parent;
	Vector3 _position, _forward = new(0, 0, 1);

	internal IEnumerable<Transform> children => Scene.objects.Select(o => o.transform).Where(t => t.parent == this);

	public Vector3 position {
		get => _position;
		set {
			foreach (var child in children) child.position += value - _position;
			_position = value;
		}
	}

	public Vector3 forward { get => _forward; set => _forward = value.normalized; }
	public Vector3 right => Vector3.Cross(Vector3.up, _forward).normalized;
	public Vector3 up => Vector3.Cross(_forward, right);
	public void LookAt (Vector3 worldPosition) => forward = worldPosition - position;

	/// <summary>
	/// zAngle is ignored and only forward turns, unlike Unity, which also rolls by zAngle.
	/// </summary>
	public void Rotate (float xAngle, float yAngle, float zAngle)
	{
		foreach (var (axis, angle) in new[] { (up, yAngle), (right, xAngle) }) {
			var (sin, cos) = MathF.SinCos(angle * MathF.PI / 180);
			_forward = _forward * cos + Vector3.Cross(axis, _forward) * sin;
		}
	}
}

public class Behaviour : Component { public bool enabled = true; }

public class MonoBehaviour : Behaviour {
	internal bool started;

	public void Invoke (string methodName, float time) => Scene.invokes.Add((this, methodName, Scene.time + time));

	internal void Call (string methodName, object value = null)
	{
		var method = GetType().GetMethod(methodName, Scene.members);
		method?.Invoke(this, method.GetParameters().Length == 0 ? null : [value]);
	}
}

public class Renderer : Component { public Material material; }
public class ParticleSystem : Component { }
public class Collider : Component { public bool isTrigger; }
public class BoxCollider : Collider { public Vector3 size = new(1, 1, 1); }

public class Rigidbody : Component {
	public Vector3 velocity, centerOfMass;
	public RigidbodyConstraints constraints;

	/// <summary>
	/// Mass is ignored: ForceMode.Force adds force times deltaTime to velocity, where Unity also
	/// divides by the body's mass.
	/// </summary>
	public void AddForce (Vector3 force, ForceMode mode) => velocity += mode == ForceMode.VelocityChange ? force : force * Time.deltaTime;

	public void AddExplosionForce (float explosionForce, Vector3 explosionPosition, float explosionRadius)
	{
		var away = transform.position + centerOfMass - explosionPosition;
		if (away.magnitude < explosionRadius)
			AddForce(away.normalized * (explosionForce * (1 - away.magnitude / explosionRadius)), ForceMode.Force);
	}
}

public static class Scene {
	internal static List<GameObject> objects = new();
	internal static List<(MonoBehaviour behaviour, string method, float due)> invokes = new();
	internal static float time;
	internal const BindingFlags members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
	static HashSet<(BoxCollider, BoxCollider)> _touching = new();

	public static void Clear ()
	{
		objects.Clear();
		invokes.Clear();
		time = 0;
		Application.isPlaying = false;
	}

	public static T Set<T> (this T target, string field, object value)
	{
		target.GetType().GetField(field, members).SetValue(target, value);
		return target;
	}

	public static void Step (float deltaTime)
	{
		Application.isPlaying = true;
		Time.deltaTime = deltaTime;
		time += deltaTime;
		// Awake is deferred to here, just before Start, whereas Unity runs it inside AddComponent
		// on an active object; so one behaviour's Start can precede another's Awake.
		foreach (var b in Live()) if (!b.started) { b.started = true; b.Call("Awake"); b.Call("Start"); }
		foreach (var b in Live()) b.Call("FixedUpdate");
		Simulate(deltaTime);
		foreach (var b in Live()) b.Call("Update");
		foreach (var invoke in invokes.Where(i => i.due <= time).ToList()) {
			invokes.Remove(invoke);
			invoke.behaviour.Call(invoke.method);
		}
	}

	static IEnumerable<MonoBehaviour> Live () =>
		Object.FindObjectsOfType<MonoBehaviour>().Where(b => b.enabled && b.gameObject.activeInHierarchy);

	static void Simulate (float deltaTime)
	{
		// Bodies get no gravity and any constraint zeroes all velocity, unlike Unity, where a
		// Rigidbody falls by default.
		foreach (var body in Object.FindObjectsOfType<Rigidbody>()) {
			if (body.constraints != RigidbodyConstraints.None) body.velocity = Vector3.zero;
			body.transform.position += body.velocity * deltaTime;
		}
		var boxes = Object.FindObjectsOfType<BoxCollider>();
		// Any two overlapping boxes raise enter messages even with no Rigidbody on either, which
		// Unity requires for collision and trigger events.
		var touching = boxes.SelectMany(a => boxes.SkipWhile(b => b != a).Skip(1).Where(b => Enumerable.Range(0, 3)
			.All(i => Math.Abs(a.transform.position[i] - b.transform.position[i]) * 2 <= a.size[i] + b.size[i])).Select(b => (a, b))).ToHashSet();
		foreach (var (a, b) in touching.Except(_touching)) {
			Enter(a, b);
			Enter(b, a);
		}
		_touching = touching;
	}

	static void Enter (Collider self, Collider other)
	{
		if (self.isTrigger || other.isTrigger)
			self.gameObject.SendMessage("OnTriggerEnter", other);
		else
			self.gameObject.SendMessage("OnCollisionEnter", new Collision { contacts = [new() { thisCollider = self, otherCollider = other }] });
	}
}
