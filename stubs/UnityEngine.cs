// A plain stand-in for the Unity engine: what src/ and example/ call. Colliders are upright boxes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public enum SendMessageOptions { DontRequireReceiver }

public record struct Vector3(float x, float y, float z)
{
	public static readonly Vector3 zero, one = new(1, 1, 1), up = new(0, 1, 0);
	public static Vector3 operator +(Vector3 a, Vector3 b) => new(a.x + b.x, a.y + b.y, a.z + b.z);
	public static Vector3 operator -(Vector3 a, Vector3 b) => a + b * -1;
	public static Vector3 operator *(Vector3 a, float d) => new(a.x * d, a.y * d, a.z * d);
	public static float Distance(Vector3 a, Vector3 b) => new System.Numerics.Vector3(a.x - b.x, a.y - b.y, a.z - b.z).Length();
	public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => a + (b - a) * Math.Clamp(t, 0, 1);
	public override string ToString() => $"({x:F1}, {y:F1}, {z:F1})";
}

public record struct Quaternion(Vector3 eulerAngles)
{
	public static readonly Quaternion identity;
	/// <summary>
	/// Only a yaw about y is kept and upwards is ignored in this stub, unlike Unity, which builds a
	/// full rotation.
	/// </summary>
	public static Quaternion LookRotation(Vector3 forward, Vector3 upwards) => new(new(0, (MathF.Atan2(forward.x, forward.z) * 180 / MathF.PI + 360) % 360, 0));
}

public record struct Ray(Vector3 origin, Vector3 direction);
public record struct RaycastHit(Vector3 point, Collider collider);
/// <summary>
/// This is fixed at 0.1 seconds per frame in this stub, where Unity measures each frame.
/// </summary>
public static class Time { public static float deltaTime = 0.1f; }
public static class Application { internal static bool quitting; public static void Quit() => quitting = true; }

public static class Input
{
	internal static Dictionary<string, float> axes = new();
	public static Vector3 mousePosition;
	/// <summary>
	/// An unknown axis name gives 0 in this stub, where Unity throws an ArgumentException.
	/// </summary>
	public static float GetAxis(string axisName) => axes.GetValueOrDefault(axisName);
}

// Turns about y only; a child's offset turns with its parent. Positions are set on roots.
public class Transform
{
	public Transform parent;
	public Vector3 localPosition, localScale = Vector3.one, eulerAngles;
	internal bool destroyed;
	internal bool gone => destroyed || parent?.gone == true;
	public Vector3 forward => Turn(new(0, 0, 1));

	public Vector3 position
	{
		get => parent == null ? localPosition : parent.position + parent.Turn(localPosition);
		set => localPosition = value;
	}

	public void LookAt(Vector3 worldPosition)
	{
		if (worldPosition.x != position.x || worldPosition.z != position.z)
			eulerAngles = Quaternion.LookRotation(worldPosition - position, Vector3.up).eulerAngles;
	}

	Vector3 Turn(Vector3 v)
	{
		var (sin, cos) = MathF.SinCos(eulerAngles.y * MathF.PI / 180);
		return new(v.x * cos + v.z * sin, v.y, v.z * cos - v.x * sin);
	}
}

public class GameObject
{
	public string name, tag;
	public Transform transform = new();
	public bool activeSelf = true;
	internal List<Component> components = new();

	internal static List<GameObject> objects = new();
	internal static IEnumerable<GameObject> active => objects.Where(o => o.activeSelf);
	internal static IEnumerable<T> All<T>() => active.SelectMany(o => o.components.OfType<T>());

	internal static void RunFrame()
	{
		var live = All<MonoBehaviour>().ToList();
		live.ForEach(b => b.routines?.RemoveAll(routine => !routine.MoveNext()));
		foreach (MonoBehaviour behaviour in live.Where(b => b.routines == null))
		{
			behaviour.routines = new();
			behaviour.Call("Start");
		}
		live.ForEach(b => b.Call("Update"));
		live.ForEach(b => b.Call("LateUpdate"));
		objects.RemoveAll(o => o.transform.gone);
	}

	public GameObject(string name)
	{
		this.name = name;
		objects.Add(this);
	}

	public static GameObject Find(string name) => active.FirstOrDefault(o => o.name == name);
	public void SetActive(bool value) => activeSelf = value;
	public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

