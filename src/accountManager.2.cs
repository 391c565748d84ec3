using UnityEngine;
using UnityEngine.UI;

public class accountManager : MonoBehaviour
{
   public InputField login;
    public InputField pass;
    public Button[] btns;

    public Text email;

    public GameObject mailPan;

  
    public void logIns()
    {
        for(int m =0; m <= 1; m++)
        {
            btns[m].interactable = false;
        }
    }

  
}
