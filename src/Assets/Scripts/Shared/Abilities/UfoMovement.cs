/*
 * Drives the UFO laser. Shoot stretches and turns the laser child toward a target, plays its
 * sound, sends KilledByUfo and starts a 0.3 s timer; when the timer runs out, Update hides the
 * laser and clears its rotation. CanShoot allows shots until maxHitCount is reached, and ResetUfo
 * restores the laser and zeroes the count. Start must run first, since it records the laser's
 * original y scale.
 */
using UnityEngine;

public class UfoMovement : MonoBehaviour
{
    private int _currentHitCount;
    public int maxHitCount = 6;

    public Transform laser;

    private float _laserMeterConst;

    private SpriteRenderer _spriteRenderer;

    private Vector3 _laserScaleVector3;

    private float _shootTime = 0.3f;
    private bool _inShoot;

    private float _currentTime;

	// Use this for initialization
	private void Start ()
    {
        _laserMeterConst = laser.localScale.y;

	    _laserScaleVector3 = new Vector3(1, _laserMeterConst, 1);
        _currentTime = _shootTime;

        _spriteRenderer = laser.GetComponent<SpriteRenderer>();
	}
	
	// Update is called once per frame
	private void Update () 
    {
	    if (_inShoot)
	    {
	        _currentTime -= Time.deltaTime;

	        if (_currentTime <= 0)
	        {
	            _currentTime = _shootTime;
                _inShoot = false;
                StopShoot();
	        }
	    }
	}

    public void StartAction()
    {
        GetComponent<AudioSource>().Play();
        GetComponent<Animator>().SetTrigger("Start");
    }

    public bool CanShoot()
    {
        if (_currentHitCount >= maxHitCount)
        {
            return false;
        }
        return true;
    }

    public void Shoot(Transform enemyPos)
    {
        _currentHitCount++;

        _spriteRenderer.enabled = true;

        var distance = Vector3.Distance(transform.position, enemyPos.position);

        _laserScaleVector3.y *= distance;

        laser.localScale = _laserScaleVector3;

        _laserScaleVector3.y = _laserMeterConst;

        var rotationMult = 1;

        if (enemyPos.position.x < 0.0f) rotationMult = -1;

        // Angle from the vertical: in that example acos(4/5) is about 36.9 degrees, kept positive
        // because the target's world x is not below 0.
        var angle = Mathf.Acos((transform.position.y - enemyPos.position.y)/distance)*Mathf.Rad2Deg;
        
        // Rotate adds to the current rotation, so StopShoot resetting to identity keeps successive
        // shots from stacking angles.
        laser.Rotate(Vector3.forward, rotationMult*angle);

        laser.GetComponent<AudioSource>().Play();

        enemyPos.gameObject.SendMessage("KilledByUfo", SendMessageOptions.DontRequireReceiver);

        _inShoot = true;
    }

    public void StopShoot()
    {
        _spriteRenderer.enabled = false;
        laser.rotation = Quaternion.identity;
    }

    public void ResetUfo()
    {
        _spriteRenderer.enabled = false;

        laser.rotation = Quaternion.identity;

        laser.localScale = _laserScaleVector3;

        _currentHitCount = 0;
    }
}
