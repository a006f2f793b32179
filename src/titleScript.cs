/*
 * Creates one copy of the assigned logo object when the scene starts.
 */
using UnityEngine;

[System.Serializable]
public class titleScript : MonoBehaviour
{
  public GameObject logo;
  public GameObject playButton;
  public GameObject helpButton;
  GameObject PlaySprite;
  GameObject HelpSprite;


  public virtual void Start()
  {
    Instantiate(logo);
  }
}
