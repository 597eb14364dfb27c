// A stand-in for the Unity engine (headless): objects, components and behaviours.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public class Object
{
	public virtual string name { get; set; }

	public static T Instantiate<T>(T original) where T : Object
	{
		// Only a GameObject can be cloned here, and the clone gets no Awake or OnEnable when it is
		// made. Unity copies any Object and wakes an active clone at once.
		return (T)(Object)((GameObject)(Object)original).Clone(null, original.name + "(Clone)");
	}
}

public class GameObject : Object
{
	internal List<Component> components = new List<Component>();
	public string tag = "Untagged";
	public Transform transform { get; private set; }
	public bool activeSelf { get; private set; } = true;
	public bool activeInHierarchy { get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

	public GameObject(string name)
	{
		this.name = name;
		transform = AddComponent<Transform>();
		Engine.objects.Add(this);
	}

	public static GameObject Find(string name) { return Engine.objects.Find(g => g.name == name && g.activeInHierarchy); }

	public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }

	public T AddComponent<T>() where T : Component, new()
	{
		var c = new T { gameObject = this };
		components.Add(c);
		return c;
	}

	public void SetActive(bool value)
	{
		if (value == activeSelf) return;
		if (!value && activeInHierarchy && !Engine.building) Broadcast("OnDisable");
		activeSelf = value;
		if (value && activeInHierarchy && !Engine.building) Broadcast("OnEnable");
	}

	// Sends OnEnable (after Awake, the first time) or OnDisable to this object and its active children.
	internal void Broadcast(string message)
	{
		foreach (var b in components.OfType<MonoBehaviour>().ToArray())
		{
			if (!b.awoken && message == "OnEnable") { b.awoken = true; b.Call("Awake"); }
			b.Call(message);
		}
		foreach (var c in transform.children.ToArray()) if (c.gameObject.activeSelf) c.gameObject.Broadcast(message);
	}

	internal GameObject Clone(Transform parent, string cloneName)
	{
		var c = new GameObject(cloneName) { tag = tag, activeSelf = activeSelf };
		c.transform.parent = parent;
		c.transform.localPosition = parent == null ? transform.position : transform.localPosition;
		foreach (var k in components) if (!(k is Transform)) c.components.Add(k.Copy(c));
		foreach (var child in transform.children) child.gameObject.Clone(c.transform, child.name);
		return c;
	}
}

public class Component : Object
{
	public GameObject gameObject { get; internal set; }
	public Transform transform { get { return gameObject.transform; } }
	public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
	public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }

	public T GetComponent<T>() { return gameObject.GetComponent<T>(); }

	internal Component Copy(GameObject owner)
	{
		// Fields are copied shallowly, so a reference to part of the original's hierarchy still
		// points at the original. Unity remaps such references to the clone's own parts.
		var c = (Component)MemberwiseClone();
		c.gameObject = owner;
		if (c is MonoBehaviour b) b.awoken = b.started = false;
		return c;
	}
}

public class Transform : Component
{
	public Vector3 localPosition;
	public Vector3 localScale = new Vector3(1, 1, 1);
	internal List<Transform> children = new List<Transform>();
	Transform up;

	public Vector3 position
	{
		// World position is the sum of the parents' offsets; localScale and rotation are ignored,
		// unlike in Unity.
		get { return up == null ? localPosition : up.position + localPosition; }
		set { localPosition = up == null ? value : value - up.position; }
	}

	public Transform parent
	{
		get { return up; }
		set
		{
			var p = position;
			if (up != null) up.children.Remove(this);
			up = value;
			if (up != null) up.children.Add(this);
			position = p;
		}
	}

	public Transform GetChild(int index) { return children[index]; }

	public Transform FindChild(string childName) { return children.Find(c => c.name == childName); }
}

public class Behaviour : Component { }

public class MonoBehaviour : Behaviour
{
	internal bool awoken, started;

	public void StartCoroutine(string methodName) { Engine.Run(this, methodName, (IEnumerator)Call(methodName)); }

	public void StartCoroutine(IEnumerator routine) { Engine.Run(this, null, routine); }

	public void StopCoroutine(string methodName) { Engine.routines.RemoveAll(r => r.owner == this && r.name == methodName); }

	// Calls a message method by name, private ones too, as Unity does; nothing when there is none.
	internal object Call(string methodName, params object[] args)
	{
		var m = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
		if (m == null) return null;
		return m.Invoke(this, BindingFlags.DoNotWrapExceptions, null, m.GetParameters().Length == 0 ? null : args, null);
	}
}
