/*
 * Holds the account form's input fields, email label and mail panel.
 */
using UnityEngine;
using UnityEngine.UI;

public partial class accountManager : MonoBehaviour
{
   public InputField login;
    public InputField pass;

    public Text email;

    public GameObject mailPan;

  

  
}
