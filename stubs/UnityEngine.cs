// Stand-in for the Unity engine.
global using Vector3 = System.Numerics.Vector3;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public static class Engine
{
	public static List<GameObject> Scene = new ();
	internal static List<(MonoBehaviour Owner, IEnumerator Body, float Wake)> Routines = new ();
	internal static void Run (MonoBehaviour Owner, IEnumerator Body)
	{
		if (Body.MoveNext ()) Routines.Add ((Owner, Body, Time.time + ((Body.Current as WaitForSeconds)?.Seconds ?? 0)));
	}
	public static void Step (float deltaTime)
	{
		Time.deltaTime = deltaTime;
		Time.time += deltaTime;
		Scene.RemoveAll (G => G.DestroyAt <= Time.time);
		var Due = Routines.FindAll (R => R.Wake <= Time.time);
		Scene.FindAll (G => G.activeSelf).SelectMany (G => G.Components).ToList ().ForEach (C => C.Tick ());
		Due.ForEach (R => { if (Routines.Remove (R) && Scene.Contains (R.Owner.gameObject)) Run (R.Owner, R.Body); });
	}
}
public static class Time
{
	public static float time, deltaTime;
}
public record WaitForSeconds (float Seconds);
public struct Quaternion
{
	public static Quaternion identity;
}
public class Object
{
	public string name;
	/// <summary>
	/// This stub ignores the rotation argument, unlike Unity, which gives the clone that rotation.
	/// </summary>
	public static GameObject Instantiate (GameObject original, Vector3 position, Quaternion rotation)
	{
		GameObject G = new GameObject (original.name);
		G.transform.position = position;
		foreach (Component C in original.Components)
		{
			Component Copy = (Component) C.MemberwiseClone ();
			Copy.gameObject = G;
			G.Components.Add (Copy);
		}
		return G;
	}
	public static void Destroy (GameObject obj, float t) => obj.DestroyAt = Time.time + t;
}
public class GameObject : Object
{
	internal List<Component> Components = new ();
	internal float DestroyAt = float.MaxValue;
	public Transform transform = new ();
	public bool activeSelf = true;
	public GameObject (string name)
	{
		this.name = name;
		Engine.Scene.Add (this);
	}
	public void SetActive (bool value) => activeSelf = value;
	public T GetComponent<T> () => Components.OfType<T> ().FirstOrDefault ();
	public T AddComponent<T> () where T : Component, new ()
	{
		T C = new T { gameObject = this };
		Components.Add (C);
		return C;
	}
	/// <summary>
	/// This stub also finds inactive objects, unlike Unity, which returns only active ones.
	/// </summary>
	public static GameObject Find (string name) => Engine.Scene.Find (G => G.name == name);
}
public class Component : Object
{
	public GameObject gameObject;
	public Transform transform => gameObject.transform;
	public T GetComponent<T> () => gameObject.GetComponent<T> ();
	internal virtual void Tick () { }
}
public class Transform
{
	public Vector3 position;
}
public class Behaviour : Component
{
	public bool enabled = true;
	public bool isActiveAndEnabled => enabled && gameObject.activeSelf;
}
public class MonoBehaviour : Behaviour
{
	bool Started;
	internal override void Tick ()
	{
		if (!enabled) return;
		if (!Started) Call ("Start");
		Started = true;
		Call ("Update");
	}
	/// <summary>
	/// Only non-public methods are found, so a public Start, Update or invoked method is never
	/// called here, unlike Unity.
	/// </summary>
	object Call (string Name) => GetType ().GetMethod (Name, BindingFlags.Instance | BindingFlags.NonPublic)?.Invoke (this, null);
	public void StartCoroutine (IEnumerator routine) => Engine.Run (this, routine);
	public void StartCoroutine (string methodName) => StartCoroutine ((IEnumerator) Call (methodName));
	public void StopCoroutine (IEnumerator routine) => Engine.Routines.RemoveAll (R => R.Body == routine);
	public void StopAllCoroutines () => Engine.Routines.RemoveAll (R => R.Owner == this);
	public void Invoke (string methodName, float time) => StartCoroutine (Later (methodName, time));
	IEnumerator Later (string Name, float Delay)
	{
		yield return new WaitForSeconds (Delay);
		Call (Name);
	}
}
public class NavMeshAgent : Behaviour
{
	public float speed = 3.5f, stoppingDistance;
	public bool pathPending;
	Vector3? Target;
	public float remainingDistance => Target is Vector3 T ? Vector3.Distance (transform.position, T) : 0;
	public void SetDestination (Vector3 target) => Target = target;
	internal override void Tick ()
	{
		if (!enabled || Target is not Vector3 T) return;
		// This stub moves in a straight line at full speed with no path or acceleration, unlike
		// Unity.
		float Move = Math.Min (speed * Time.deltaTime, remainingDistance - stoppingDistance);
		if (Move > 0) transform.position += Vector3.Normalize (T - transform.position) * Move;
	}
}
public class NavMeshObstacle : Behaviour
{
	public bool carving;
}
public class BoxCollider : Behaviour { }
public class Animator : Behaviour { }
public enum WrapMode { Once }
public class Animation : Behaviour
{
	public WrapMode wrapMode;
	string Clip;
	public void Play (string animation) => Clip = animation;
	/// <summary>
	/// Once played, a clip counts as playing forever here, unlike Unity, where it stops at its end.
	/// </summary>
	public bool IsPlaying (string name) => Clip == name;
}
public class AudioSource : Behaviour
{
	public bool isPlaying;
	/// <summary>
	/// isPlaying stays true forever and needs no clip in this stub, unlike Unity.
	/// </summary>
	public void Play () => isPlaying = true;
}
public class AudioClip : Object { }
public class Sprite : Object { }
