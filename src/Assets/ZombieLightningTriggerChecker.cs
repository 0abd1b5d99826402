/*
 * Re-enables this object's collider 0.1 s of frame time after MakeAction; DisableLightningTrigger
 * turns the collider off and stops the countdown.
 */
using UnityEngine;

public class ZombieLightningTriggerChecker : MonoBehaviour
{
    private bool _start = false;
    private float delayTimer = 0.1f; 
    void Update()
    {
        if (_start)
        {
            delayTimer -= Time.deltaTime;
            if (delayTimer <= 0)
                this.collider.enabled = true;
        }
    }
    public void DisableLightningTrigger()
    {
        _start = false;
        this.collider.enabled = false;
    }
    public void MakeAction()
    {
        _start = true;
    }
}
