/*
 * Runs a coin-flip bet for coins or gems. The stake is taken at once, and a coroutine decides win
 * or loss after the flip animation. A win pays the stake multiplied by coinflipChance / 10.
 * coinflipChance is read from PlayerPrefs by getChance and shown as a percentage. Balances are
 * saved through GameManager._post both when the stake is taken and when the flip is settled.
 */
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
    int currentBet;
    /// <summary>
    /// Reward multiplier in tenths: 12 shows as "120%" and pays 1.2 times the stake.
    /// </summary>
    public int coinflipChance = 15;

    /// <summary>
    /// The stake is count * 10. Stakes of exactly 5000 or 15000 (count 500 or 1500) need level 4 or
    /// higher. If the player cannot afford the stake, nothing happens and no message is shown.
    /// </summary>
    public void betCoin(int count)
    {
        currentBet = count * 10;

        if (currentBet == 5000 || currentBet == 15000)
        {
            if (gameManager.level >= 4)
            {
                if (gameManager.coin >= currentBet)
                {
                    mainAnims.GetComponent<Animator>().SetTrigger("flip");
                    // The coroutine runs up to its first yield right here, so it reads currentBet
                    // and the multiplier before the deduction below.
                    StartCoroutine("betCoinIE");
                    gameManager.coin -= currentBet;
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
            if (gameManager.coin >= currentBet)
            {
                mainAnims.GetComponent<Animator>().SetTrigger("flip");
                StartCoroutine("betCoinIE");
                gameManager.coin -= currentBet;
                gameManager._post();

            }
        }
    }

    /// <summary>
    /// Gem bets need level 8 or higher for every amount; the stake is again count * 10.
    /// </summary>
    public void betGem(int count)
    {
        if (gameManager.level >= 8)
        {
            currentBet = count * 10;
            if (gameManager.gem >= currentBet)
            {
                mainAnims.GetComponent<Animator>().SetTrigger("flip");
                StartCoroutine("betGemIE");
                gameManager.gem -= currentBet;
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

    /// <summary>
    /// Example: a stake of 1000 gives 1000 / 10 * 12 = 1200 winnings. The integer division drops
    /// any part of the stake below 10.
    /// </summary>
    IEnumerator betCoinIE()
    {
        int winnings = currentBet / 10;
        winnings *= coinflipChance; // Count of coinflip chance
        getChance();
        yield return new WaitForSeconds(1.31f);
        // Random.Range(1, 3) returns 1 or 2, so a win and a loss are equally likely. On a loss
        // nothing is refunded because the stake was already deducted.
        int side = Random.Range(1, 3);

        if (side == 1)
        {

            coin.sprite = sprites[0];

            gameManager.coin += winnings;
            gameManager.showMessage("You won <color=yellow>" + winnings.ToString() + "</color> coins!");
        }
        else if (side >= 2)
        {
            coin.sprite = sprites[1];
            gameManager.showMessage("You lost <color=yellow>" + currentBet.ToString() + "</color> coins!");
        }
        print("Flipped: " + side);
        gameManager._post();
    }

    IEnumerator betGemIE()
    {
        int winnings = currentBet / 10;
        winnings *= coinflipChance; // Count of coinflip chance
        getChance();
        yield return new WaitForSeconds(1.31f);
        int side = Random.Range(1, 3);

        if (side == 1)
        {

            coin.sprite = sprites[0];

            gameManager.gem += winnings;
            gameManager.showMessage("You won <color=lime>" + winnings.ToString() + "</color> gems!");
        }
        else if (side >= 2)
        {
            coin.sprite = sprites[1];
            gameManager.showMessage("You lost <color=lime>" + currentBet.ToString() + "</color> gems!");
        }
        print("Flipped: " + side);
        gameManager._post();
    }

    /// <summary>
    /// A stored value of 0 (no key yet) is replaced with 12, and the recursive call then reads 12
    /// and redraws the text.
    /// </summary>
    public void getChance()
    {
        coinflipChance = PlayerPrefs.GetInt("flipChance");
        chanceText.text = "Your Reward: <color=yellow>" + coinflipChance.ToString() + "0%</color>";
        if (coinflipChance == 0)
        {
            PlayerPrefs.SetInt("flipChance", 12);
            getChance();
        }
    }

    /// <summary>
    /// Whatever adsManager.showReward does with 3 is decided there; this method only forwards the
    /// request.
    /// </summary>
    public void addChance()
    {
        adsManager.showReward(3);
      
    }
}
