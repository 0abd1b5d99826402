/*
 * Turns the first new touch that hits an object on the Zombie layer into a Kicked message sent to
 * that object.
 */
using UnityEngine;

public class ZombieInput : InputGlobal 
{
    private int _layerMask;
    private GameData _gameData;

    void Start() 
    {
        _layerMask = 1 << LayerMask.NameToLayer("Zombie");

        _gameData = GameObject.Find("$GameController").GetComponent<GameData>();
    }
    void Update() 
    {

        // Returns after the first hit, so at most one zombie is kicked per frame even with several
        // new touches; rays reach 100 units.
        for (int i = 0; i < Input.touchCount; ++i)
        {
            TouchPhase touchPhase = Input.GetTouch(i).phase;

            if (touchPhase == TouchPhase.Began)
            {
                RaycastHit hit;
                if (Physics.Raycast(Camera.main.ScreenPointToRay(Input.GetTouch(i).position),
                    out hit, 100, _layerMask))
                {
                    Tapped(hit.transform.gameObject);
                    return;
                }
            }
        }
    }

    private void Tapped(GameObject gameObj)
    {
        if (gameObj == null)
            return;

        gameObj.SendMessage("Kicked", SendMessageOptions.DontRequireReceiver);
    }

}
