/*
 * Holds references to back button objects and has no behaviour.
 */
using UnityEngine;

public class HelpSrcipt : MonoBehaviour {

    public GameObject backButton;
    public GameObject BackButton;
    GameObject backSprite;

   
}
