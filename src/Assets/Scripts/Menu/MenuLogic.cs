/*
 * Drives a two-page menu by moving the main camera. It starts on the load page, moves to the main
 * page with a sound once Time.time passes 2 s, and quits on Escape only from the main page. The
 * page is static, so NavigateToPageMain can switch it from any script.
 */
using UnityEngine;

public class MenuLogic : MonoBehaviour
{	
    private const string __PAGE_LOAD_NAME = "pageLoad";
    private const float __TIME_PAGE_LOAD = 2.0f;

    private const string __PAGE_MAIN_NAME = "pageMain";

    private static readonly Vector3 __POSITION_CAMERA_FOR_PAGE_LOAD = new Vector3(-10.0f, 0.0f, -10.0f);
    private static readonly Vector3 __POSITION_CAMERA_FOR_PAGE_MAIN = new Vector3(0.0f, 0.0f, -10.0f);

    private static string _curentPage;

	void Start () 
	{
		GameObject.Find("Main Camera").transform.position = __POSITION_CAMERA_FOR_PAGE_LOAD;
        _curentPage = __PAGE_LOAD_NAME;
	}

    void Awake() 
    {
        // Caps the frame rate at 30 before Start runs.
        Application.targetFrameRate = 30;
    }
	
	void Update() 
    {	
		if (Input.GetKeyDown(KeyCode.Escape)) 
        {
			switch (_curentPage) 
            {
			case __PAGE_MAIN_NAME:
				{
					Application.Quit();
					break;
				}
			}
		}

        // Time.time counts from application start, so if this scene opens after 2 s, the switch
        // happens on the first frame.
        if (_curentPage == __PAGE_LOAD_NAME && Time.time > __TIME_PAGE_LOAD)
		{
            GetComponent<AudioSource>().Play();
            GameObject.Find("Main Camera").transform.position = __POSITION_CAMERA_FOR_PAGE_MAIN;
            _curentPage = __PAGE_MAIN_NAME;
		}
	}

    public static void NavigateToPageMain()
    {
        GameObject.Find("Main Camera").transform.position = __POSITION_CAMERA_FOR_PAGE_MAIN;
        _curentPage = __PAGE_MAIN_NAME;
    }
	
	void OnApplicationPause (bool pause)
	{
		if (!pause && PlayerPrefs.HasKey("sound")) 
		{
			AudioListener.pause = PlayerPrefs.GetInt("sound") == 0;
		}
	}
}
