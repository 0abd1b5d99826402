/*
 * Every 0.1 s, re-sorts zombie sprites so that, among tagged zombies on the same side of x = 0, a
 * zombie higher on screen draws behind the nearest one below it. The coroutine runs for the life
 * of the component and compares every pair of zombies on each pass.
 */
using UnityEngine;
using System.Collections;

public class ZombieLayerController : MonoBehaviour
{
    void Start()
    {
        StartCoroutine(SortingCoroutine());
    }
    private IEnumerator SortingCoroutine()
    {
        while (true) 
        {
            LayerSorter();
            yield return new WaitForSeconds(0.1f);
        }
    }
    private void LayerSorter()
    {
        GameObject[] zombieObjects = GameObject.FindGameObjectsWithTag("Zombie");

        GameObject belowZombieObject = null;

        foreach(GameObject firstZombie in zombieObjects)
        {
            foreach(GameObject secondZombie in zombieObjects)
            {
                if (firstZombie.gameObject == secondZombie.gameObject)
                    continue;

                bool firstZombieIsRightSide = firstZombie.transform.position.x < 0;
                bool secondZombieIsRightSide = secondZombie.transform.position.x < 0;

                if ((firstZombieIsRightSide && secondZombieIsRightSide) ||
                    (!firstZombieIsRightSide && !secondZombieIsRightSide))
                {
                    // Keeps the highest zombie still below the first: with the first at y 3 and
                    // others at 1 then 2, the pick moves from 1 to 2, and equal heights go to the
                    // later one.
                    if (firstZombie.transform.position.y > secondZombie.transform.position.y)   //first behind second
                    {
                        if (belowZombieObject == null)
                        {
                            belowZombieObject = secondZombie;
                        }
                        else
                        {
                            if (secondZombie.transform.position.y >= belowZombieObject.transform.position.y)   //if second is closer below first than current
                            {
                                belowZombieObject = secondZombie;
                            }
                        }
                    }
                }
            }

            if (belowZombieObject != null)
            {
                try
                {
                    // Only the first sprite of the zombie below sets the order; all sprites of the
                    // first zombie get one less, and a zombie with nobody below keeps its order.
                    foreach (SpriteRenderer belowSprite in belowZombieObject.GetComponentsInChildren<SpriteRenderer>())
                    {
                        foreach (SpriteRenderer firstSprite in firstZombie.GetComponentsInChildren<SpriteRenderer>())
                        {
                            firstSprite.sortingOrder = belowSprite.sortingOrder - 1;
                        }
                        break;
                    }
                }
                catch
                {
                    cs_Debug.LogError("Some problem with layers sorting");
                }
            }
            belowZombieObject = null;
        }
    }
}
