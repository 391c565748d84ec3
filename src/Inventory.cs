/*
 * Tracks how many copies of each of 18 heroes the player owns, indexed 0 to 17 across the heroes
 * sprites, countText labels and count array. Each count is stored in PlayerPrefs under the
 * matching sprite's name. Start takes the GameManager from the same GameObject and loads the
 * counts. AddCountHero is called by caught hero buttons to add one copy. SellHero opens a sell
 * window and stores the chosen index and total price, and Sell then pays that price into
 * GameManager's coins and clears the stack. Both the counts and the coins are saved afterwards.
 */
using UnityEngine;
using UnityEngine.UI;

public class Inventory : MonoBehaviour
{
    public Text[] countText;
    /// <summary>
    /// Sprite names double as PlayerPrefs keys and as the names matched in AddCountHero, so
    /// renaming a sprite detaches its saved count.
    /// </summary>
    public Sprite[] heroes;
    public Sprite[] head_heroes;
    GameManager manager;
    /// <summary>
    /// Must hold at least 18 entries, like heroes and countText, because every loop here runs to
    /// index 17.
    /// </summary>
    public int[] count;

    public GameObject SellWindow;
    public Text captionS;
    public Text PriceT;
    public Text CountT;
    public Image ImageS;

    /// <summary>
    /// pricetoSell and sellIndex are set by SellHero and read by Sell; Sell acts on whichever hero
    /// the window was last opened for.
    /// </summary>
    int pricetoSell;
    int sellIndex; 
    /// <summary>
    /// Writes all 18 counts, then redraws every label: owned heroes get a green tint and heroes
    /// with a count of zero a red one.
    /// </summary>
    public void _save()
    {
        for (int m = 0; m <= 17; m++)
        {
            PlayerPrefs.SetInt(heroes[m].name, count[m]);
            
        }
        for (int x = 0; x <= 17; x++)
        {
            countText[x].text = "x " + count[x].ToString();
            if (count[x] > 0)
            {
                countText[x].color = new Color32(200, 255, 165, 255);
            }
            else
            {
                countText[x].color = new Color32(255, 169, 169, 255);
            }
        }
    }

    /// <summary>
    /// Same as _save but reads the counts instead; a hero with no stored key gets 0.
    /// </summary>
    public void _get()
    {
        for (int m = 0; m <= 17; m++)
        {
            count[m] = PlayerPrefs.GetInt(heroes[m].name);
            
        }
        for (int x = 0; x <= 17; x++)
        {
            countText[x].text = "x " + count[x].ToString();
            if (count[x] > 0)
            {
                countText[x].color = new Color32(200, 255, 165, 255);
            }
            else
            {
                countText[x].color = new Color32(255, 169, 169, 255);
            }
        }
    }

    /// <summary>
    /// Adds one copy to the hero whose sprite name equals name; if no sprite matches, nothing
    /// changes.
    /// </summary>
    public void AddCountHero(string name)
    {
        for (int m = 0; m <= 17; m++)
        {
            
            if (name == heroes[m].name)
            {
                // The post-increment passes the old count to SetInt, and the _save call right
                // after stores the incremented value for every hero.
                PlayerPrefs.SetInt(name, count[m]++);
                _save();
            }
        }
    }

