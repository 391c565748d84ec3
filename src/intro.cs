/*
 * Shows an install offer that grants 10 gems once. The "install" flag in PlayerPrefs records that
 * it was taken, so the bonus text and image stay hidden on later runs.
 */
using UnityEngine;
using UnityEngine.UI;

public class intro : MonoBehaviour
{
    public GameObject img;
    bool installed;
    public GameManager m;
    public Text texts;
    // Start is called before the first frame update
    void Start()
    {
        // A missing key reads as 0, so a fresh save counts as not yet installed.
        if(PlayerPrefs.GetInt("install") == 0)
        {
            installed = false;
            texts.text = "Install Now!  <color=lime>+10</color>";
        }
        else
        {
            texts.text = "Install Now!";
            img.SetActive(false);
            installed = true;
        }
    }

    /// <summary>
    /// The installed check limits the gem grant to once; after that the flag persists and the
    /// method does nothing.
    /// </summary>
    public void Install()
    {
        if(!installed)
        {
           
            m.gem += 10;
            m._post();

            
            PlayerPrefs.SetInt("install", 1);
            texts.text = "Install Now!";
            installed = true;
        }
    }
}
