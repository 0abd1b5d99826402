/*
 * Fetches the current score from ScoreCoins and shows it left-aligned on the digit objects, one
 * scoreSymbols sprite per decimal digit, hiding the digit objects past the number's length.
 */
using UnityEngine;

public class ShowScoreScript : MonoBehaviour {
	
	public Sprite[] scoreSymbols;
	public GameObject[] digits;
	
	private int _currentScore = 0;
	private SpriteRenderer _tempSR;
	
	public void ShowScore()
	{
		GetScore();
		GenerateSpritesFromNumbers(_currentScore);
	}
	
	void GetScore()
	{
		_currentScore = GameObject.Find("$ScoreController").GetComponent<ScoreCoins>().GetCurrentScore();
	}
	
	void GenerateSpritesFromNumbers(int number)
	{
		// Scores above 99999 leave the display unchanged.
		if(number > 99999)
			return;
		
		string baseNumberToString = number.ToString();
		
		for(int i=0; i<digits.Length; i++)
		{
			_tempSR = digits[i].GetComponent<SpriteRenderer>();
			
			// Example: 42 with five digit objects shows 4 and 2 on the first two and hides the
			// other three.
			if(i < baseNumberToString.Length)
			{
				int temp = int.Parse(baseNumberToString[i].ToString());
				
				if(temp < 0 || temp > 9)
				{
					cs_Debug.Assert(false);
					temp = 0;
				}
				
				_tempSR.enabled = true;
				_tempSR.sprite = NumberToSprite(temp);
			}else
			{
				_tempSR.enabled = false;
			}
		}
	}
	Sprite NumberToSprite(int number)
	{
		if(number < 0 || number > 9)
		{
			cs_Debug.Assert(false);
			
			return scoreSymbols[0];
		}
		
		return scoreSymbols[number];
	}
}
