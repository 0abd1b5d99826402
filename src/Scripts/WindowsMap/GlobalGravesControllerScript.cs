/*
 * Queues grave creature requests, each a min/max time pair, and hands them out in order to random
 * graves that are ready. Nothing happens while the dance bonus is active. Each grave has a ready
 * flag and a timer matched by index. A grave becomes ready again only after its timer runs out and
 * its SimpleGraveLogic reports it is no longer working. While the queue is empty, idle graves are
 * reset to ready with new timers. Each assignment starts the grave's routine, passes the time
 * range and tells the controller to lower its count.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class GlobalGravesControllerScript : MonoBehaviour 
{
	public GameObject[] Graves;
	/// <summary>
	/// These nine-entry arrays line up with Graves by index.
	/// </summary>
	private float[] _graveTimers = new float[9];
	private bool[] _graveIsReady = new bool[9] {true, true, true, true, true, true, true, true, true};

	private SimpleGraveLogic _simpleLogicScript;
	private GameProcessControllerScript _gameProcessControllerScript;
	private GameData _gameDataScript;
	private DancingZombies _dancingZombies;

	private AudioSource _audioSource;

	private List<Vector2> _graveQueue;

	void Start()
	{
		GameObject gameControllerObj = GameObject.Find("$GameController");
		_gameProcessControllerScript = gameControllerObj.GetComponent<GameProcessControllerScript>();
		_gameDataScript = gameControllerObj.GetComponent<GameData>();

		GameObject danceObj = GameObject.Find ("dance_bonus");
		_dancingZombies = danceObj.GetComponent<DancingZombies>();

		_graveQueue = new List<Vector2>();
		for (int i = 0; i < Graves.Length; i++)
		{
			_graveIsReady[i] = true;
			_graveTimers[i] = UnityEngine.Random.Range(2.0f, 8.0f);
		}

	    _audioSource = GetComponent<AudioSource>();
	}

	public void CreateCreatureInGrave(Vector2 graveTime)
	{
		_graveQueue.Add(graveTime);
	}

	void Update () 
	{
		if(_dancingZombies != null &&
		   _dancingZombies.IsActive)
		{
			return;        
		}

		if(Graves.Length  <= 0)
		{
			return;
		}

		//if enemy queuq is empty
		if(_graveQueue.Count <= 0)
		{
			for (int i = 0; i < Graves.Length; i++)
			{
				// A grave that is still busy keeps its flag and timer, so it is not reused in the
				// middle of its routine.
				if(Graves[i].GetComponent<SimpleGraveLogic>().IsWorkingNow())
				{
					continue;
				}
				_graveIsReady[i] = true;
				_graveTimers[i] = UnityEngine.Random.Range(2.0f, 8.0f);
			}
			return;
		}
		
		if(_gameProcessControllerScript.CanICreateEnemy() == false)
		{
			return;
		}
		
		//if there are enemies in the queue
		for (int i = 0; i < Graves.Length; ++i)
		{
			if(_graveIsReady[i] == false)
			{
				_graveTimers[i] -= Time.deltaTime;
				_simpleLogicScript = Graves[i].GetComponent<SimpleGraveLogic>();
				// Both conditions are needed: a grave whose timer has run out keeps waiting while
				// its routine is still running.
				if(_graveTimers[i] <= 0 && (false == _simpleLogicScript.IsWorkingNow() ))
				{
					_graveIsReady[i] = true;
					_graveTimers[i] = UnityEngine.Random.Range(2.0f, 8.0f);//time lag
				}
			}
		}
		
		int randGraveIndex = UnityEngine.Random.Range(0, Graves.Length);
		if(_graveIsReady[randGraveIndex] == true)
		{
			// Unlike the spawner, graves take the oldest request first.
			Vector2 graveValues = _graveQueue[0];
			
							
			_simpleLogicScript = Graves[randGraveIndex].GetComponent<SimpleGraveLogic>();
			_simpleLogicScript.StartGraveRoutine();
			_simpleLogicScript.SetGraveEndDiggingOut(graveValues);
			
			_graveQueue.RemoveAt(0);
			_graveIsReady[randGraveIndex] = false;
			// The callback lowers the controller's grave count so the stage can end.
			_gameProcessControllerScript.GraveCreatureCreated();
		}
	}

    public void PlayDiggingOutClip()
    {
        // A clip that is already playing is not restarted, so overlapping requests do not cut it
        // off.
        if(_audioSource.isPlaying == true)
        {
            return; 
        }
        _audioSource.Play();
    }
}
