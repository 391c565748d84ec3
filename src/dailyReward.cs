/*
 * Checks once per run whether the daily reward has been claimed on the current calendar day, and
 * advances quest 0 if it has not. The day is stored as an integer under the "Quest0" key when the
 * reward is claimed.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class dailyReward : MonoBehaviour
{
    int today, lastTime;
    int boxID;
    public GameObject notif;
    public BoxOpen boxOpener;
    public GameManager gameManager;

    public Sprite[] boxes;
    public Image box;
    public GameObject btn;

    // Start is called before the first frame update
    void Start()
    {
        DateTime now = DateTime.Now;
        // Packs the local date as year * 10000 + month * 100 + day, so two days compare equal only
        // when all three parts match.
        today = now.Year * 10000 + now.Month * 100 + now.Day;

        print(today);
        getData();
    }

    /// <summary>
    /// Runs from Start, so today must be set first. An unclaimed day counts quest 0 up to its
    /// maximum of 1.
    /// </summary>
    public void getData()
    {
        lastTime = PlayerPrefs.GetInt("Quest0");
        if(lastTime == today)
        {
        }
        else
        {
            GetComponent<quests>().addCount(0, 1);
        }
    }

    /// <summary>
    /// Called from quests.getReward when quest 0 is claimed, which marks the current day as used.
    /// </summary>
    public void getReward()
    {
        lastTime = today;
        PlayerPrefs.SetInt("Quest0", lastTime);
    }
}
