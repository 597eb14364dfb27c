using UnityEngine;

/// <summary>
/// Holds no behaviour; Fly recognises blocks by tag and name, not by this component.
/// </summary>
public class Block : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
