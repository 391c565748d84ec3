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
        DateTime m = DateTime.Now;
        today = m.Year * 10000 + m.Month * 100 + m.Day;

        print(today);
        getData();
    }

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

    public void getReward()
    {
        lastTime = today;
        PlayerPrefs.SetInt("Quest0", lastTime);
    }
}
