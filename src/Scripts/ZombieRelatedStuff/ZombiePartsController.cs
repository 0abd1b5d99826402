/*
 * On start, explodes every child part, fires the Animator's Explode trigger and destroys the
 * parent object three seconds later.
 */
using UnityEngine;

public class ZombiePartsController : MonoBehaviour 
{	
	private Animator _animator = null;

	void Start () 
	{
		_animator = GetComponent<Animator>();
		
		ExplodeAll();
	}
	
	public void ExplodeAll () 
	{
		for (int i = 0; i < transform.childCount; ++i)
		{
			Transform part = transform.GetChild(i);
			
			// Each child needs a SpriteRenderer and a ZombiePartLogic, or this line throws.
			part.GetComponent<SpriteRenderer>().enabled = true;
			part.GetComponent<ZombiePartLogic>().Explode();
		}
		
		_animator.SetTrigger("Explode");
		
		Invoke("DestroyParent", 3.0f);
	}
	
	public void DestroyParent () 
	{
		cs_Debug.Assert(transform.parent, "No parent found! ZombiePartsXontroller::DestroyParent()");
		
		Destroy(transform.parent.gameObject);
	}
}
