/*
 * Queues zombie requests with CreateZombie and releases them one at a time from spawn points. Each
 * point has a ready flag and a cooldown timer, matched to Spawners by index. While the queue is
 * empty, every point is kept ready with a new random timer. Otherwise, if the zombie cap allows,
 * Update counts down the points that are not ready, then tries one random point per frame. If that
 * point is ready, a random queued entry is spawned there, the controller is told so it can lower
 * its count, and the point starts its cooldown.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class SpawnerScript : MonoBehaviour
{
	/// <summary>
	/// One queued request: the zombie type and the speed it is sent on spawn.
	/// </summary>
	public struct EnemyData
	{
		public en_ZombieType Type;
		public float Speed;
	}

	public enum en_ZombieType
	{
		SIMPLE,
        QUICK,
		BIG_BOY
	}


	public float MinSpawnTime = 1.0f;
	public float MaxSpawnTime = 5.0f;
	
	public GameObject[] Spawners;
	public GameObject SimpleZombie;
    public GameObject QuickZombie;
	public GameObject BigBoyZombie;
	/// <summary>
	/// These two-entry arrays line up with Spawners by index.
	/// </summary>
	private float[] _spawnPointsTimers = new float[2];
	private bool[] _spawnPointIsReady = new bool[2] {true, true};

	private List<EnemyData> _spawnList;
	private GameProcessControllerScript _gameProcessControllerScript;
	private GameData _gameDataScript;
	private DancingZombies _dancingZombies;
	
	// Use this for initialization
	void Start () 
	{
		_spawnList = new List<EnemyData>();
		for(int i = 0; i < Spawners.Length; i++)
		{
			_spawnPointIsReady[i] = true;
			_spawnPointsTimers[i] = UnityEngine.Random.Range(MinSpawnTime, MaxSpawnTime);
		}

		GameObject gameControllerObj = GameObject.Find("$GameController");
		_gameProcessControllerScript = gameControllerObj.GetComponent<GameProcessControllerScript>();		
		_gameDataScript = gameControllerObj.GetComponent<GameData>();

		GameObject danceObj = GameObject.Find ("dance_bonus");
		_dancingZombies = danceObj.GetComponent<DancingZombies>();
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(Spawners.Length <= 0)
		{
			return;
		}

		//if enemy queuq is empty
		if(_spawnList.Count <= 0)
		{
			for(int i = 0; i < Spawners.Length; i++)
			{
				_spawnPointIsReady[i] = true;
				_spawnPointsTimers[i] = UnityEngine.Random.Range(MinSpawnTime, MaxSpawnTime);
			}
			return;
		}

		if(_gameProcessControllerScript.CanICreateEnemy() == false)
		{
			return;
		}
		
		//if there are enemies in the queue
		for(int i = 0; i < Spawners.Length; i++)
		{
			if(_spawnPointIsReady[i] == false)
			{
				_spawnPointsTimers[i] -= Time.deltaTime;
				if(_spawnPointsTimers[i] <= 0)
				{
					_spawnPointIsReady[i] = true;
                    // A point's next cooldown is drawn as soon as it becomes ready, so it is
                    // already set when the point is used.
                    _spawnPointsTimers[i] = UnityEngine.Random.Range(MinSpawnTime, MaxSpawnTime);//time lag
				}
			}
		}
		
		// If the chosen point is still cooling down, nothing spawns this frame, so at most one
		// zombie spawns per frame.
		int randSpawnerIndex = UnityEngine.Random.Range(0, Spawners.Length);
		if(_spawnPointIsReady[randSpawnerIndex] == true)
		{
			// The entry is picked at random, so zombies of a stage come out in mixed order, not
			// queue order.
			int randEnemyListIndex = UnityEngine.Random.Range(0, _spawnList.Count);
			EnemyData data = _spawnList[randEnemyListIndex];
			
			Vector3 spawnerPos = Spawners[randSpawnerIndex].transform.position;
			
			switch(data.Type)
			{
				case en_ZombieType.SIMPLE:
					CreateSimpleZombie(data.Speed, spawnerPos);
				// The callback lowers the controller's pending count so that it can later see the
				// stage end.
				_gameProcessControllerScript.SimpleZombieCreated();
					break;
				case en_ZombieType.QUICK:
					CreateQuickZombie(data.Speed, spawnerPos);
				_gameProcessControllerScript.QuickZombieCreated();
					break;
				case en_ZombieType.BIG_BOY:
					CreateBigBoyZombie(data.Speed, spawnerPos);
				_gameProcessControllerScript.BigZombieCreated();
					break;
			}
			// Removing by the same index keeps the queue in step with the spawned zombie.
			_spawnList.RemoveAt(randEnemyListIndex);
			
			_spawnPointIsReady[randSpawnerIndex] = false;
		}
	}
	
	public void CreateZombie(en_ZombieType type, float speed)
	{
		EnemyData data = new EnemyData();
		data.Type = type;
		data.Speed = speed;

		_spawnList.Add(data);
	}

	private void CreateSimpleZombie(float speed, Vector3 pos)
	{
		GameObject zombie = Instantiate(SimpleZombie, pos, Quaternion.identity) as GameObject;
	    if(zombie != null)
		{
		    // The speed reaches the new zombie through a SetSpeed message, not a direct component
		    // call.
		    zombie.SendMessage("SetSpeed", speed);
		}
	}

	private void CreateQuickZombie(float speed, Vector3 pos)
	{
		GameObject zombie = Instantiate(QuickZombie, pos, Quaternion.identity) as GameObject;
	    if(zombie != null)
		{
		    zombie.SendMessage("SetSpeed", speed);
		}
	}

	private void CreateBigBoyZombie(float speed, Vector3 pos)
	{
		GameObject zombie = Instantiate(BigBoyZombie, pos, Quaternion.identity) as GameObject;
	    if(zombie != null)
		{
		    zombie.SendMessage("SetSpeed", speed);
		}
	}
}
