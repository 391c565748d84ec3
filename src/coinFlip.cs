using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class coinFlip : MonoBehaviour
{
    public GameManager gameManager;
    public ads adsManager;
    public Sprite[] sprites;
    public Image coin;

    public GameObject mainAnims;
    public Text chanceText;
    int realtimeBet;
    public int coinflipChance = 15;

    public void betCoin(int count)
    {
        realtimeBet = count * 10;

        if (realtimeBet == 5000 || realtimeBet == 15000)
        {
            if (gameManager.level >= 4)
            {
                if (gameManager.coin >= realtimeBet)
                {
                    mainAnims.GetComponent<Animator>().SetTrigger("flip");
                    StartCoroutine("betCoinIE");
                    gameManager.coin -= realtimeBet;
                    gameManager._post();

                }
            }
            else
            {
                gameManager.showMessage("You must be above level <color=aqua>4</color>!");
            }
        }
        else
        {
            if (gameManager.coin >= realtimeBet)
            {
                mainAnims.GetComponent<Animator>().SetTrigger("flip");
                StartCoroutine("betCoinIE");
                gameManager.coin -= realtimeBet;
                gameManager._post();

            }
        }
    }

    public void betGem(int count)
    {
        if (gameManager.level >= 8)
        {
            realtimeBet = count * 10;
            if (gameManager.gem >= realtimeBet)
            {
                mainAnims.GetComponent<Animator>().SetTrigger("flip");
                StartCoroutine("betGemIE");
                gameManager.gem -= realtimeBet;
                gameManager._post();

            }
        }
        else
        {
            gameManager.showMessage("You must be above level <color=aqua>8</color>!");
        }
    }
    // Start is called before the first frame update
    void Start()
    {
        getChance();
    }

    IEnumerator betCoinIE()
    {
        int realtime = realtimeBet / 10;
        realtime *= coinflipChance; // Count of coinflip chance
        getChance();
        yield return new WaitForSeconds(1.31f);
        int randx = Random.Range(1, 3);

        if (randx == 1)
        {

            coin.sprite = sprites[0];

            gameManager.coin += realtime;
            gameManager.showMessage("You won <color=yellow>" + realtime.ToString() + "</color> coins!");
        }
        else if (randx >= 2)
        {
            coin.sprite = sprites[1];
            gameManager.showMessage("You lost <color=yellow>" + realtimeBet.ToString() + "</color> coins!");
        }
        print("Flipped: " + randx);
        gameManager._post();
    }

    IEnumerator betGemIE()
    {
        int realtime = realtimeBet / 10;
        realtime *= coinflipChance; // Count of coinflip chance
        getChance();
        yield return new WaitForSeconds(1.31f);
        int randx = Random.Range(1, 3);

        if (randx == 1)
        {

            coin.sprite = sprites[0];

            gameManager.gem += realtime;
            gameManager.showMessage("You won <color=lime>" + realtime.ToString() + "</color> gems!");
        }
        else if (randx >= 2)
        {
            coin.sprite = sprites[1];
            gameManager.showMessage("You lost <color=lime>" + realtimeBet.ToString() + "</color> gems!");
        }
        print("Flipped: " + randx);
        gameManager._post();
    }

    public void getChance()
    {
        coinflipChance = PlayerPrefs.GetInt("flipChance");
        chanceText.text = "Your Reward: <color=yellow>" + coinflipChance.ToString() + "0%</color>";
        if (coinflipChance == 0)
        {
            PlayerPrefs.SetInt("flipChance", 12);;
            getChance();
        }
    }

    public void addChance()
    {
        adsManager.showReward(3);
      
    }
}
