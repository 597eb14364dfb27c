/*
 * Holds every pooled word object, created inactive under parentObject at start, and hands out
 * unused ones by name. The static current field is set in Awake so other scripts can ask for
 * objects from their own Start or later.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class ObjPool : MonoBehaviour {

    public static ObjPool current;
    public Transform parentObject;
    public StartupPool[] StartupPools;
    public List<GameObject> pooledObject;

	// Use this for initialization
    void Awake()
    {
        current = this;
    }

	void Start () {
        pooledObject = new List<GameObject>();

        for (int i = 0; i < StartupPools.Length; i++)
        {
            for (int x = 0; x < StartupPools.Length; x++)
            {
                for (int y = 0; y < StartupPools[i].size; y++)
                {
                    GameObject obj = Instantiate(StartupPools[i].prefab);
                    obj.transform.position = parentObject.transform.position;
                    obj.transform.parent = parentObject;
                    obj.SetActive(false);
                    pooledObject.Add(obj);
                }


            }
        }
	}

    

        [System.Serializable]
    public class StartupPool
    {

        public int size;
        public GameObject prefab;

    }

    /// <summary>
    /// Returns the first inactive object named "WordFly(Clone)", or null when all are in use; the
    /// caller activates it, which keeps it out of the pool until it is deactivated again.
    /// </summary>
    public GameObject GetWordFlyPooled()
    {

            for (int i = 0; i < pooledObject.Count; i++)
            {
                if(pooledObject[i].name == "WordFly(Clone)")
                {
                    if (!pooledObject[i].activeInHierarchy)
                    {
                        return pooledObject[i];
                    }
                }
            }
            
        
        return null;
    }

    public GameObject GetWordBlockPooled()
    {

        for (int i = 0; i < pooledObject.Count; i++)
        {
            // A block renamed "Checked" no longer matches this name, so it is never handed out
            // again.
            if (pooledObject[i].name == "WordBlock(Clone)")
            {
                if (!pooledObject[i].activeInHierarchy)
                {
                    return pooledObject[i];
                }
            }
        }


        return null;
    }
}
