/*
 * Reads the best survival time from PlayerPrefs, creating both keys as 0 when they are absent, and
 * shows it as four digit sprites, two for minutes and two for seconds. ShowTimeScript writes the
 * same keys.
 */
using UnityEngine;

public class MenuBestTimeLogic : MonoBehaviour {
	public const string BEST_TIME_MINS = "best time mins";
	public const string BEST_TIME_SECS = "best time secs";
	
	public GameObject MM01;
	public GameObject MM02;
	public GameObject SS01;
	public GameObject SS02;
	
	public Sprite[] numberSprites;
	
	Vector2 _time = Vector2.zero;
	
	void Start () {
		GetBestScore();
		ShowScore();
	}
	
	void GetBestScore()
	{
		if(!PlayerPrefs.HasKey(BEST_TIME_MINS))
		{
			PlayerPrefs.SetInt(BEST_TIME_MINS, 0);
		}
		_time.x = PlayerPrefs.GetInt(BEST_TIME_MINS);
		
		if(!PlayerPrefs.HasKey(BEST_TIME_SECS))
		{
			PlayerPrefs.SetInt(BEST_TIME_SECS, 0);
		}
		_time.y = PlayerPrefs.GetInt(BEST_TIME_SECS);
	}
	
	void ShowScore()
	{
		int minsTens;
		int minsUnits;
		
		// Below 10 the tens digit is 0; from 10 up the value's text supplies the digits, so 25
		// becomes 2 and 5. Only the first two characters are read.
		if(_time.x < 10)
		{
			minsTens = 0;
			minsUnits = (int)_time.x;
		}else{
			minsTens = int.Parse(_time.x.ToString()[0].ToString());
			minsUnits = int.Parse(_time.x.ToString()[1].ToString());
		}
		
		int secsTens;
		int secsUnits;
		
		if(_time.y < 10)
		{
			secsTens = 0;
			secsUnits = (int)_time.y;
		}else{
			secsTens = int.Parse(_time.y.ToString()[0].ToString());
			secsUnits = int.Parse(_time.y.ToString()[1].ToString());
		}
		
		// Each digit indexes numberSprites, which needs entries for 0 through 9.
		MM01.GetComponent<SpriteRenderer>().sprite = numberSprites[minsTens];
		MM02.GetComponent<SpriteRenderer>().sprite = numberSprites[minsUnits];
		SS01.GetComponent<SpriteRenderer>().sprite = numberSprites[secsTens];
		SS02.GetComponent<SpriteRenderer>().sprite = numberSprites[secsUnits];
	}
}