	public T AddComponent<T>() where T : Component, new()
	{
		components.Add(new T { gameObject = this });
		return (T)components[^1];
	}

	public void SendMessage(string methodName, object value, SendMessageOptions options)
	{
		foreach (Component component in components)
			component.GetType().GetMethod(methodName)?.Invoke(component, new[] { value });
	}
}

public class Component
{
	public GameObject gameObject;
	public Transform transform => gameObject.transform;
	public string tag => gameObject.tag;
	public T GetComponent<T>() => gameObject.GetComponent<T>();

	public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
	{
		var copy = new GameObject(original.name + "(Clone)") { transform = { localPosition = position, eulerAngles = rotation.eulerAngles } };
		foreach (Component component in original.components)
		{
			var clone = (Component)component.MemberwiseClone();
			clone.gameObject = copy;
			(clone as MonoBehaviour)?.routines = null;
			copy.components.Add(clone);
		}
		return copy;
	}

	public static void Destroy(GameObject obj) => obj.transform.destroyed = true;
}

public class MonoBehaviour : Component
{
	internal List<IEnumerator> routines; // null until Start has run

	public void StartCoroutine(IEnumerator routine)
	{
		if (routine.MoveNext())
			routines.Add(routine);
	}

	/// <summary>
	/// Only non-public methods are found here, so a public Update would run in Unity but not in
	/// this stub.
	/// </summary>
	internal void Call(string method) => GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic)?.Invoke(this, null);
}

public class Collider : Component
{
	public Vector3 size = Vector3.one;
	Vector3 min => transform.position - size * 0.5f;
	Vector3 max => transform.position + size * 0.5f;

	internal Vector3 Closest(Vector3 p) => new(Math.Clamp(p.x, min.x, max.x), Math.Clamp(p.y, min.y, max.y), Math.Clamp(p.z, min.z, max.z));
	internal bool Holds(Vector3 p) => Closest(p) == p;
}

public class CharacterController : Collider
{
	public void SimpleMove(Vector3 speed) => transform.position += speed * Time.deltaTime;
}

public class Rigidbody : Component
{
	public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius)
	{
		Vector3 away = transform.position - explosionPosition with { y = transform.position.y };
		// The body moves at once, by an amount falling to zero at explosionRadius, where Unity
		// adds force to the rigidbody's velocity.
		transform.position += away * (explosionForce * Math.Max(0, 1 / Vector3.Distance(away, Vector3.zero) - 1 / explosionRadius) * Time.deltaTime);
	}
}

public class NavMeshAgent : MonoBehaviour
{
	public float speed = 3.5f, stoppingDistance;
	Vector3? destination;
	public void SetDestination(Vector3 target) => destination = target;

	void Update()
	{
		float distance = Vector3.Distance(destination ?? transform.position, transform.position);
		if (distance > stoppingDistance)
			transform.position = Vector3.Lerp(transform.position, destination.Value, Math.Min(speed * Time.deltaTime, distance - stoppingDistance) / distance);
	}
}

public class Camera : Component
{
	public static Camera main => GameObject.All<Camera>().FirstOrDefault(c => c.tag == "MainCamera");
	/// <summary>
	/// Screen x and y become a straight downward ray offset from the camera, unlike Unity's
	/// perspective projection of pixel coordinates.
	/// </summary>
	public Ray ScreenPointToRay(Vector3 pos) => new(transform.position + new Vector3(pos.x, 0, pos.y), new(0, -100, 0));
}

public static class Physics
{
	// In 200 steps; a collider holding the start is not hit.
	public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hitInfo)
	{
		hitInfo = default;
		for (int step = 1; step <= 200 && hitInfo.collider == null; step++)
		{
			Vector3 point = Vector3.Lerp(start, end, step / 200f);
			hitInfo = new(point, GameObject.All<Collider>().FirstOrDefault(c => c.Holds(point) && !c.Holds(start)));
		}
		return hitInfo.collider != null;
	}

	public static bool Raycast(Ray ray, out RaycastHit hitInfo) => Linecast(ray.origin, ray.origin + ray.direction, out hitInfo);
	public static Collider[] OverlapSphere(Vector3 position, float radius) => GameObject.All<Collider>().Where(c => Vector3.Distance(c.Closest(position), position) <= radius).ToArray();
}
