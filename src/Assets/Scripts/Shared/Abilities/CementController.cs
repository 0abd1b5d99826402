/*
 * Picks up to three distinct random objects tagged Grave and sends each CreateCement, playing the
 * sound once per pick. With fewer than three graves it uses all of them, and with none it does
 * nothing.
 */
using UnityEngine;

public class CementController : MonoBehaviour 
{
	private int[] _graveIndexes = new[] { -1, -1, -1 };

	public void StartAction()
	{
		GameObject[] graves = GameObject.FindGameObjectsWithTag("Grave");

		for (int k = 0; k < _graveIndexes.Length; k++)
			_graveIndexes[k] = -1;

		int count = Mathf.Min(_graveIndexes.Length, graves.Length);
		
		for (int i = 0; i < count;)
		{
			int randomIndex = Random.Range(0, graves.Length);

			bool isExist = false;

			for (int j = 0; j < _graveIndexes.Length; j++)
			{
				if(randomIndex == _graveIndexes[j])
					isExist = true;
				else continue; 
			}

			if (isExist) continue;

			_graveIndexes[i] = randomIndex;

            GetComponent<AudioSource>().Play();

			graves[randomIndex].SendMessage("CreateCement");

			i++;
		}
	}
}
