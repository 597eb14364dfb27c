using UnityEngine;
using System.Collections.Generic;

public class ItemPicture : MonoBehaviour {

    public List<Sprite> levelSprite;

    public int LevelIndex;
	// Use this for initialization

    void Awake()
    {
        
    }

	void Start () {

        LevelIndex = GameManager.current.LevelChoose;

        
	}
	
	// Update is called once per frame
	void Update () {

        // Shows the items of completed levels: LevelIndex 2 fills children 0 and 1.
        for (int i = 0; i <= LevelIndex - 1; i++)
        {
            transform.GetChild(i).GetComponent<SpriteRenderer>().sprite = levelSprite[i];
        }
	}
}
