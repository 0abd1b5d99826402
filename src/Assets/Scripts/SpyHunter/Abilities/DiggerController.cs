/*
 * Counts the remaining diggers, starting from one. When a kill brings the count to zero or below,
 * GameData.GameOver on $GameController runs 1.5 s later.
 */
using UnityEngine;

public class DiggerController : MonoBehaviour 
{
    private int diggersCount = 1;

    public void KillOneDigger()
    {
        diggersCount--;

        if(diggersCount <= 0)
            Invoke("GameOver", 1.5f);
    }

    private void GameOver()
    {
        GameObject.Find("$GameController").GetComponent<GameData>().GameOver();
    }

    private void HideOneHead()
    {
        
    }
}
