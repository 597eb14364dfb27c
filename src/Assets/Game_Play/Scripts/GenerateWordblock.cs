/*
 * Two seconds after start, lays out one pooled block per mantra word in a row, each tagged and
 * labelled with its word.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class GenerateWordblock : MonoBehaviour {

    float i;

	// Use this for initialization
	void Start () {
        StartCoroutine(Startsummon());
	}
	
    IEnumerator Startsummon()
    {
        yield return new WaitForSeconds(2f);
        SummonWord();
    }

    void SummonWord()
    {

        foreach (string wordMantra in GameManager.current.MantraWord)
        {
            GameObject word = ObjPool.current.GetWordBlockPooled();
            word.transform.tag = wordMantra;
            // Blocks sit one unit apart: five words give x offsets 0 through 4 from the spawner,
            // and i goes back to 0 afterwards.
            word.transform.localPosition = new Vector3(transform.localPosition.x + i, 0 , 0);

            Transform child = word.transform.GetChild(1); //Parent Mantra Canvas
            child.GetChild(0).transform.GetComponent<Text>().text = wordMantra;
            word.SetActive(true);

            i = i + 1;
            

        }
        i = 0;
    }
}
