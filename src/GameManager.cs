/*
 * Loads and saves the player's coins, gems, magic gems, level and experience in PlayerPrefs and
 * mirrors each value into its UI text. The other components on the same object call its _post,
 * lvl_post and AddExp methods after changing these values. Start shows a splash panel and waits
 * four seconds in starter, which then picks one of three startup paths. Offline play and a first
 * run without saved credentials both load values locally. With saved credentials it instead hands
 * them to accountManager.logIns.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Random = UnityEngine.Random;
using System;
using UnityEngine.EventSystems;

public class GameManager : MonoBehaviour
{
    
    /// <summary>
    /// Background root that is hidden while the splash and level-up panels are shown and shown
    /// again afterwards.
    /// </summary>
    public GameObject bg;
    /// <summary>
    /// Shared clip list used by several components: index 0 is treated as music by Start, starter
    /// and options, and index 5 is played by nearly every button handler.
    /// </summary>
    public AudioSource[] sfxs;

    public GameObject startPanel;
    public GameObject msgBox;

    public Text msg;
  




    [Header("CoinAndGem")]
    public int magicGem;
    public Text magicGemText;
    [Header("CoinAndGem")]
    public int coin;
    public int gem;
    public Text CoinText;
    public Text GemText;
    [Header("Level")]
    public int level;
    /// <summary>
    /// maxEx is always recomputed as level * 100, so level 3 needs 300 experience.
    /// </summary>
    public float experience;
    public float maxEx;
    public Text Login;
    public Text LevelText;
    public Text experienceText;
    public Image progressLevel;
    public GameObject levelUp;
    public GameObject accountPan;
  
    /// <summary>
    /// Coin reward computed by generateLvlUp and paid out by getReward; it stays set between the
    /// two calls.
    /// </summary>
    int Reward;
    public Text countReward;


    /// <summary>
    /// Reads the stored magic gem count and then has quests redraw its progress bars, so quests
    /// must be on this same GameObject.
    /// </summary>
    public void getMagicGem()
    {
        magicGem = PlayerPrefs.GetInt("magicGem");
        magicGemText.text = magicGem.ToString();
        GetComponent<quests>().getData();
    }

    /// <summary>
    /// Writes magicGem back and has quests save its counters as well, so both are persisted
    /// together.
    /// </summary>
    public void postMagicGem()
    {
        PlayerPrefs.SetInt("magicGem", magicGem);
        magicGemText.text = magicGem.ToString();
        GetComponent<quests>().postData();
    }
    /// <summary>
    /// Music is paused here and only started by starter after the splash delay.
    /// </summary>
    void Start()
    {
        bg.SetActive(false);
        startPanel.SetActive(true);
        sfxs[0].Pause();
        StartCoroutine(starter());
        // Uses the Inspector value of level until lvl_get later replaces it with the stored one.
        maxEx = level * 100;
        getMagicGem();
    }





    /// <summary>
    /// The message box is activated before the trigger is set so that its Animator is enabled to
    /// receive the "show" trigger.
    /// </summary>
    public void showMessage(string msgs)
    {
        msgBox.SetActive(true);
        msgBox.GetComponent<Animator>().SetTrigger("show");
        msg.text = msgs;

    }
    /// <summary>
    /// Runs four seconds after Start, then ends the splash and chooses a startup path.
    /// </summary>
    IEnumerator starter()
    {
        
        yield return new WaitForSeconds(4);
        bg.SetActive(true);
        startPanel.SetActive(false);
        sfxs[0].Play();
        // Offline: the button at index 1 is disabled, and coins, level and the last login name
        // come only from local storage.
        if(Application.internetReachability == NetworkReachability.NotReachable)
        {
            showMessage("You are offline!");
            GetComponent<accountManager>().btns[1].interactable = false;
            _get();
            lvl_get();
            Login.text = PlayerPrefs.GetString("lastLogin");
        }
        else
        {
            // Online with both a saved login and a saved password, they are copied into the login
            // fields and the login is attempted; local values are not loaded on this path.
            if (PlayerPrefs.GetString("lastLogin") != string.Empty && PlayerPrefs.GetString("lastPass") != string.Empty)
            {
                GetComponent<accountManager>().login.text = PlayerPrefs.GetString("lastLogin");
                GetComponent<accountManager>().pass.text = PlayerPrefs.GetString("lastPass");
                GetComponent<accountManager>().logIns();
            }
            else
            {
                GetComponent<accountManager>().btns[1].interactable = false;
                _get();
                lvl_get();
                Login.text = "Player";
                accountPan.SetActive(true);
            }
        }
    }
    
  
    /// <summary>
    /// Loads coins and gems; a missing key reads as 0.
    /// </summary>
    public void _get()
    {
        coin = PlayerPrefs.GetInt("coin");
        gem = PlayerPrefs.GetInt("gem");
        CoinText.text = coin.ToString();
        GemText.text = gem.ToString();
    }

    /// <summary>
    /// Persists and displays coins and gems; callers change coin or gem first and then call this.
    /// </summary>
    public void _post()
    {
         PlayerPrefs.SetInt("coin", coin);
        PlayerPrefs.SetInt("gem", gem);
        CoinText.text = coin.ToString();
        GemText.text = gem.ToString();
        
    }



    /// <summary>
    /// Loads level and experience and refreshes the label and progress fill from them.
    /// </summary>
    public void lvl_get()
    {
        level = PlayerPrefs.GetInt("level");
        experience = PlayerPrefs.GetFloat("exp");
        maxEx = level * 100;
        LevelText.text = level.ToString();
        experienceText.text = experience.ToString() + "/" + maxEx.ToString();
        progressLevel.fillAmount = experience / maxEx;
        // On a fresh save level reads 0, so it is raised to 1 and lvl_post recomputes maxEx as 100
        // and redraws.
        if (level == 0)
        {
            level = 1;
            lvl_post();
        }
    }

    public void lvl_post()
    {
        PlayerPrefs.SetInt("level", level);
        PlayerPrefs.SetFloat("exp", experience);
        maxEx = level * 100;
        LevelText.text = level.ToString();
        experienceText.text = experience.ToString() + "/" + maxEx.ToString();
        progressLevel.fillAmount = experience / maxEx;
    }

    /// <summary>
    /// Only one level can be gained per call, and any experience over the threshold is dropped.
    /// Example: level 2 (maxEx 200) with 180 experience plus 50 becomes level 3 with 0 experience
    /// and maxEx 300.
    /// </summary>
    public void AddExp(float exp)
    {
        experience += exp;
        if (experience >= maxEx)
        {
            level++;
            experience = 0;
            levelUp.SetActive(true);
            bg.SetActive(false);
            // Called after level++, so the reward uses the new level: reaching level 3 gives 3 *
            // 150 = 450 coins.
            generateLvlUp();
            maxEx = level * 100;
            sfxs[7].Play();
        }
        lvl_post();

    }

    public void generateLvlUp()
    {
        Reward = level * 150;
        countReward.text = "x" + Reward.ToString() ;
    }
    /// <summary>
    /// Pays the reward prepared by generateLvlUp, saves coins and closes the level-up panel.
    /// </summary>
    public void getReward()
    {
        sfxs[5].Play();
        sfxs[2].Play();
        coin += Reward;
        _post();
        levelUp.SetActive(false);
        bg.SetActive(true);
    }
    public void OpenUrl(string urls)
    {
        sfxs[5].Play();
        Application.OpenURL(urls);
    }

    

    
}
