/*
 * Trades coins for gems in fixed bundles and grants a one-time gem bonus for opening the store
 * page. Start syncs the bonus button with a saved PlayerPrefs flag, then takes GameManager from
 * the same GameObject. Purchases and the bonus both change its coin and gem totals and then call
 * _post.
 */
using UnityEngine;
using UnityEngine.UI;

public class shop : MonoBehaviour
{
    public GameManager gameManager;
    int rewarded;
    public GameObject btnField;

    void Start()
    {
        // This can run before gameManager is set, because prefsReward only touches btnField.
        prefsReward();
        gameManager = this.gameObject.GetComponent<GameManager>();
    }

    /// <summary>
    /// Only the six listed bundle sizes buy anything. For example, count 30 with 3000 coins leaves
    /// 100 coins and adds 30 gems. Other counts, or too few coins, change nothing.
    /// </summary>
    public void buyGem(int count)
    {
        gameManager.sfxs[5].Play();

        if (count == 30)
        {
            if (gameManager.coin >= 2900)
            {
                gameManager.gem += count;
                gameManager.coin = gameManager.coin - 2900;
                gameManager.sfxs[1].Play();
            }
        }

        if (count == 80)
        {
            if (gameManager.coin >= 7900)
            {
                gameManager.gem += count;
                gameManager.coin = gameManager.coin - 7900;
                gameManager.sfxs[1].Play();
            }
        }

        if (count == 170)
        {
            if (gameManager.coin >= 16900)
            {
                gameManager.gem += count;
                gameManager.coin = gameManager.coin - 16900;
                gameManager.sfxs[1].Play();
            }
        }

        if (count == 350)
        {
            if (gameManager.coin >= 35900)
            {
                gameManager.gem += count;
                gameManager.coin = gameManager.coin - 35900;
                gameManager.sfxs[1].Play();

            }
        }

        if (count == 900)
        {
            if (gameManager.coin >= 89000)
            {
                gameManager.gem += count;
                gameManager.coin = gameManager.coin - 89000;
                gameManager.sfxs[1].Play();
            }
        }

        if (count == 1850)
        {
            if (gameManager.coin >= 180000)
            {
                gameManager.gem += count;
                gameManager.coin = gameManager.coin - 180000;
                gameManager.sfxs[1].Play();
            }
        }
        // This runs after every call, whether or not a purchase happened.
        gameManager._post();
    }

    public void getReward()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.game");
        PlayerPrefs.SetInt("reward", 1);
        gameManager.gem += 10;
        gameManager._post();
        prefsReward();
    }

    public void prefsReward()
    {
        // A missing key reads as 0, so the button stays shown until the bonus is taken.
        if (PlayerPrefs.GetInt("reward") == 1)
        {
            this.btnField.SetActive(false);
        }
        else
        {
            this.btnField.SetActive(true);
        }
    }
}
