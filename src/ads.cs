/*
 * Initialises Appodeal for interstitial and non-skippable video ads and hands out rewards tied to
 * the video. showReward credits one of five rewards, chosen by id, as soon as a video is reported
 * loaded, disables the five reward buttons, then shows the video. returnBtns re-enables the
 * buttons a second later. showIntersitial shows an interstitial only when one is loaded.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using AppodealAds.Unity.Api;
using AppodealAds.Unity.Common;
public class ads : MonoBehaviour
{

	public GameManager gameManager;
	public coinFlip coinflip;
	public int index;
	public GameObject btn;
	public GameObject btnCoin;
	public GameObject btnAddChance;
	public GameObject btnAddTime;
	public GameObject btnMagicGem;
	void Start()
	{
		string appKey = "YOUR_APPODEAL_APP_KEY";
		Appodeal.disableLocationPermissionCheck();
		Appodeal.initialize(appKey, Appodeal.INTERSTITIAL | Appodeal.NON_SKIPPABLE_VIDEO);
	}

	/// <summary>
	/// Ids 1 to 5 give 1200 coins, 20 gems, one flipChance, two timeLeft and 5 magic gems. Any
	/// other id, or no loaded video, credits nothing, but returnBtns and show still run.
	/// </summary>
	public void showReward(int id)
	{
		index = id;

		if (Appodeal.isLoaded(Appodeal.NON_SKIPPABLE_VIDEO))
		{
			btn.GetComponent<Button>().interactable = false;
			btnCoin.GetComponent<Button>().interactable = false;
			btnAddChance.GetComponent<Button>().interactable = false;
			btnAddTime.GetComponent<Button>().interactable = false;
			btnMagicGem.GetComponent<Button>().interactable = false;

			if (index == 1)
			{
				gameManager.coin += 1200;
				gameManager._post();
			}
			else
			{
				if (index == 2)
				{
					gameManager.gem += 20;
					gameManager._post();
				}
				else
				{
					if (index == 3)
					{
						// PlayerPrefs.GetInt returns 0 for a missing key, so the first grant
						// stores 1.
						PlayerPrefs.SetInt("flipChance", PlayerPrefs.GetInt("flipChance") + 1);
						coinflip.getChance();
					}
					else
					{
						if (index == 4)
						{
							PlayerPrefs.SetInt("timeLeft", PlayerPrefs.GetInt("timeLeft") + 2);
							GetComponent<CatchIt>().getTime();
						}
						else
						{
							if (index == 5)
							{
								gameManager.magicGem += 5;
								gameManager.postMagicGem();
							}
						}
					}
				}
			}
		}

		StartCoroutine("returnBtns");
		Appodeal.show(Appodeal.NON_SKIPPABLE_VIDEO);
		print(index);
	}

	IEnumerator returnBtns()
	{
		yield return new WaitForSeconds(1f);
		btn.GetComponent<Button>().interactable = true;
		btnCoin.GetComponent<Button>().interactable = true;
		btnAddChance.GetComponent<Button>().interactable = true;
		btnAddTime.GetComponent<Button>().interactable = true;
		btnMagicGem.GetComponent<Button>().interactable = true;
	}


	public void showIntersitial()
	{
		if (Appodeal.isLoaded(Appodeal.INTERSTITIAL))
		{
			Appodeal.show(Appodeal.INTERSTITIAL);
		}
	}

}
