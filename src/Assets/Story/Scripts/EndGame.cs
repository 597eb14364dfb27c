using UnityEngine;
using System.Collections;

public class EndGame : MonoBehaviour {

	// Use this for initialization
	void Start () {
        SoundBaseScript.Instance.GetComponent<AudioSource>().PlayOneShot(SoundBaseScript.Instance.soundFull);
        StartCoroutine("QuitGame");
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// Ending scene plays the theme, then quits after five seconds.
    /// </summary>
    IEnumerator QuitGame()
    {
        yield return new WaitForSeconds(5f);
        Application.Quit();
    }
}
