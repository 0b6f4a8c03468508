/*
 * Exposes one method that plays the assigned drift audio source.
 */
using UnityEngine;

public class playDrift : MonoBehaviour
{
    [SerializeField] AudioSource drift;
    public void playedDrift(){
        drift.Play();
    }
}
