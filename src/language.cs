/*
 * Toggles the menu labels between English and Russian and stores the choice in PlayerPrefs under
 * "lang". Start applies the stored language, and each later setLang call switches to the other
 * one.
 */
using UnityEngine;
using UnityEngine.UI;

public class language : MonoBehaviour
{
    public Text shop, brawlers, boxes, news, free, dailyreward, newsTitle;
    public Text[] texts;
    public Text[] lvls;

    /// <summary>
    /// Holds the language to use on the next call, not the one on screen: 0 means English next, 1
    /// means Russian next.
    /// </summary>
    int nextLang;
    // Start is called before the first frame update
    void Start()
    {
        nextLang = PlayerPrefs.GetInt("lang");
        setLang();
    }

    /// <summary>
    /// Applies the language in nextLang and flips it. Stored 0: English shows, nextLang becomes 1
    /// and 0 is saved. The next call shows Russian and saves 1.
    /// </summary>
    public void setLang()
    {
        if(nextLang == 0)
        {
            nextLang = 1;
            shop.text = "Shop";
            brawlers.text = "Brawlers";
            boxes.text = "Boxes";
            news.text = "News";
            free.text = "FREE COINS!";
            dailyreward.text = "Daily Reward";
            texts[0].text = "Options";
            texts[1].text = "Sound Effects";
            texts[2].text = "Music";
            texts[3].text = "Language";
            texts[4].text = "English (US)";
            lvls[0].text = "LEVEL UP!";
            lvls[1].text = "Take";
        }
        else
        {
            nextLang = 0;
            shop.text = "Магазин";
            brawlers.text = "Бравлеры";
            boxes.text = "Сейфы";
            news.text = "Новости";
            free.text = "БЕСПЛАТНЫЕ КОИНЫ!";
            dailyreward.text = "Ежедневная награда";
            texts[0].text = "Настройки";
            texts[1].text = "Звуковые Эффекты";
            texts[2].text = "Музыка";
            texts[3].text = "Язык";
            texts[4].text = "Русский (RU)";
            lvls[0].text = "НОВЫЙ УРОВЕНЬ!";
            lvls[1].text = "Получить";
        }
        // Saves 1 - nextLang, which is the language just shown, so Start restores it on the next
        // launch.
        PlayerPrefs.SetInt("lang", 1 - nextLang);
    }
}
