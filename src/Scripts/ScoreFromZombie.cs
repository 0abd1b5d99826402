/*
 * Popup that shows a two-digit score in a given colour. StartAction fills and tints the digit
 * sprites, then plays the object's legacy Animation; KillYourself removes the object one second
 * later.
 */
using UnityEngine;

public class ScoreFromZombie : MonoBehaviour 
{
	public GameObject[] digits;
	public Sprite[] digitsSprites;

	public struct ScoreStruct
	{
		public int ScorePoints;
		public Color ScoreColor;
	}

	public void StartAction(ScoreStruct scoreStruct)
	{
		PrepareDigitsForAnimation(scoreStruct.ScorePoints, scoreStruct.ScoreColor);
		Animate();
	}

	private void PrepareDigitsForAnimation(int score, Color color)
	{
		// Scores outside 10–99 leave the digits as they were, yet Animate still plays.
		if (score < 10 || score > 99)
			return;

		string scoreString = score.ToString();

		int first = int.Parse(scoreString[0].ToString());
		int second = int.Parse(scoreString[1].ToString());

		SpriteRenderer spriteRenderer;

		// digits[0] is only tinted; digits[1] and digits[2] get the tens and units, so 25 gives 2
		// then 5.
		spriteRenderer = digits[0].GetComponent<SpriteRenderer>();
		spriteRenderer.color = color;

		spriteRenderer = digits[1].GetComponent<SpriteRenderer>();
		spriteRenderer.sprite = NumberToSprite(first);
		spriteRenderer.color = color;

		spriteRenderer = digits[2].GetComponent<SpriteRenderer>();
		spriteRenderer.sprite = NumberToSprite(second);
		spriteRenderer.color = color;
	}

	private void Animate()
	{
		animation.Play();
	}

	private Sprite NumberToSprite(int number)
	{
		if (number < 0 || number > 9)
		{
			cs_Debug.Assert(false);
			return (digitsSprites[0]);
		}
		
		return (digitsSprites[number]);
	}

	public void KillYourself()
	{
		Destroy(gameObject, 1.0f);
	}
}
