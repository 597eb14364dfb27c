/*
 * Drives one rising word token: it climbs each frame while play is on, follows the mouse when
 * dragged, and on release either completes a matching block or costs time. The trigger callbacks
 * record which block it overlaps, and the mouse-up handler uses that record to judge the drop.
 */
using UnityEngine;
using UnityEngine.UI;

public class Fly : MonoBehaviour {

    public GameObject goY;
    public float speed;
    public Sprite sprite;
    public Sprite SuccesFace;
    public Sprite FailFace;
    public Sprite NormalFace;
    Vector2 pos;
    Animator _anim;
    GameObject block;

    bool isFindingTag;

    void Start()
    {
        _anim = GameObject.Find("Dukun").GetComponent<Animator>();
    }

    void OnDisable()
    {
        // The object is reused from the pool, so clearing the flag keeps a stale match from
        // carrying over to its next flight.
        isFindingTag = false;

    }

    void OnEnable()
    {
        // Speed is in units per frame and is picked anew each time the token is reused.
        speed = Random.Range(0.05f, 0.09f);
    }

    // Update is called once per frame
    void Update()
    {
        if (GameManager.current.isPlaying == true)
        {
            transform.position = transform.position + new Vector3(0, speed, 0);
            // Reaching the height of goY returns the token to the pool by deactivating it.
            if (transform.position.y >= goY.transform.position.y)
            {
                gameObject.SetActive(false);
            }

        }
         
    }

    void OnMouseDrag()
    {
        if (GameManager.current.isPlaying == true)
        {
            pos.x = Input.mousePosition.x;
            pos.y = Input.mousePosition.y;
            transform.localPosition = Camera.main.ScreenToWorldPoint(new Vector3(pos.x, pos.y, 0));
            transform.position = new Vector3(transform.localPosition.x, transform.localPosition.y, -1f);
        }
    }

    void OnMouseUp()
    {
        if (GameManager.current.isPlaying == true)
        {
            // Renaming the block to "Checked" marks it done, so a later drop on it, or a new
            // trigger with it, is refused.
            if (isFindingTag == true && block.name != "Checked")
            {
                block.name = "Checked";
                block.transform.FindChild("Canvas").transform.GetChild(1).GetComponent<Text>().text = transform.tag;
                _anim.SetTrigger("FindTag");
                gameObject.SetActive(false);
                block.transform.FindChild("hippo").GetComponent<SpriteRenderer>().sprite = sprite;
                block.transform.GetChild(4).gameObject.SetActive(true);
                block.transform.GetChild(5).gameObject.SetActive(true);
                GameManager.current.Score = GameManager.current.Score + 234;
                GameManager.current.MantraChecked = GameManager.current.MantraChecked + 1;
            }
            else
            {
                // A miss takes two from Limit, the same as two ticks of the countdown.
                GameManager.current.Limit = GameManager.current.Limit - 2;
                _anim.SetTrigger("Cantfindtag");
            }
        }
    }


    void OnTriggerEnter2D(Collider2D coll)
    {
        // Only blocks sharing this token's tag count; other flying tokens and checked blocks are
        // skipped.
        if (coll.gameObject.tag == gameObject.tag && coll.gameObject.name != "WordFly(Clone)" && coll.gameObject.name != "Checked")
        {
            block = coll.gameObject;
            isFindingTag = true;
        }

    }

    void OnTriggerExit2D(Collider2D coll)
    {
        if (coll.gameObject == block)
        {
            isFindingTag = false;
        }
    }
}
