/*
 * Exposes shared audio clips through Instance, set in Awake so scripts can play them from Start.
 */
using UnityEngine;

public class SoundBaseScript : MonoBehaviour {

    public static SoundBaseScript Instance;

    public AudioClip soundFull;
    public AudioClip WinSound;
    public AudioClip FailSound;

    void Awake()
    {
        Instance = this; 
    }

	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

	}

    
}
