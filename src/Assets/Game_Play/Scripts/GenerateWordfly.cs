/*
 * Once a second while play is on, gives every mantra word and then every random word its own
 * chance to release a rising token from the pool, tagged and labelled with that word.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class GenerateWordfly : MonoBehaviour
{

	// Use this for initialization
	void Start ()
	{
	    StartCoroutine("Summon");
	}
	
	// Update is called once per frame
	void Update () {
	    
	}

    IEnumerator Summon()
    {
        yield return new WaitForSeconds(1f);
        SummonWord();
        // The coroutine restarts itself by name, so spawning is checked every second for the whole
        // scene; SummonWord itself does nothing while isPlaying is false.
        StartCoroutine("Summon");
        
    }

    void SummonWord()
    {
        if (GameManager.current.isPlaying == true)
        {
            foreach (string wordMantra in GameManager.current.MantraWord)
            {
                // The integer form of Random.Range excludes its upper bound, so c runs from 1 to 9
                // and c < 3 gives each word a 2 in 9 chance per second.
                int c = Random.Range(1, 10);

                if (c < 3)
                {
                    GameObject word = ObjPool.current.GetWordFlyPooled();
                    word.transform.tag = wordMantra;

                    float FlyPosition = Random.Range(0.1f, 5.1f);
                    
                    // Tokens start two units above the spawner, spread 0.1 to 5.1 units to its
                    // right.
                    word.transform.localPosition = new Vector3(transform.localPosition.x + FlyPosition, transform.localPosition.y + 2, 0);

                    Transform child = word.transform.GetChild(1); //Parent Mantra Canvas
                    child.GetChild(0).transform.GetComponent<Text>().text = wordMantra;

                    word.SetActive(true);

                }
            }
            SummonRandomWord();
        }
    }

    void SummonRandomWord()
    {
        if (GameManager.current.isPlaying == true)
        {
            foreach (string wordRandom in GameManager.current.RandomWord)
            {
                int c = Random.Range(1, 10);

                if (c < 3)
                {
                    GameObject word = ObjPool.current.GetWordFlyPooled();
                    word.transform.tag = wordRandom;

                    float FlyPosition = Random.Range(0.1f, 5.1f);

                    word.transform.localPosition = new Vector3(transform.localPosition.x + FlyPosition, transform.localPosition.y + 2, 0);

                    Transform child = word.transform.GetChild(1); //Parent Mantra Canvas
                    child.GetChild(0).transform.GetComponent<Text>().text = wordRandom;

                    word.SetActive(true);

                }
            }
        }
    }
}
