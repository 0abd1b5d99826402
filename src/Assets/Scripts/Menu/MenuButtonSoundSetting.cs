/*
 * On scene start, syncs the sound button's icon with the saved sound setting.
 */
using UnityEngine;

public class MenuButtonSoundSetting : MonoBehaviour
{
    void Start()
    {
        MenuButtonSound.ToggleTexturesForButtonSound();
    }
}