    /// <summary>
    /// Opens the sell window only when the hero is owned. The price per copy depends on the index:
    /// 300 for 0 to 6, 400 for 7 to 9, 500 for 10 and 11, 600 for 12 and 13, 700 for 14 and 15, and
    /// 800 for 16 and 17. For example, 3 copies of hero 8 give 3 * 400 = 1200.
    /// </summary>
    public void SellHero(int index)
    {
        manager.sfxs[5].Play();
        sellIndex = index;
        // The caption is set even when the count is zero, but then the window stays closed and
        // pricetoSell keeps its previous value.
        captionS.text = "Sell " + heroes[index].name;
        switch (index)
        {
            case 0:
                if(count[index] > 0)
                {
                    SellWindow.SetActive(true);
                    pricetoSell = count[index] * 300;
                    CountT.text = "x " + count[index].ToString();
                    ImageS.sprite = heroes[index];
                    PriceT.text = pricetoSell.ToString();
                }
                break;

            case 1:
                if (count[index] > 0)
                {
                    SellWindow.SetActive(true);
                    pricetoSell = count[index] * 300;
                    CountT.text = "x " + count[index].ToString();
                    ImageS.sprite = heroes[index];
                    PriceT.text = pricetoSell.ToString();
                }
                    break;

            case 2:
                if (count[index] > 0)
                {
                    SellWindow.SetActive(true);
                    pricetoSell = count[index] * 300;
                    CountT.text = "x " + count[index].ToString();
                    ImageS.sprite = heroes[index];
                    PriceT.text = pricetoSell.ToString();
                }
                break;

            case 3:
                if (count[index] > 0)
                {
                    SellWindow.SetActive(true);
                    pricetoSell = count[index] * 300;
                    CountT.text = "x " + count[index].ToString();
                    ImageS.sprite = heroes[index];
                    PriceT.text = pricetoSell.ToString();
                }
                break;

            case 4:
                if (count[index] > 0)
                {
                    SellWindow.SetActive(true);
                    pricetoSell = count[index] * 300;
                    CountT.text = "x " + count[index].ToString();
                    ImageS.sprite = heroes[index];
                    PriceT.text = pricetoSell.ToString();
                }
                break;

            case 5:
                if (count[index] > 0)
                {
                    SellWindow.SetActive(true);
                    pricetoSell = count[index] * 300;
                    CountT.text = "x " + count[index].ToString();
                    ImageS.sprite = heroes[index];
                    PriceT.text = pricetoSell.ToString();
                }
                break;

            case 6:
                if (count[index] > 0)
                {
                    SellWindow.SetActive(true);
                    pricetoSell = count[index] * 300;
                    
                    CountT.text = "x " + count[index].ToString();
                    ImageS.sprite = heroes[index];
                    PriceT.text = pricetoSell.ToString();
                }
                break;

            case 7:
                if (count[index] > 0)
                {
                    SellWindow.SetActive(true);
                    pricetoSell = count[index] * 400;
                    CountT.text = "x " + count[index].ToString();
                    ImageS.sprite = heroes[index];
                    PriceT.text = pricetoSell.ToString();
                }
                break;

            case 8:
                if (count[index] > 0)
                {
                    SellWindow.SetActive(true);
                    pricetoSell = count[index] * 400;
                    CountT.text = "x " + count[index].ToString();
                    ImageS.sprite = heroes[index];
                    PriceT.text = pricetoSell.ToString();
                }
                break;

            case 9:
                if (count[index] > 0)
                {
                    SellWindow.SetActive(true);
                    pricetoSell = count[index] * 400;
                    CountT.text = "x " + count[index].ToString();
                    ImageS.sprite = heroes[index];
                    PriceT.text = pricetoSell.ToString();
                }
                break;

            case 10:
                if (count[index] > 0)
                {
                    SellWindow.SetActive(true);
                    pricetoSell = count[index] * 500;
                    CountT.text = "x " + count[index].ToString();
                    ImageS.sprite = heroes[index];
                    PriceT.text = pricetoSell.ToString();
                }
                break;

            case 11:
                if (count[index] > 0)
                {
                    SellWindow.SetActive(true);
                    pricetoSell = count[index] * 500;
                    CountT.text = "x " + count[index].ToString();
                    ImageS.sprite = heroes[index];
                    PriceT.text = pricetoSell.ToString();
                }
                break;

            case 12:
                if (count[index] > 0)
                {
                    
                    SellWindow.SetActive(true);
                    pricetoSell = count[index] * 600;
                    CountT.text = "x " + count[index].ToString();
                    ImageS.sprite = heroes[index];
                    PriceT.text = pricetoSell.ToString();
                }
                break;

            case 13:
                if (count[index] > 0)
                {
                    SellWindow.SetActive(true);
                    pricetoSell = count[index] * 600;
                    CountT.text = "x " + count[index].ToString();
                    ImageS.sprite = heroes[index];
                    PriceT.text = pricetoSell.ToString();
                }
                break;

            case 14:
                if (count[index] > 0)
                {
                    SellWindow.SetActive(true);
                    pricetoSell = count[index] * 700;
                    CountT.text = "x " + count[index].ToString();
                    ImageS.sprite = heroes[index];
                    PriceT.text = pricetoSell.ToString();
                }
                break;

            case 15:
                if (count[index] > 0)
                {
                    SellWindow.SetActive(true);
                    pricetoSell = count[index] * 700;
                    CountT.text = "x " + count[index].ToString();
                    ImageS.sprite = heroes[index];
                    PriceT.text = pricetoSell.ToString();
                }
                break;

            case 16:
                if (count[index] > 0)
                {
                    SellWindow.SetActive(true);
                    pricetoSell = count[index] * 800;
                    CountT.text = "x " + count[index].ToString();
                    ImageS.sprite = heroes[index];
                    PriceT.text = pricetoSell.ToString();
                }
                break;

            case 17:
                if (count[index] > 0)
                {
                    SellWindow.SetActive(true);
                    pricetoSell = count[index] * 800;
                    CountT.text = "x " + count[index].ToString();
                    ImageS.sprite = heroes[index];
                    PriceT.text = pricetoSell.ToString();
                }
                break;
        }
    }

    /// <summary>
    /// Sells the whole stack at the price computed by SellHero.
    /// </summary>
    public void Sell()
    {
        manager.sfxs[5].Play();
        manager.sfxs[3].Play();
        SellWindow.SetActive(false);
        // Coins are added before the count is cleared, and manager._post and _save then persist
        // both sides of the sale.
        manager.coin += pricetoSell;
        count[sellIndex] = 0;
        manager._post();
        _save();
    }
    // Start is called before the first frame update
    void Start()
    {
        // The GameManager is looked up on this same GameObject, so SellHero and Sell depend on
        // Start having run first.
        manager = this.gameObject.GetComponent<GameManager>();
        _get();
    }
    
}
