// A stand-in for the Unity engine (headless): values, input and devices.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace UnityEngine;

public struct Vector2
{
	public float x, y;
	public Vector2(float x, float y) { this.x = x; this.y = y; }
}

public struct Vector3
{
	public float x, y, z;
	public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
	public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
	public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
	public override string ToString() { return string.Format(CultureInfo.InvariantCulture, "({0:F2}, {1:F2}, {2:F2})", x, y, z); }
}

public class WaitForSeconds
{
	public float seconds;
	public WaitForSeconds(float seconds) { this.seconds = seconds; }
}

public static class Random
{
	static System.Random generator = new System.Random();
	public static void InitState(int seed) { generator = new System.Random(seed); }
	public static int Range(int min, int max) { return generator.Next(min, max); }
	public static float Range(float min, float max) { return min + (float)generator.NextDouble() * (max - min); }
}

public static class Input
{
	public static Vector3 mousePosition;
	public static bool leftButton; // held down; the host sets it
	internal static bool down;
	public static bool GetMouseButtonDown(int button) { return button == 0 && down; }
}

public class Camera : Behaviour
{
	public static Camera main = new Camera();
	/// <summary>
	/// Returns the point unchanged, whereas Unity maps screen pixels into world space through the
	/// camera.
	/// </summary>
	public Vector3 ScreenToWorldPoint(Vector3 point) { return point; }
}

public static class PlayerPrefs
{
	/// <summary>
	/// Values are kept only in memory and are lost when the process ends, unlike Unity, which keeps
	/// them between runs.
	/// </summary>
	static Dictionary<string, int> ints = new Dictionary<string, int>();
	public static int GetInt(string key) { return ints.TryGetValue(key, out var v) ? v : 0; }
	public static void SetInt(string key, int value) { ints[key] = value; }
}

public static class Application
{
	public static void LoadLevelAsync(string name) { Engine.next = name; }
	public static void Quit() { Engine.quit = true; }
}

public static class Debug
{
	public static void Log(object message) { Console.Error.WriteLine(message); }
}

public class Sprite : Object { }

public class AudioClip : Object { }

public class SpriteRenderer : Component
{
	public Sprite sprite;
}

public class Animator : Behaviour
{
	public void SetTrigger(string trigger) { Console.WriteLine(name + " " + trigger); }
}

public class AudioSource : Behaviour
{
	public void PlayOneShot(AudioClip clip) { Console.WriteLine("sound " + clip.name); }
}

// A box the size given, around the object's position.
public class Collider2D : Behaviour
{
	public Vector2 size = new Vector2(1, 1);
}
