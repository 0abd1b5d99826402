/*
 * On StartAction, plays the attached sound and fires the animator's Start trigger.
 */
using UnityEngine;

public class WaveMovement : MonoBehaviour 
{
    public void StartAction()
    {
        GetComponent<AudioSource>().Play();
        GetComponent<Animator>().SetTrigger("Start");
    }
}
