/*
 * Destroys its own object on the first frame that isActive is false.
 */
using UnityEngine;

public class GodLightCircle : MonoBehaviour 
{
    public bool isActive = true;
    public void Update()
    {
        if (!isActive)
            KillThisBonus();
    }

    private void KillThisBonus()
    {
        Destroy(gameObject);
    }
}
