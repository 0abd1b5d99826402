/*
 * Handles the lightning ability. With zombies present, StartAction sends LightningHit to the
 * ZombieSimple zombie lowest on screen. With no zombies, it starts the cloud animation at a random
 * spot. Either way StopLightning is scheduled to reach every zombie after lightningWorkInSecs, and
 * the sound plays. LightingStrike and HideLightning show and hide the bolt sprite at the stored
 * position.
 */
using UnityEngine;

public class LightningController : MonoBehaviour 
{
    private const float LIGHTNING_Y_OFFSET = -1.7f;
    private Vector2 _zombiePos;

    private Transform _lightning;

    public float lightningWorkInSecs = 6f;

    private Animator _animator;

    private Vector2 _lightningOffset;

    
	// Use this for initialization
	private void Start () 
    {
        _lightning = transform.FindChild("Cloud_lightning");
        _animator = GetComponent<Animator>();

        _lightningOffset = new Vector3(0, LIGHTNING_Y_OFFSET);
	}

    public void StartAction()
    {
        bool isZombieExist = HitNearestZombie();

        if (isZombieExist)
            GetComponent<AudioSource>().Play();
    }

    private bool HitNearestZombie()
    {
        var zombies = GameObject.FindGameObjectsWithTag("Zombie");

        if (zombies.Length > 0)
        {
            // Starting at 100 makes this a ceiling: only zombies below y 100 can win. If none
            // qualifies, index stays 0 and the first zombie found is hit, whatever its name.
            float lowest = 100F;
            int index = 0;

            for (int i = 0; i < zombies.Length; i++)
            {
                    if (!zombies[i].name.Equals("ZombieSimple(Clone)") && !zombies[i].name.Equals("ZombieSimple"))
                        continue;

                float currentLowest = zombies[i].transform.position.y;

                if (currentLowest >= lowest) continue;

                lowest = currentLowest;
                index = i;
            }

            zombies[index].SendMessage("LightningHit");
        }

        else
        {
            SetEnemyPosition(new Vector2(Random.Range(-3f, 3f), Random.Range(1f, -3f)));

        }

        Invoke("StopLightning", lightningWorkInSecs);
        // Both branches return true, so StartAction plays the sound whenever it runs.
        return true;
    }

    public void SetEnemyPosition(Vector2 zombiePos)
    {
        _animator.SetTrigger("Start");

        _zombiePos = zombiePos;
    }

    private void StopLightning()
    {
        GameObject[] zombies = GameObject.FindGameObjectsWithTag("Zombie");
        foreach (var zombie in zombies)
        {
            zombie.SendMessage("StopLightning");
        }
    }
   
    

    public void LightingStrike()
    {
        // Subtracting the offset (0, -1.7) raises the bolt. A stored position of (1, -2) places it
        // at (1, -0.3).
        _lightning.transform.position = _zombiePos - _lightningOffset;
        _lightning.GetComponent<SpriteRenderer>().enabled = true;
    }
  
    public void HideLightning()
    {
        _lightning.transform.position = Vector2.zero;
        _lightning.GetComponent<SpriteRenderer>().enabled = false;
    }
}
