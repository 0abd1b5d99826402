/*
 * Runs the in-game clock and the game-over flow. Start launches a coroutine that ticks once a
 * second. Each tick blinks the colon, carries seconds into minutes, writes both as two-digit
 * strings and shows each digit as a sprite. GatesIsAlive reads the gate's health. GameOver removes
 * every Zombie-tagged object, freezes time and shows the lose screen. When the app is paused
 * during play the pause menu opens, and on resume the audio mute is restored from the "sound"
 * preference.
 */
using UnityEngine;
using System.Collections;

using System.Text;

public class GameData : MonoBehaviour
{
	public enum en_GameStates
	{
		PLAYING,
		GAME_OVER
	};

	public Sprite[] timeSymbols;
	public en_GameStates currentGameState;

	public GameObject min1;
	public GameObject min2;
	public GameObject colons;
	public GameObject sec1;
	public GameObject sec2;

	private int _currSecs, _currMins;
	private bool _colonsVisible;

	private StringBuilder _minsText;
	private StringBuilder _secsText;

	private GateLogic _gates;
	private MenuGameLogic _ingameMenu;

	private void Start()
	{
		currentGameState = en_GameStates.PLAYING;

		_gates = GameObject.Find("GatesTrigger").GetComponent<GateLogic>();
		_ingameMenu = GameObject.Find("$MenuScreens").GetComponent<MenuGameLogic>();

		_currSecs = 0;
		_currMins = 0;
		_colonsVisible = true;
		_minsText = new StringBuilder();
		_secsText = new StringBuilder();

		StartCoroutine(GameTimer());
	}


	IEnumerator GameTimer()
	{
		while (true)
		{
			IncreaseTime();
			// WaitForSeconds runs on scaled time, so once GameOver sets timeScale to 0 the clock
			// stops advancing.
			yield return new WaitForSeconds(1.0f);
		}
	}

	private void IncreaseTime()
	{
		// The flag starts true, so the first tick hides the colon and each later tick toggles it.
		_colonsVisible = !_colonsVisible;

		_currSecs++;
		// For example, 59 seconds becomes 60, then resets to 0 and adds one minute.
		if (_currSecs == 60)
		{
			_currSecs = 0;
			_currMins++;
		}

		TimeToString();
		TimeToSprites();
	}

	public Vector2 GetCurrentTime()
	{
		return new Vector2(_currMins, _currSecs);
	}

	private void TimeToString()
	{
		// Both builders are emptied and reused on every tick instead of allocating new strings.
		_minsText.Remove(0, _minsText.Length);
		_secsText.Remove(0, _secsText.Length);

		// Pads to two characters, so 7 seconds becomes "07".
		if (_currSecs < 10)
		{
			_secsText.Append("0");
		}
		_secsText.Append(_currSecs);

		if (_currMins < 10)
		{
			_minsText.Append("0");
		}
		_minsText.Append(_currMins);
	}

	private void TimeToSprites()
	{
		colons.GetComponent<SpriteRenderer>().enabled = _colonsVisible;

		// Index 0 is the tens digit and index 1 the units digit, so "07" shows sprites 0 and 7.
		int t = int.Parse(_minsText[0].ToString());
		min1.GetComponent<SpriteRenderer>().sprite = NumberToSprite(t);
		t = int.Parse(_minsText[1].ToString());
		min2.GetComponent<SpriteRenderer>().sprite = NumberToSprite(t);

		t = int.Parse(_secsText[0].ToString());
		sec1.GetComponent<SpriteRenderer>().sprite = NumberToSprite(t);
		t = int.Parse(_secsText[1].ToString());
		sec2.GetComponent<SpriteRenderer>().sprite = NumberToSprite(t);
	}

	private Sprite NumberToSprite(int number)
	{
		// timeSymbols is indexed by digit value; any value outside 0 to 9 falls back to the first
		// sprite.
		if (number < 0 || number > 9)
		{
			cs_Debug.Assert(false);
			return timeSymbols[0];
		}
		return timeSymbols[number];
	}

	public bool GatesIsAlive()
	{
		if (_gates.GateHealth <= 0.0f)
		{
			return false;
		}
		return true;
	}

	public void GameOver()
	{
		GameObject[] obj = GameObject.FindGameObjectsWithTag("Zombie");
		foreach (GameObject o in obj)
		{
			Destroy(o);
		}

		// With timeScale at 0, deltaTime-driven countdowns and scaled waits elsewhere stop.
		Time.timeScale = 0.0f;
		_ingameMenu.ShowLoose();
		currentGameState = en_GameStates.GAME_OVER;
	}

	void OnApplicationPause(bool pause)
	{
		if (pause)
		{
			if (currentGameState == en_GameStates.PLAYING)
			{
				GameObject obj = GameObject.Find("$MenuScreens");
				obj.GetComponent<MenuGameLogic>().ShowPause();
			}
		}
		else
		{
			if (PlayerPrefs.HasKey("sound"))
			{
				// A stored value of 0 keeps all audio paused after the app resumes.
				AudioListener.pause = PlayerPrefs.GetInt("sound") == 0;
			}
		}
	}
}
