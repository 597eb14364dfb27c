using UnityEngine;

public class HomeScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
		SoundBaseScript.Instance.GetComponent<AudioSource>().PlayOneShot(SoundBaseScript.Instance.soundFull);
	}
	
	// Update is called once per frame
	void Update () {
        // Any left click or tap moves on to the story scene.
        if (Input.GetMouseButtonDown(0))
        {
            Application.LoadLevelAsync("Story");
        }
	}
}
