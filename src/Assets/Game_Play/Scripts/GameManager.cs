/*
 * Runs one round: loads the chosen level's words, counts a time limit down once per second, draws
 * it as a shrinking candle, and ends with a win after five matches or a loss when time runs out.
 * Other scripts reach it through the static current field and read isPlaying, which is false for
 * the first two seconds and again once an ending starts.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class GameManager : MonoBehaviour
{
    public static GameManager current;

    public GameObject mantraword;
    public GameObject Player;
    public int Score;
    public int MantraChecked;
    public float Limit;
    private float tempLimit;
    float CandleLimit;
    float positionCandle;

    public GameObject ItemWin;
    public GameObject ItemLose;
    public GameObject ScoreBoardWin;

    public Sprite ItemSprite;

    public bool isPlaying;

    Animator _anim;

    public List<string> MantraWord;
    public List<string> RandomWord;
    [System.Serializable]
    public class LevelDataInit
    {
        public List<string> MantraWords;
        public List<string> RandomWords;
        public Sprite itemSprite;
    }

    public LevelDataInit[] Level;
    public int LevelChoose;


    void Awake()
    {
        current = this;
    }

    void Start()
    {
        SoundBaseScript.Instance.GetComponent<AudioSource>().PlayOneShot(SoundBaseScript.Instance.soundFull);
        // tempLimit keeps the starting limit as the full height of the candle.
        tempLimit = Limit;

        // PlayerPrefs.GetInt returns 0 when the key is missing, so the first level is the default;
        // the value indexes Level directly.
        LevelChoose = PlayerPrefs.GetInt("Level");
        Debug.Log(LevelChoose);

        for (int i = 0; i < Level[LevelChoose].MantraWords.Count; i++)
        {
            MantraWord.Add(Level[LevelChoose].MantraWords[i]);
            // Both lists are filled by the mantra count, so each level needs at least as many
            // random words as mantra words.
            RandomWord.Add(Level[LevelChoose].RandomWords[i]);
            ItemSprite = Level[LevelChoose].itemSprite;
        }

        isPlaying = false;
        StartCoroutine("MantraText");
        StartCoroutine("TimeTick");
        _anim = Player.GetComponent<Animator>();
        GameObject.Find("MantraText").GetComponent<Text>().text = "MANTRA " + (LevelChoose + 1).ToString();
    }
    
    void Update()
    {

        if (Limit <= 0 && isPlaying)
        {
            Debug.Log(Limit);
            // LoseCorout clears isPlaying before its first yield, so this starts it only once.
            StartCoroutine("LoseCorout");
        }

        // Both values scale with the fraction of time left: with tempLimit 60 and Limit 30, the
        // candle scales to 0.5 and its top sits at 5.705.
        CandleLimit = 1f * Limit / tempLimit;
        positionCandle = 11.41f * Limit / tempLimit;

        Debug.Log(CandleLimit);

        GameObject.Find("lilin").transform.localScale = new Vector3(1, CandleLimit, 1);
        GameObject.Find("lilinBagianatas").transform.localPosition = new Vector3(0, positionCandle, 0);
        if (current.MantraChecked >=5 && isPlaying)
        {
            Debug.Log("win");
            StartCoroutine("WinCorout");
        }
    }

    IEnumerator MantraText()
    {
        yield return new WaitForSeconds(2f);
        mantraword.SetActive(false);
        isPlaying = true;
    }

    IEnumerator TimeTick()
    {
        // The decrement comes before the wait, so the first second is spent at once, and ticking
        // goes on even while isPlaying is false.
        Limit--;
        yield return new WaitForSeconds(1f);
        StartCoroutine("TimeTick");
    }

    IEnumerator LoseCorout()
    {
        SoundBaseScript.Instance.GetComponent<AudioSource>().PlayOneShot(SoundBaseScript.Instance.FailSound);
        Limit = 0;
        current.isPlaying = false;

        _anim.SetTrigger("isFail");
        yield return new WaitForSeconds(4f);
        ItemLose.SetActive(true);
        yield return new WaitForSeconds(2f);
        Application.Quit();

    }

    IEnumerator WinCorout()
    {
        SoundBaseScript.Instance.GetComponent<AudioSource>().PlayOneShot(SoundBaseScript.Instance.WinSound);
        current.isPlaying = false;
        yield return new WaitForSeconds(1f);
        _anim.SetTrigger("isWin");
        yield return new WaitForSeconds(1f);
        _anim.SetTrigger("isBack");
        Player.SetActive(false);
        ItemWin.SetActive(true);
        GameObject.Find("Item").transform.GetComponent<SpriteRenderer>().sprite = ItemSprite;
        yield return new WaitForSeconds(2f);
        ItemWin.SetActive(false);
        LevelChoose = LevelChoose + 1;


        // A win on level 0 or 1 reloads play at the next level; a win on level 2 loads the ending
        // scene.
        if (LevelChoose < 3)
        {
            PlayerPrefs.SetInt("Level", LevelChoose);
            Application.LoadLevelAsync("Gameplay");
        }
        else if (LevelChoose >= 3)
        {
            Application.LoadLevelAsync("Akhiran");
        }
        
        StopCoroutine("WinCorout");
    }
}
