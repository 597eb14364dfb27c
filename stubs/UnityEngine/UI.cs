// A stand-in for the Unity engine (headless): the UI types the scripts use.
using System;

namespace UnityEngine.UI;

public class Text : Behaviour
{
	public string text = "";
}

public class Button : Behaviour
{
	/// <summary>
	/// A plain Action here; in Unity, a UnityEvent with listeners.
	/// </summary>
	public Action onClick;
}
