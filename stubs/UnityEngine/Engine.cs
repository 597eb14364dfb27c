// A stand-in for the Unity engine (headless): scenes, the frame loop, coroutines and the screen.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.UI;

namespace UnityEngine;

// What the host uses: it registers the scenes' builders, loads one, runs frames and reads the screen.
public static class Engine
{
	public const int FramesPerSecond = 60;
	public static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
	public static bool quit;
	internal static List<GameObject> objects = new List<GameObject>();
	internal static List<Routine> routines = new List<Routine>();
	internal static bool building;
	internal static string next;
	static int frame;
	static bool wasDown;
	static GameObject pressed;
	static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

	internal class Routine
	{
		public MonoBehaviour owner;
		public string name;
		public IEnumerator steps;
		public int due;
	}

	public static void Load(string name)
	{
		Console.WriteLine("scene " + name);
		objects.Clear();
		routines.Clear();
		pressed = null;
		next = null;
		building = true;
		scenes[name]();
		building = false;
		foreach (var g in objects.ToArray()) if (g.transform.parent == null && g.activeSelf) g.Broadcast("OnEnable");
	}

	public static void Frame()
	{
		if (quit) return;
		frame++;
		// Any two active objects with overlapping boxes get trigger messages. Unity would also
		// require a Rigidbody2D on one of them and a collider marked as a trigger, which this stub
		// never checks.
		var colliders = objects.Where(g => g.activeInHierarchy).Select(g => g.GetComponent<Collider2D>()).Where(c => c != null).ToList();
		var now = new HashSet<(Collider2D, Collider2D)>();
		for (int i = 0; i < colliders.Count; i++)
			for (int j = i + 1; j < colliders.Count; j++)
			{
				Collider2D a = colliders[i], b = colliders[j];
				if (Overlap(a, b.transform.position, b.size) && now.Add((a, b)) && !touching.Contains((a, b)))
				{
					Send(a.gameObject, "OnTriggerEnter2D", b);
					Send(b.gameObject, "OnTriggerEnter2D", a);
				}
			}
		foreach (var (a, b) in touching.Except(now))
		{
			Send(a.gameObject, "OnTriggerExit2D", b);
			Send(b.gameObject, "OnTriggerExit2D", a);
		}
		touching = now;

		Input.down = Input.leftButton && !wasDown;
		wasDown = Input.leftButton;
		if (Input.down)
		{
			var hit = colliders.Where(c => Overlap(c, Input.mousePosition, new Vector2(0, 0)))
				.OrderBy(c => c.transform.position.z).FirstOrDefault(); // the nearest to the camera
			pressed = hit == null ? null : hit.gameObject;
			var button = hit == null ? null : hit.GetComponent<Button>();
			if (button != null) button.onClick();
		}
		else if (pressed != null && Input.leftButton) Send(pressed, "OnMouseDrag");
		else if (pressed != null) { Send(pressed, "OnMouseUp"); pressed = null; }

		foreach (var b in Behaviours()) if (!b.started && b.gameObject.activeInHierarchy) { b.started = true; b.Call("Start"); }
		foreach (var b in Behaviours()) if (b.started && b.gameObject.activeInHierarchy) b.Call("Update");
		foreach (var r in routines.ToArray()) if (r.due <= frame && routines.Contains(r)) Step(r);
		if (next != null) Load(next);
	}

	// The renderer's stand-in: a line for each active object with a Text or a SpriteRenderer.
	public static List<string> Screen()
	{
		var lines = new List<string>();
		foreach (var g in objects) if (g.transform.parent == null) Draw(g, "", lines);
		return lines;
	}

	static void Draw(GameObject g, string path, List<string> lines)
	{
		if (!g.activeSelf) return;
		path += g.name;
		var text = g.GetComponent<Text>();
		var sprite = g.GetComponent<SpriteRenderer>();
		var shown = text != null ? text.text : sprite == null ? null : sprite.sprite == null ? "none" : sprite.sprite.name;
		if (shown != null) lines.Add(path + " " + g.transform.position + " " + shown);
		foreach (var c in g.transform.children) Draw(c.gameObject, path + "/", lines);
	}

	internal static void Run(MonoBehaviour owner, string name, IEnumerator steps)
	{
		var r = new Routine { owner = owner, name = name, steps = steps };
		routines.Add(r);
		Step(r);
	}

	static void Step(Routine r)
	{
		if (!r.steps.MoveNext()) { routines.Remove(r); return; }
		var wait = r.steps.Current as WaitForSeconds;
		// Waits are rounded to whole frames at 60 per second, so 0.5 s gives 30 frames, whereas
		// Unity counts scaled game time. Any yielded value other than WaitForSeconds waits one
		// frame, as yield return null does in Unity.
		r.due = frame + (wait == null ? 1 : (int)Math.Round(wait.seconds * FramesPerSecond));
	}

	static bool Overlap(Collider2D a, Vector3 point, Vector2 size)
	{
		var p = a.transform.position;
		return Math.Abs(p.x - point.x) * 2 <= a.size.x + size.x && Math.Abs(p.y - point.y) * 2 <= a.size.y + size.y;
	}

	static MonoBehaviour[] Behaviours()
	{
		return objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<MonoBehaviour>()).ToArray();
	}

	static void Send(GameObject g, string message, params object[] args)
	{
		foreach (var b in g.components.OfType<MonoBehaviour>().ToArray()) if (g.activeInHierarchy) b.Call(message, args);
	}
}
