/*
 * Plays sound effects requested from elsewhere through static flags. Any code sets a flag, and on
 * the next Update this component plays the matching AudioSource and clears the flag. Repeated
 * requests in one frame therefore give a single playback.
 */
using UnityEngine;

[System.Serializable]
public class soundPlayer : MonoBehaviour
{
  public AudioSource hit1;
  public AudioSource hit2;
  public AudioSource hit3;
  public AudioSource hit4;
  public AudioSource maxShot;
  public AudioSource HitCastle;

  /// <summary>
  /// The flags are static, so they are shared by every soundPlayer instance. If several instances
  /// exist, whichever one updates first in a frame plays the sound and clears it for the rest.
  /// </summary>
  [System.NonSerialized]
  public static bool enemy1Play = false;

  [System.NonSerialized]
  public static bool enemy2Play = false;

  [System.NonSerialized]
  public static bool enemy3Play = false;

  [System.NonSerialized]
  public static bool enemy4Play = false;

  [System.NonSerialized]
  public static bool maxShotPlay = false;

  [System.NonSerialized]
  public static bool hitCastle = false;

 
  public virtual void Start()
  {
  }

  
  public virtual void Update()
  {
    if (enemy1Play == true) {
      hit1.Play();
      enemy1Play = false;
    }
    if (enemy2Play == true) {
      hit2.Play();
      enemy2Play = false;
    }
    if (enemy3Play == true) {
      hit3.Play();
      enemy3Play = false;
    }
    if (enemy4Play == true) {
      hit4.Play();
      enemy4Play = false;
    }
    if (maxShotPlay == true) {
      maxShot.Play();
      maxShotPlay = false;
    }
    if (hitCastle == true) {
      HitCastle.Play();
      hitCastle = false;
    }
  }
}
