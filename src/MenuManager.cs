/*
 * Switches between four menu pages by activating one of Menu1 to Menu4 and highlighting its tab
 * button. The tab buttons Menu1b to Menu4b are shown blue when selected and dark otherwise. The
 * current page is kept in page, and Start opens page 2. Each call to ChangePage plays the click
 * sound from the GameManager found on the MainCamera object. It also has about a one-in-ten chance
 * of calling the ads component on this object.
 */
using UnityEngine;
using UnityEngine.UI;

public class MenuManager : MonoBehaviour
{
    public GameObject Menu1;
    public GameObject Menu2;
    public GameObject Menu3;
    public GameObject Menu4;

    public GameObject Menu1b;
    public GameObject Menu2b;
    public GameObject Menu3b;
    public GameObject Menu4b;
    /// <summary>
    /// Starts at 0, so the first ChangePage(2) from Start is not skipped as a repeat.
    /// </summary>
    int page;

    public GameManager gameManager;
    // Start is called before the first frame update
    void Start()
    {
        gameManager = GameObject.FindWithTag("MainCamera").GetComponent<GameManager>();
        ChangePage(2);
    }


    public void ChangePage(int pageIndex)
    {
        // Random.Range with int arguments excludes the maximum, so rand is 0 to 9 and the
        // interstitial call happens on roughly 1 in 10 calls.
        int rand = Random.Range(0, 10);
       if(rand == 2)
        {
            GetComponent<ads>().showIntersitial();
        }
        gameManager.sfxs[5].Play();
        // The ad roll and click sound happen before this check, so tapping the page already open
        // still does both but changes nothing else.
        if(pageIndex == page)
        {
            return;
        }
        // Each of the four blocks below handles one page: the matching page activates its menu,
        // hides the other three and turns its button blue, while every other page only sets that
        // button's inactive color. A value outside 1 to 4 dims all buttons and leaves the menus
        // unchanged.
        page = pageIndex;
        if (page == 1)
        {
            Menu1b.GetComponent<Image>().color = new Color32(51, 102, 255, 255);
            
            Menu1.SetActive(true);
            Menu2.SetActive(false);
            Menu3.SetActive(false);
            Menu4.SetActive(false);

        }
        else
        {
            Menu1b.GetComponent<Image>().color = new Color32(50, 42, 50, 255);
        }

        if (page == 2)
        {
            Menu2b.GetComponent<Image>().color = new Color32(51, 102, 255, 255);
            Menu1.SetActive(false);
            Menu3.SetActive(false);
            Menu4.SetActive(false);
            Menu2.SetActive(true);
        }
        else
        {
            
            // Button 2 uses a slightly different inactive color from the other three.
            Menu2b.GetComponent<Image>().color = new Color32(41, 42, 60, 255);

        }

        if (page == 3)
        {
            Menu3b.GetComponent<Image>().color = new Color32(51, 102, 255, 255);
            Menu1.SetActive(false);
            Menu2.SetActive(false);
            Menu4.SetActive(false);
            Menu3.SetActive(true);

        }
        else
        {
            Menu3b.GetComponent<Image>().color = new Color32(50, 42, 50, 255);
        }

        if (page == 4)
        {
            Menu4b.GetComponent<Image>().color = new Color32(51, 102, 255, 255);
            Menu2.SetActive(false);
            Menu3.SetActive(false);
            Menu1.SetActive(false);
            Menu4.SetActive(true);

        }
        else
        {
            Menu4b.GetComponent<Image>().color = new Color32(50, 42, 50, 255);
        }
    }
}
