/*
 * StartGodLight plays the effect's animation and sound. StartAction moves the Light child, found
 * at Start, to x 0 at a random y within positionRangeByY, and ResetPosition puts it back at the
 * world origin.
 */
using UnityEngine;

public class GodLightController : MonoBehaviour 
{
   
    public Vector2 positionRangeByY;
    private Transform _lightChildRef;
	// Use this for initialization
	private void Start ()
    {
        _lightChildRef = transform.FindChild("Light");
	}
	
    public void StartGodLight()
    {
        GetComponent<Animator>().SetTrigger("Start");
        GetComponent<AudioSource>().Play();
    }

    public void StartAction()
    {
        _lightChildRef.transform.position = GeneratePosition();
    }

    public void ResetPosition()
    {
        _lightChildRef.transform.position = Vector2.zero;
    }

    private Vector3 GeneratePosition()
    {
        return new Vector3(0, Random.Range(positionRangeByY.x, positionRangeByY.y));
    }
}
