/*
 * Keeps three quest counters in id, each with a progress bar, a text label and a claim button.
 * Quest 0 has a target of 1 and is advanced by dailyReward. Quests 1 and 2 have a target of 20 and
 * are saved as "Quest1" and "Quest2". Claiming a quest adds magic gems to the GameManager, resets
 * its counter and saves through GameManager.postMagicGem.
 */
using UnityEngine;
using UnityEngine.UI;

public class quests : MonoBehaviour
{
    public GameManager GameManager;
    public Image[] fields;
    public Text[] statsText;
    public Button[] btns;
    public int[] id;
    public GameObject notif;
    // Start is called before the first frame update
    void Start()
    {
        getData();
    }

    /// <summary>
    /// Pays 10, 50 or 100 magic gems for quest 0, 1 or 2, and quest 0 also records today as claimed
    /// in dailyReward. Any other id pays nothing, but still clears that slot and disables its
    /// button.
    /// </summary>
    public void getReward(int _id)
    {
        if(_id == 0)
        {
            GetComponent<dailyReward>().getReward();

            GameManager.magicGem += 10;
        }
        else if(_id == 1)
        {
            GameManager.magicGem += 50;
        }
        else if(_id == 2)
        {
            GameManager.magicGem += 100;
        }

        id[_id] = 0;
        btns[_id].interactable = false;
        GameManager.postMagicGem();
        getData();
    }

    /// <summary>
    /// Counts up by one until max. Reaching max enables the claim button and shows the
    /// notification. Any other step disables the button and hides it.
    /// </summary>
    public void addCount(int _id, int max)
    {
        if (id[_id] < max)
        {
            id[_id]++;
            btns[_id].interactable = false;
            notif.SetActive(false);
        }
        if (id[_id] == max)
        {
            btns[_id].interactable = true;
            notif.SetActive(true);
        }
        postData();
    }
    
    /// <summary>
    /// Quest 0 is not read from PlayerPrefs here; its counter lives in memory and dailyReward
    /// rebuilds it each run. Quests 1 and 2 are reloaded, and their fill is the count divided by
    /// 20, so 5 gives 0.25.
    /// </summary>
    public void getData()
    {
        statsText[0].text = id[0].ToString() + "/1";
        fields[0].fillAmount = (float)id[0] / 1;
        for (int a = 1; a <= 2; a++)
        {
            

            if(id[a] == 20)
            {
                btns[a].interactable = true;
            }

            
            id[a] = PlayerPrefs.GetInt("Quest" + a.ToString());
            statsText[a].text = id[a].ToString() + "/20";
            fields[a].fillAmount = (float)id[a] / 20;
        }


    }

    /// <summary>
    /// Writes quests 1 and 2 and redraws all three bars; quest 0 is only displayed, not stored.
    /// </summary>
    public void postData()
    {
        
        statsText[0].text = id[0].ToString() + "/1";
        fields[0].fillAmount = (float)id[0] / 1;
        for (int a = 1; a <= 2; a++)
        {

            PlayerPrefs.SetInt("Quest" + a.ToString(), id[a]);
            statsText[a].text = id[a].ToString() + "/20";
            fields[a].fillAmount = (float)id[a] / 20;
        }

        
    }
}
