/*
 * Runs the box-opening reward sequence. BoxSet charges the price for box type 1 to 6 and shows the
 * closed box, then OpenBox, OpenGem and OpenCard grant coins, gems and hero cards, and End closes
 * the sequence. Each step hides the panel the previous one showed (OpenBox hides WinBox, OpenGem
 * hides WinCoin), which ties them to that order. The chosen type is kept in indx, and every later
 * step reads it to pick its reward ranges, so BoxSet must run first. Box 1 is free, but when it
 * stops at the gem or card step it runs showRecom and a five-second cooldown through enablefree.
 * Boxes 4 to 6 loop End and OpenCard to hand out several cards, counted in cardsOpened.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class BoxOpen : MonoBehaviour
{
    /// <summary>
    /// Reward panels toggled by the steps below; WinBox is hidden by OpenBox and the other three by
    /// End.
    /// </summary>
    public GameObject WinBox;
    public GameObject WinCard;
    public GameObject WinCoin;
    public GameObject WinGem;
    
    /// <summary>
    /// Animators fired with the triggers "coin", "gem", "card" and "box" when their panel appears.
    /// </summary>
    public Animator ac_coin;
    public Animator ac_gem;
    public Animator ac_card;
    public Animator ac_box;

	[Header("Texts")]
	public Text coinText;
    public Text gemText;

	public GameManager gameManager;
    public Inventory inv;

    public ads ads;

    /// <summary>
    /// Three objects hidden while a box is open and shown again by End; only indices 0 to 2 are
    /// used.
    /// </summary>
    public GameObject[] Optimize;

    /// <summary>
    /// Box type from the last BoxSet call, set even when the purchase is refused; read by every
    /// later step.
    /// </summary>
    int indx;

    /// <summary>
    /// Box sprites indexed by type minus one, so type 1 uses boxes[0] and the array needs at least
    /// six entries.
    /// </summary>
    public Sprite[] boxes;

    public Image box;

    public GameObject Particle;
    /// <summary>
    /// Index into inv.heroes chosen by CardGenerator; it also selects the hero name in its switch.
    /// </summary>
    int randCard;
    public Text nameCard;
    public Image imgCard;

    /// <summary>
    /// Extra cards already handed out for boxes 4 to 6; End resets it to 0 when it closes the
    /// sequence.
    /// </summary>
    int cardsOpened;

    public Text FreeText;
    public GameObject clockImg;
    /// <summary>
    /// True when the free box 1 can be opened; cleared while enabledFree runs its cooldown.
    /// </summary>
    public bool enablefree;

    public GameObject buttonFree;
	/// <summary>
	/// Looks up the manager, inventory and ads components on the object tagged MainCamera;
	/// enablefree starts true, so box 1 is free at once.
	/// </summary>
	void Start () {
        gameManager = GameObject.FindWithTag("MainCamera").GetComponent<GameManager>();
        inv = GameObject.FindWithTag("MainCamera").GetComponent<Inventory>();
        ads = GameObject.FindWithTag("MainCamera").GetComponent<ads>();
        enablefree = true;
	}

    /// <summary>
    /// Charges the price for box type index and opens the box UI only when that price is
    /// affordable. An unaffordable or cooling-down choice does nothing beyond the sound and sprite,
    /// because those are set before the checks. The checks use &gt;=, so exactly 1000 coins buys
    /// box 2 and leaves 0.
    /// </summary>
    public void BoxSet(int index)
    {
        gameManager.sfxs[5].Play();
        indx = index;
        box.sprite = boxes[index-1];
        // Box 1 costs nothing but needs enablefree.
        if(index == 1 && enablefree)
        {
                Optimize[0].SetActive(false);
                Optimize[1].SetActive(false);
                Optimize[2].SetActive(false);
            WinBox.SetActive(true);
            ac_box.SetTrigger("box");
            // sfxs[0] is paused while a box is open; End plays it again.
            gameManager.sfxs[0].Pause();
            gameManager.sfxs[6].Play();
            Particle.SetActive(true);
        }
        else if(index == 2 && gameManager.coin >= 1000)
        {
                // The price is taken and saved before the UI opens; coins and gems are saved
                // through _post, magic gems through postMagicGem.
                gameManager.coin -= 1000;
                gameManager._post();

                Optimize[0].SetActive(false);
                Optimize[1].SetActive(false);
                Optimize[2].SetActive(false);

            WinBox.SetActive(true);

            ac_box.SetTrigger("box");
            gameManager.sfxs[0].Pause();
            gameManager.sfxs[6].Play();
            Particle.SetActive(true);
        }
        else if( index == 3 && gameManager.gem >= 100)
        {

                gameManager.gem -= 100;
                gameManager._post();

                Optimize[0].SetActive(false);
                Optimize[1].SetActive(false);
                Optimize[2].SetActive(false);

                WinBox.SetActive(true);
            ac_box.SetTrigger("box");
            gameManager.sfxs[0].Pause();
            gameManager.sfxs[6].Play();
            Particle.SetActive(true);
        }
        else if (index == 4 && gameManager.magicGem >= 10)
        {

            // Boxes 4, 5 and 6 cost 10, 50 and 100 magic gems.
            gameManager.magicGem -= 10;
            gameManager.postMagicGem();

            Optimize[0].SetActive(false);
            Optimize[1].SetActive(false);
            Optimize[2].SetActive(false);

            WinBox.SetActive(true);
            ac_box.SetTrigger("box");
            gameManager.sfxs[0].Pause();
            gameManager.sfxs[6].Play();
            Particle.SetActive(true);
        }

        else if (index == 5 && gameManager.magicGem >= 50)
        {

            gameManager.magicGem -= 50;
                gameManager.postMagicGem();

            Optimize[0].SetActive(false);
            Optimize[1].SetActive(false);
            Optimize[2].SetActive(false);

            WinBox.SetActive(true);
            ac_box.SetTrigger("box");
            gameManager.sfxs[0].Pause();
            gameManager.sfxs[6].Play();
            Particle.SetActive(true);
        }

        else if (index == 6 && gameManager.magicGem >= 100)
        {
            gameManager.magicGem -= 100;
            gameManager.postMagicGem();

            Optimize[0].SetActive(false);
            Optimize[1].SetActive(false);
            Optimize[2].SetActive(false);

            WinBox.SetActive(true);
            ac_box.SetTrigger("box");
            gameManager.sfxs[0].Pause();
            gameManager.sfxs[6].Play();
            Particle.SetActive(true);
        }
    }

    /// <summary>
    /// Hides the closed box and adds a random coin amount for indx. Random.Range with ints excludes
    /// the upper bound, so box 1 gives 50 to 149 coins. Types outside 1 to 6 add nothing, but _post
    /// still runs.
    /// </summary>
    public void OpenBox()
    {
        gameManager.sfxs[2].Play();
        WinBox.SetActive(false);
        if(indx == 1)
        {
            WinCoin.SetActive(true);
            ac_coin.SetTrigger("coin");
            int x = Random.Range(50, 150);
            coinText.text = "x" + x.ToString();
            gameManager.coin += x;
        }
        if (indx == 2)
        {
            // Boxes 2 and 3 also report to the quests component on this object, with arguments (1,
            // 20) and (2, 20).
            GetComponent<quests>().addCount(1, 20);
            WinCoin.SetActive(true);
            ac_coin.SetTrigger("coin");
            int x = Random.Range(600, 1100);
            coinText.text = "x" + x.ToString();
            gameManager.coin += x;
        }
        if (indx == 3)
        {
            GetComponent<quests>().addCount(2, 20);
            WinCoin.SetActive(true);
            ac_coin.SetTrigger("coin");
            int x = Random.Range(1000, 4000);
            coinText.text = "x" + x.ToString();
            gameManager.coin += x;
        }
        if (indx == 4)
        {
            WinCoin.SetActive(true);
            ac_coin.SetTrigger("coin");
            int x = Random.Range(100, 300);
            coinText.text = "x" + x.ToString();
            gameManager.coin += x;
        }
        if (indx == 5)
        {
            WinCoin.SetActive(true);
            ac_coin.SetTrigger("coin");
            int x = Random.Range(300, 600);
            coinText.text = "x" + x.ToString();
            gameManager.coin += x;
        }
        if (indx == 6)
        {
            WinCoin.SetActive(true);
            ac_coin.SetTrigger("coin");
            int x = Random.Range(500, 1000);
            coinText.text = "x" + x.ToString();
            gameManager.coin += x;
        }

        gameManager._post();
    }

    /// <summary>
    /// Hides the coin panel and grants gems for indx; for box 2, Random.Range(2, 7) gives 2 to 6
    /// gems. _post runs in every case.
    /// </summary>
    public void OpenGem()
    {
        WinCoin.SetActive(false);
        if (indx == 1)
        {
            
            // Box 1 gives 1 to 4 gems only when res is 1, a 1 in 10 chance. Otherwise the sequence
            // ends early through showRecom and the free cooldown starts.
            int res = Random.Range(0, 10);
            if (res == 1)
            {
                WinGem.SetActive(true);
                ac_gem.SetTrigger("gem");
                int x = Random.Range(1, 5);
                gemText.text = "x" + x.ToString();
                gameManager.gem += x;
                gameManager.sfxs[1].Play();
            }
            else
            {
                showRecom();
                StartCoroutine(enabledFree());
            }
        }
        if (indx == 2)
        {
            gameManager.sfxs[1].Play();
            WinGem.SetActive(true);
            ac_gem.SetTrigger("gem");
            int x = Random.Range(2, 7);
            gemText.text = "x" + x.ToString();

            gameManager.gem += x;
        }
        if (indx == 3)
        {
            gameManager.sfxs[1].Play();
            WinGem.SetActive(true);
            ac_gem.SetTrigger("gem");
            int x = Random.Range(10, 120);
            gemText.text = "x" + x.ToString();
            gameManager.gem += x;
        }
        if (indx == 4)
        {
            gameManager.sfxs[1].Play();
            WinGem.SetActive(true);
            ac_gem.SetTrigger("gem");
            int x = Random.Range(1, 10);
            gemText.text = "x" + x.ToString();
            gameManager.gem += x;
        }
        if (indx == 5)
        {
            gameManager.sfxs[1].Play();
            WinGem.SetActive(true);
            ac_gem.SetTrigger("gem");
            int x = Random.Range(10, 100);
            gemText.text = "x" + x.ToString();
            gameManager.gem += x;
        }
        if (indx == 6)
        {
            gameManager.sfxs[1].Play();
            WinGem.SetActive(true);
            ac_gem.SetTrigger("gem");
            int x = Random.Range(100, 300);
            gemText.text = "x" + x.ToString();
            gameManager.gem += x;
        }
        gameManager._post();
    }

    /// <summary>
    /// Box 1 has no card: it ends through showRecom and starts the cooldown. Every other type shows
    /// a card picked by CardGenerator.
    /// </summary>
    public void OpenCard()
    {
        
        if(indx == 1)
        {
            showRecom();
            StartCoroutine(enabledFree());
        }
        if (indx == 2)
        {
            gameManager.sfxs[4].Play();
            WinCard.SetActive(true);
            ac_card.SetTrigger("card");
            CardGenerator();
        }
        // Types 3 to 6 behave like type 2 here; they differ only in CardGenerator's ranges.
        if(indx == 3 || indx == 4 || indx == 5 || indx == 6)
        {
            gameManager.sfxs[4].Play();
            WinCard.SetActive(true);
            ac_card.SetTrigger("card");
            CardGenerator();
        }

        
        gameManager._post();
    }

    /// <summary>
    /// Picks a hero index for indx and adds one copy of that hero. The ranges exclude their upper
    /// end, so box 3 draws 14 to 17 and box 2 any of 0 to 17. The shown sprite and the counted hero
    /// are both picked by randCard, so inv.heroes needs at least 18 sprites in the same order as
    /// the switch cases.
    /// </summary>
    public void CardGenerator()
    {
        if(indx == 2)
        {
            randCard = Random.Range(0, 18);
        }else 
        if (indx == 3)
        {
            randCard = Random.Range(14, 18);
        }
        else
        if (indx == 4)
        {
            randCard = Random.Range(0, 15);
        }
        else
        if (indx == 5)
        {
            randCard = Random.Range(10, 16);
        }
        else
        if (indx == 6)
        {
            randCard = Random.Range(12, 18);
        }
        imgCard.sprite = inv.heroes[randCard];
        nameCard.text = inv.heroes[randCard].name;
        // Maps the index to the name passed to AddCountHero; any index outside 0 to 17 adds
        // nothing.
        switch(randCard)
        {
            default:
                break;
            case 0:
                inv.AddCountHero("Shelly");
                break;
            case 1:
                inv.AddCountHero("Nita");
                break;
            case 2:
                inv.AddCountHero("Colt");
                break;
            case 3:
                inv.AddCountHero("Bull");
                break;
            case 4:
                inv.AddCountHero("Jessie");
                break;
            case 5:
                inv.AddCountHero("Brock");
                break;
            case 6:
                inv.AddCountHero("Dynamike");
                break;
            case 7:
                inv.AddCountHero("Bo");
                break;
            case 8:
                inv.AddCountHero("El Primo");
                break;
            case 9:
                inv.AddCountHero("Barley");
                break;
            case 10:
                inv.AddCountHero("Poco");
                break;
            case 11:
                inv.AddCountHero("Ricochet");
                break;
            case 12:
                inv.AddCountHero("Darryl");
                break;
            case 13:
                inv.AddCountHero("Piper");
                break;
            case 14:
                inv.AddCountHero("Pam");
                break;
            case 15:
                inv.AddCountHero("Mortis");
                break;
            case 16:
                inv.AddCountHero("Tara");
                break;
            case 17:
                inv.AddCountHero("Spike");
                break;
        }
    }

    /// <summary>
    /// Closes the sequence, or for boxes 4 to 6 swaps the current card for a new one until
    /// cardsOpened reaches indx. Boxes 1 to 3 always close on the first call.
    /// </summary>
    public void End()
    {
        if (indx == 4 || indx == 5 || indx == 6)
        {
            // cardsOpened counts from 0. For box 4, End calls one to four each add a card, raising
            // the count to 4, so five cards appear in all and the fifth call closes.
            if (cardsOpened == indx)
            {
                gameManager.sfxs[0].Play();
                Optimize[0].SetActive(true);
                Optimize[1].SetActive(true);
                Optimize[2].SetActive(true);
                WinGem.SetActive(false);
                WinCard.SetActive(false);
                WinCoin.SetActive(false);
                Particle.SetActive(false);

                cardsOpened = 0;
            }
            else
            {
                WinCard.SetActive(false);
                OpenCard();
                cardsOpened++;
            }
        }
        else
        {
            // Boxes 1 to 3 give experience, e.g. 5 to 14 for box 1 and 25 to 49 for box 3.
            if (indx == 1)
            {
                gameManager.AddExp(Random.Range(5, 15));
            }
            else
            if (indx == 2)
            {
                gameManager.AddExp(Random.Range(10, 30));
            }
            else
            if (indx == 3)
            {
                gameManager.AddExp(Random.Range(25, 50));
            }

            // Restores sfxs[0] and the three Optimize objects and hides every reward panel.
            gameManager.sfxs[0].Play();
            Optimize[0].SetActive(true);
            Optimize[1].SetActive(true);
            Optimize[2].SetActive(true);
            WinGem.SetActive(false);
            WinCard.SetActive(false);
            WinCoin.SetActive(false);
            Particle.SetActive(false);
        }

        // Level data is posted on every End call, including the calls that only open another card.
        gameManager.lvl_post();
    }

    /// <summary>
    /// Ends the sequence, first showing an interstitial when res is 1, a 1 in 4 chance; the ads
    /// component shows it only if one is loaded.
    /// </summary>
    public void showRecom()
    {
        int res = Random.Range(0, 4);
        if(res == 1)
        {
            ads.showIntersitial();
            End();
        }
        else
        {
            End();
        }
    }

    /// <summary>
    /// Cooldown for box 1: greys the free button and counts 5 down to 1, once a second. After the
    /// last second it hides the clock, shows "Free", restores the white colour and sets enablefree
    /// again, about five seconds in all.
    /// </summary>
    IEnumerator enabledFree()
    {
        enablefree = false;
        clockImg.SetActive(true);
        buttonFree.GetComponent<Image>().color = new Color32(66,66,66,255);
        for (int i = 5; i > 0; i--)
        {
            FreeText.text = i.ToString();
            yield return new WaitForSeconds(1);
            if(i == 1)
            {
                clockImg.SetActive(false);
                FreeText.text = "Free";
                StopCoroutine("enabledFree");
                enablefree = true;
                    buttonFree.GetComponent<Image>().color = new Color32(255,255,255,255);
            }
        
        }
    }
}
