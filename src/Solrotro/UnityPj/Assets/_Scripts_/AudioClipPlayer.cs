/*
 * Plays three one-shot sound effects through a single AudioSource, using clips and volumes set in
 * the inspector. The static methods let other scripts, such as the ball motor, trigger a sound
 * without holding a reference to this component.
 */
using UnityEngine;

public class AudioClipPlayer : MonoBehaviour {


  ///////////////////////////////////////////////////////////////////////////

  [SerializeField] AudioClip itsMoveStartClip;
  [SerializeField] float     itsMoveStartVolume;

  [SerializeField] AudioClip itsMoveEndClip;
  [SerializeField] float     itsMoveEndVolume;

  [SerializeField] AudioClip itsGameEndClip;
  [SerializeField] float     itsGameEndVolume;

  static AudioClipPlayer itsPlayerInstance;
  static AudioSource     itsAudio;


  ///////////////////////////////////////////////////////////////////////////

  void Awake() {
    itsPlayerInstance = this;
    itsAudio = GetComponent <AudioSource>();
  }


  public static void PlayMoveStart() {
    itsAudio.PlayOneShot (itsPlayerInstance.itsMoveStartClip, itsPlayerInstance.itsMoveStartVolume);
  }


  public static void PlayMoveEnd() {
    itsAudio.PlayOneShot (itsPlayerInstance.itsMoveEndClip, itsPlayerInstance.itsMoveEndVolume);
  }


  public static void PlayGameEnd() {
    itsAudio.PlayOneShot (itsPlayerInstance.itsGameEndClip, itsPlayerInstance.itsGameEndVolume);
  }


}
