/*
 * Shows the current game time from GameData as two-digit minutes and seconds sprites. On the way
 * it stores that time as the best time in PlayerPrefs when it beats the saved one. ShowTime runs
 * the three steps in order, since each step uses the fields the previous one filled.
 */
using UnityEngine;
using System.Text;

public class ShowTimeScript : MonoBehaviour {
	
	
	
	public Sprite[] timeSymbols;
	
	public GameObject min1;
	public GameObject min2;
	public GameObject colons;
	public GameObject sec1;
	public GameObject sec2;
	
	private StringBuilder _minsText = null;
	private StringBuilder _secsText = null;
	private Vector2 _currTime;
	
	public void ShowTime()
	{
		GetTime();
		TimeToString();
		TimeToSprites();
	}
	
	void GetTime()
	{
		_currTime = GameObject.Find("$GameController").GetComponent<GameData>().GetCurrentTime();
		
		if(!PlayerPrefs.HasKey("best time mins"))
		{
			PlayerPrefs.SetInt("best time mins", 0);
		}
		
		if(!PlayerPrefs.HasKey("best time secs"))
		{
			PlayerPrefs.SetInt("best time secs", 0);
		}
		
		Vector2 bestTime = new Vector2(PlayerPrefs.GetInt("best time mins"), PlayerPrefs.GetInt("best time secs"));
		
		// The longer time wins: more minutes, or equal minutes and more seconds. Example: 3:07
		// replaces 2:59 and 3:05, but not another 3:07.
		if(_currTime.x > bestTime.x || (_currTime.x == bestTime.x && _currTime.y > bestTime.y))
		{
			PlayerPrefs.SetInt("best time mins", (int)_currTime.x);
			PlayerPrefs.SetInt("best time secs", (int)_currTime.y);
		}
	}
	
	void TimeToString()
	{
		_minsText = new StringBuilder();
		_secsText = new StringBuilder();
		
		// A leading zero keeps each text two characters long, so 7 seconds becomes 07 and
		// TimeToSprites can read indexes 0 and 1.
		if(_currTime.y < 10)
		{
			_secsText.Append("0");
		}
		_secsText.Append(_currTime.y);
		
		if(_currTime.x < 10)
		{
			_minsText.Append("0");
		}
		_minsText.Append(_currTime.x);
	}
	
	void TimeToSprites()
	{
		int temp = int.Parse(_minsText[0].ToString());
		min1.GetComponent<SpriteRenderer>().sprite = NumberToSprite(temp);
		temp = int.Parse(_minsText[1].ToString());
		min2.GetComponent<SpriteRenderer>().sprite = NumberToSprite(temp);
		
		temp = int.Parse(_secsText[0].ToString());
		sec1.GetComponent<SpriteRenderer>().sprite = NumberToSprite(temp);
		temp = int.Parse(_secsText[1].ToString());
		sec2.GetComponent<SpriteRenderer>().sprite = NumberToSprite(temp);
	}
	
	Sprite NumberToSprite(int number)
	{
		if(number < 0 || number > 9)
		{
			cs_Debug.Assert(false);
			
			return timeSymbols[0];
		}
		
		return timeSymbols[number];
	}
}
