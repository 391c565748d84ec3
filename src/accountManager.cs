/*
 * Signs the player in against a web server and keeps their coins, gems and level in step with it.
 * logIns checks connectivity and input, then log posts the credentials. The reply decides whether
 * save first uploads the current values for a new account or getCoin loads an existing one
 * directly. getCoin reads coin, gem and level in that order and stops with a message if any reply
 * is not an integer. On success it starts saver, which posts the state and restarts itself after
 * each request. Credentials are kept in PlayerPrefs and cleared by logOut.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public partial class accountManager : MonoBehaviour {

    public GameObject loginPan;
    public GameObject loading_Screen;
    public Text log_text;
    public GameManager gameManager;
    public GameObject wifi;
    /// <summary>
    /// btns[0] is interactable while signed out and btns[1] while signed in; getCoin and logOut
    /// swap them.
    /// </summary>
    public Button[] btns;
    /// <summary>
    /// Set by log on a "yes" or "accounted" reply; cleared on a "yet" reply and by logOut.
    /// </summary>
    public bool inAccount;
    string logPHP = "http://game-server.example/user.php";
  
    /// <summary>
    /// Posts login, coin, gem and lvl to the save endpoint, then reads the account back through
    /// getCoin.
    /// </summary>
    public IEnumerator save()
    {
        var form = new WWWForm();
        form.AddField("login", login.text);
        form.AddField("coin", gameManager.coin);
        form.AddField("gem", gameManager.gem);
        form.AddField("lvl", gameManager.level);
        WWW www = new WWW("http://game-server.example/save.php", form);
        yield return www;
        print(www.text);
        StartCoroutine(getCoin());
    }
  
    /// <summary>
    /// Requires a connection and at least 3 characters in both login and pass; "abc" is accepted.
    /// </summary>
    public void logIns()
    {
        if(Application.internetReachability == NetworkReachability.NotReachable)
        {
            gameManager.showMessage("You are offline!");
        }
        else
        {
            if (login.text.Length >= 3 && pass.text.Length >= 3)
            {
                // Stops saver instances started by name before signing in again.
                StopCoroutine("saver");
                loading_Screen.SetActive(true);
                log_text.text = "Connecting to Server...";
                StartCoroutine(log());
            }
            else
            {
                gameManager.showMessage("Write a name and password longer than 3 characters!");
            }
        }
    }
    
    /// <summary>
    /// Works only when online. It resets coins, gems, level and experience to their starting
    /// values, posts them, clears the stored credentials and reloads scene 0.
    /// </summary>
    public void logOut()
    {
        if (Application.internetReachability != NetworkReachability.NotReachable)
        {
            btns[0].interactable = true;
            btns[1].interactable = false;
            gameManager.coin = 0;
            gameManager.gem = 0;
            gameManager.level = 1;
            gameManager.experience = 0;
            gameManager._post();
            gameManager.lvl_post();
            PlayerPrefs.SetString("lastLogin" ,string.Empty);
            PlayerPrefs.SetString("lastPass", string.Empty);
            gameManager.Login.text = "Player";
            inAccount = false;
            Application.LoadLevel(0);
        }
    }
    

    public IEnumerator log ()
    {
        var form = new WWWForm();
        form.AddField("login", login.text);
        form.AddField("pass", pass.text);
        WWW www = new WWW(logPHP, form);
        yield return www;
        print(www.text);
            if (string.IsNullOrEmpty(www.error))
            {
                if (www.text == "yes")
                {
                    log_text.text = "Creating account...";
                    PlayerPrefs.SetString("lastLogin", login.text);
                    PlayerPrefs.SetString("lastPass", pass.text);
                    StartCoroutine("save");
                    inAccount = true;
                }
                else if (www.text == "accounted")
                {
                    log_text.text = "You have successfully signed in!";
                    PlayerPrefs.SetString("lastLogin", login.text);
                    PlayerPrefs.SetString("lastPass", pass.text);
                    gameManager.Login.text = login.text;
                    StartCoroutine(getCoin());
                    inAccount = true;
                }
                else if (www.text == "yet")
                {
                    loading_Screen.SetActive(false);
                    gameManager.showMessage("Wrong password or such an account already exists!");
                    inAccount = false;
                }
            } else
            {
            loading_Screen.SetActive(false);
            gameManager.showMessage(www.error);
        }
    }

    /// <summary>
    /// Background loop: it posts the current state and sets the wifi indicator from reachability
    /// after each request. It then starts itself again by name, so it runs until
    /// StopCoroutine("saver") stops it.
    /// </summary>
    IEnumerator saver()
    {
        var form = new WWWForm();
        form.AddField("login", login.text);
        form.AddField("coin", gameManager.coin);
        form.AddField("gem", gameManager.gem);
        form.AddField("lvl", gameManager.level);
        WWW www = new WWW("http://game-server.example/save.php", form);
        yield return www;

        if(Application.internetReachability == NetworkReachability.NotReachable)
        {
            wifi.SetActive(true);
        }
        else
        {
            wifi.SetActive(false);
        }

        StartCoroutine("saver");
    }



    /// <summary>
    /// Reads three per-user text files one after another. Each reply must pass loaded before
    /// int.Parse, so the parse cannot throw. btns and the login panel change only after all three
    /// succeed.
    /// </summary>
    public IEnumerator getCoin()
    {
        WWW www = new WWW("http://game-server.example/" + login.text + "/coin.txt");
        yield return www;
        if (!loaded(www)) yield break;
        gameManager.coin = int.Parse(www.text);

        www = new WWW("http://game-server.example/" + login.text + "/gem.txt");
        yield return www;
        if (!loaded(www)) yield break;
        gameManager.gem = int.Parse(www.text);

        www = new WWW("http://game-server.example/" + login.text + "/lvl.txt");
        yield return www;
        if (!loaded(www)) yield break;
        btns[0].interactable = false;
        btns[1].interactable = true;
        gameManager.level = int.Parse(www.text);
        gameManager.Login.text = login.text;
        gameManager._post();
        gameManager.lvl_post();
        loading_Screen.SetActive(false);
        loginPan.SetActive(false);
        gameManager.showMessage("Welcome <color=cyan> " + login.text + "</color>");
        // The periodic save starts only after a full successful load.
        StartCoroutine(saver());

    }

    /// <summary>
    /// True only when the response text is an integer, e.g. "250"; otherwise it hides the loading
    /// screen and shows an error.
    /// </summary>
    bool loaded(WWW www)
    {
        if (int.TryParse(www.text, out _)) return true;
        loading_Screen.SetActive(false);
        gameManager.showMessage("Could not load the account!");
        return false;
    }
}
