using UnityEngine;

public class MapScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void ButtonMap()
	{
		Application.LoadLevelAsync("Gameplay");
		// Every run from the map starts at the first mantra.
		PlayerPrefs.SetInt("Level", 0);
	}
	
}
