/*
 * Destroys its own object on the first frame that kill is true.
 */
using UnityEngine;

public class UfoStrike : MonoBehaviour 
{
    public bool kill;

    void Update()
    {
        if (kill)
            Destroy();
    }

    public void Destroy()
    {
        Destroy(gameObject);
    }
}
