/*
 * Opens and closes panels with a click sound and toggles muting of the shared GameManager clips.
 * Music is clip 0 and sound effects are clips 1 to 7. The GameManager is found on the MainCamera
 * object.
 */
using UnityEngine;
using UnityEngine.UI;

public class options : MonoBehaviour
{
    public GameManager gameManager;
    // Start is called before the first frame update
    void Start()
    {
        gameManager = GameObject.FindWithTag("MainCamera").GetComponent<GameManager>();
    }

    public void showPanel(GameObject panel)
    {
        gameManager.sfxs[5].Play();
        panel.SetActive(true);
    }

    public void hidePanel(GameObject panel)
    {
        gameManager.sfxs[5].Play();
        panel.SetActive(false);
    }
    /// <summary>
    /// Mute states live only in memory and start at 0, so music and sounds are unmuted on every
    /// launch.
    /// </summary>
    int musicMuted;
    public Text musicText;
    /// <summary>
    /// Each call flips the music mute and sets the label to match.
    /// </summary>
    public void musicOF()
    {
        if(musicMuted == 1)
        {
            musicMuted = 0;
            gameManager.sfxs[0].mute = false;
            musicText.text = "On";
        }
        else
        {
            musicMuted = 1;
            gameManager.sfxs[0].mute = true;
            musicText.text = "Off";
        }
    }

    int soundMuted;
    public Text musicTexta;
    /// <summary>
    /// Flips the mute on clips 1 to 7 together; clip 0 is left to musicOF.
    /// </summary>
    public void soundOff()
    {
        if (soundMuted == 1)
        {
            soundMuted = 0;
            gameManager.sfxs[1].mute = false;
            gameManager.sfxs[2].mute = false;
            gameManager.sfxs[3].mute = false;
            gameManager.sfxs[4].mute = false;
            gameManager.sfxs[5].mute = false;
            gameManager.sfxs[6].mute = false;
            gameManager.sfxs[7].mute = false;
            musicTexta.text = "On";
        }
        else
        {
            soundMuted = 1;
            gameManager.sfxs[1].mute = true;
            gameManager.sfxs[2].mute = true;
            gameManager.sfxs[3].mute = true;
            gameManager.sfxs[4].mute = true;
            gameManager.sfxs[5].mute = true;
            gameManager.sfxs[6].mute = true;
            gameManager.sfxs[7].mute = true;
            musicTexta.text = "Off";
        }
    }
}
