/*
 * Loads the "cannonCastle" scene when this object is clicked.
 */
using UnityEngine;

[System.Serializable]
public class startButton : MonoBehaviour
{


  public virtual void OnMouseDown()
  {
    Application.LoadLevel("cannonCastle");
  }
}
