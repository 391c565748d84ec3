/*
 * Runs a timed catch round. The round length is read from PlayerPrefs and defaults to 10 seconds.
 * OnPlay waits 3 seconds, then counts down once per second while a parallel coroutine spawns a
 * randomly placed hero button each second. At zero, spawning stops, the result animation plays and
 * the end panels are shown.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CatchIt : MonoBehaviour
{
    public int time;
    public ads ads;
    public GameManager GameManager;
    public Inventory Inventory;
    public Transform spawnParent;
    public GameObject brawlerPrefab;

    public GameManager mainAnims;

    public Text timeOnBg;
    public Text leftTime;

    public Image Progress;

    public GameObject catchitObj;

    int timeLeftRealtime;

    public GameObject panel1;
    public GameObject panel2;

    void Start()
    {
        getTime();
        // GetInt returns 0 for a missing key, so zero means nothing is saved yet; 10 is stored and
        // then read back.
        if(time == 0)
        {
            PlayerPrefs.SetInt("timeLeft", 10);
        }
        getTime();
    }
    public void getTime()
    {
        time = PlayerPrefs.GetInt("timeLeft");
        timeOnBg.text = "Your Time: <color=yellow>" + time + "s</color>";
    }

    public void OnPlay()
    {
        StartCoroutine(startGame());
    }

    public IEnumerator startGame()
    {
        getTime();
        timeLeftRealtime = time;
        print("1");
        yield return new WaitForSeconds(3f);
        // Started by name so that StopCoroutine("spawner") below can stop it, since stopping by
        // string only matches coroutines started by string.
        StartCoroutine("spawner");
        for (int i = 0; i < time; i++)
        {
            yield return new WaitForSeconds(1f);
            timeLeftRealtime--;
            // Fill assumes a 10-second maximum: with time 10, after three ticks it is 7 / 10 =
            // 0.7.
            Progress.fillAmount = timeLeftRealtime / 10f;
            leftTime.text = "Timer:   <color=aqua>" + timeLeftRealtime.ToString() + "s</color> left";
        }
        print("Done");
        StopCoroutine("spawner");
        catchitObj.GetComponent<Animator>().SetTrigger("result");
        StartCoroutine(end());
    }
    public IEnumerator end()
    {
        // Waits for the "result" animation to play before hiding the object.
        yield return new WaitForSeconds(1.6f);
        catchitObj.SetActive(false);
        panel2.SetActive(true);
        panel1.SetActive(true);
        GetComponent<ads>().showIntersitial();
    }

    public IEnumerator spawner()
    {
        while (true)
        {
            yield return new WaitForSeconds(1f);

            GameObject brawler = Instantiate(brawlerPrefab, new Vector3(0f, 0f, 0f), Quaternion.identity);
            brawler.transform.SetParent(spawnParent);
            brawler.transform.localScale = new Vector3(1f, 1f, 1f);
            brawler.GetComponent<RectTransform>().position = new Vector3(Random.Range(-6f, 6f), Random.Range(-3f, 3f), 0f);
           
            // Integer Random.Range excludes its upper bound, giving indices 0 to 9, so head_heroes
            // needs at least ten sprites.
            brawler.GetComponent<Button>().image.sprite = GetComponent<Inventory>().head_heroes[Random.Range(0, 10)];
        }
    }
}
