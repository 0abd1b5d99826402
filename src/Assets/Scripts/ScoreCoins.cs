/*
 * Keeps the player's point total and shows it as sprite digits. Every change redraws NumberCells
 * from the score's decimal string, one digit per cell from the left, and hides unused cells. Start
 * must run before any score method, because it creates the StringBuilder the redraw uses.
 */
using UnityEngine;
using System.Text;

public class ScoreCoins : MonoBehaviour 
{
	// number cells
	public GameObject[] NumberCells;
	// each element corresponds to number its index
	public Sprite[] numberSprites;  
	
	private StringBuilder _numberSB;
	private SpriteRenderer _tempSR;
	
	// points for zombie killing
	public int zombieKilled = 10;
	public int zombieBigboyKilled = 50;
	public int zombieQuickKilled = 12;
	
	// points for grave zombies
	public int zombieKilledAtGrave = 10;
	public int diggerKilledAtGrave = 500;
	
	public int zombieKilledByGodLight = 0;
	public int zombieKilledByUFO = 0;
	public int zombieKilledByLightning = 0;
	public int zombieKilledByDeathwave = 0;
	public int zombieKilledByCement = 0;
	
	public int zombieKilledByMusic = 0;
	
	public int zombieKilledByMusicFog = 0;
	
	private int score = 0;
	
	private void Start ()
	{
		_numberSB = new StringBuilder();
		GenerateSpritesFromNumbers(0);
	}

	public void AddScore(int points)
	{
		score += points;	
		UpdateScore();
	}
	
	public void RemoveScore(int points)
	{
		// Removing more than the total clamps the score to 0 instead of letting it go negative.
		score -= points;
		if (score < 0)
			score = 0;
		
		UpdateScore();
	}
	
	public int GetCurrentScore()
	{
		return score;
	}
	
	public bool CanISpendPoints(int points)
	{
		// For example, score 30 and points 50 give -20, so the result is false; spending exactly
		// the total is allowed.
		int result = score - points;
		
		if (result >= 0)
			return true;
		
		return false;
	}
	
	public void SpendScorePoints(int points)
	{
		// Nothing is spent when the total is too small, and the caller gets no signal, so check
		// CanISpendPoints first.
		if (CanISpendPoints(points))
		{
			score -= points;
			UpdateScore();
		}
	}
		
	private void UpdateScore()
	{
		GenerateSpritesFromNumbers(score);
	}
	
	private void GenerateSpritesFromNumbers(int number)
	{		
		// number is more than five digits, do nothing about it
		if (number > 99999)
			return;
		
		// Above 99999 the score itself still changes, but the display stays at its last value.
		_numberSB.Remove(0, _numberSB.Length);
		_numberSB.Append(number);
		
		// For example, with five cells and a score of 305, cells 0–2 show 3, 0 and 5, and cells
		// 3–4 are hidden.
		for (int i = 0; i < NumberCells.Length; i++)
		{
			_tempSR = NumberCells[i].GetComponent<SpriteRenderer>();
			
			// we need to set some cells visible
			if (i < _numberSB.Length)
			{
				// change number of this cell
				int num = int.Parse(_numberSB[i].ToString());
				
				if (num < 0 || num > 9)
				{
					cs_Debug.Assert(false);
					num = 0;
				}
				
				_tempSR.enabled = true;
				_tempSR.sprite = NumberToSprite(num);
			}
			else
			{
				_tempSR.enabled = false;
			}
		}
	}
	
	private Sprite NumberToSprite(int number)
	{
		if (number < 0 || number > 9)
		{
			cs_Debug.Assert(false);
			return (numberSprites[0]);
		}
			
		return (numberSprites[number]);
	}

	public void AnimateSpending()
	{
		cs_Debug.Log("Score points spending animation");
	}
	
	public void AnimateLowScorePoints()
	{
		cs_Debug.Log("Not enough score points animation");
	}
}
