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
		int temp;
		int __MM01;
		
		if(_time.x < 10)
		{
			temp = 0;
			__MM01 = (int)_time.x;
		}else{
			temp = int.Parse(_time.x.ToString()[0].ToString());
			__MM01 = int.Parse(_time.x.ToString()[1].ToString());
		}
		
		int __SS01;
		int __SS02;
		
		if(_time.y < 10)
		{
			__SS01 = 0;
			__SS02 = (int)_time.y;
		}else{
			__SS01 = int.Parse(_time.y.ToString()[0].ToString());
			__SS02 = int.Parse(_time.y.ToString()[1].ToString());
		}
		
		MM01.GetComponent<SpriteRenderer>().sprite = numberSprites[temp];
		MM02.GetComponent<SpriteRenderer>().sprite = numberSprites[__MM01];
		SS01.GetComponent<SpriteRenderer>().sprite = numberSprites[__SS01];
		SS02.GetComponent<SpriteRenderer>().sprite = numberSprites[__SS02];
	}
}
