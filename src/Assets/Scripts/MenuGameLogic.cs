/*
 * Holds the pause and lose screens and the in-game pause button, and switches them together with
 * the time scale; Escape toggles the pause through InGamePauseinput.Press.
 */
using UnityEngine;

public class MenuGameLogic : MonoBehaviour
{
	public GameObject pauseScreen;
	public GameObject looseScreen;
	public GameObject ingamePauseButton;
	
	void Start()
	{
		cs_Debug.Assert(pauseScreen, "pauseScreen not Found in Editor at MenuGameLogic::Start()");
		cs_Debug.Assert(looseScreen, "looseScreen not Found in Editor at MenuGameLogic::Start()");
		cs_Debug.Assert(ingamePauseButton, "ingamePauseButton not Found in Editor at MenuGameLogic::Start()");
	}
	
	public void ShowPause()
	{
		Time.timeScale = 0f;
		pauseScreen.SetActive(true);
	}
	
	public void HidePause()
	{
		Time.timeScale = 1.0f;
		pauseScreen.SetActive(false);
	}
	
	/// <summary>
	/// Freezes time, hides the pause button and shows the lose screen, then has its child
	/// ShowTimeScript and ShowScoreScript fill in the time and the score.
	/// </summary>
	public void ShowLoose()
	{
		Time.timeScale = 0;
		ingamePauseButton.SetActive(false);
		looseScreen.SetActive(true);
		looseScreen.GetComponentInChildren<ShowTimeScript>().ShowTime();
		looseScreen.GetComponentInChildren<ShowScoreScript>().ShowScore();
	}
	
	void Update()
	{
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			InGamePauseinput.Press();
		}
	}
}
