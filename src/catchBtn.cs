/*
 * Makes a short-lived hero button that destroys itself after 0.4 seconds unless the pointer enters
 * it. On the first pointer entry, it adds one copy of the hero named by its Image sprite to the
 * Inventory on the MainCamera object and plays the "catch" animation. The destroy timer is then
 * reset to one second.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Random = UnityEngine.Random;
using UnityEngine.EventSystems;

public class catchBtn : MonoBehaviour, IPointerEnterHandler
{
    private Inventory Inventory;
    // Start is called before the first frame update
    void Start()
    {
        Inventory = GameObject.FindWithTag("MainCamera").GetComponent<Inventory>();
        // The coroutine is started by name so that StopCoroutine("destroyer") can cancel it later;
        // Unity only stops name-started coroutines by name.
        StartCoroutine("destroyer",0.4f);
        count = 1;
    }

    public IEnumerator destroyer(float time)
    {
        yield return new WaitForSeconds(time);
        Destroy(this.gameObject);

    }

    public void closeMemes()
    {
    }

    int count;
    /// <summary>
    /// count starts at 1 in Start, so the first entry makes it 2 and triggers the catch; later
    /// entries push it past 2 and do nothing, which allows only one catch per button.
    /// </summary>
    public void OnPointerEnter(PointerEventData eventData)
    {
        count++;
        if (count == 2)
        {
            
            Inventory.AddCountHero(GetComponent<Image>().sprite.name);
            // The destroy timer is restarted at one second, presumably to give the catch animation
            // time to play before the object is removed.
            Inventory._save();
            StopCoroutine("destroyer");
            GetComponent<Animator>().SetTrigger("catch");
            StartCoroutine("destroyer", 1f);

        }

        

    }
}
