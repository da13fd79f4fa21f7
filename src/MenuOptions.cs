/*
 * Handles the options menu: each button opens the video, audio or game settings screen in menu
 * mode, and Back returns to the last mode stored on AppScript's lists.
 */
using UnityEngine;

public class MenuOptions : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnClick()
    {
        GameObject g = UICamera.selectedObject;
        switch (g.name)
        {
            case "VideoOptions":
                AppScript.SetMode(AppMode.Menu, false);
                AppScript.SetUIMode(UIMode.Video, false);
                break;
            case "AudioOptions":
                AppScript.SetMode(AppMode.Menu, false);
                AppScript.SetUIMode(UIMode.Audio, false);
                break;
            case "GameOptions":
                AppScript.SetMode(AppMode.Menu, false);
                // Game options opened from here are seen outside AppMode.Start, so MenuGameOptions
                // passes aceptarNumDados as false.
                AppScript.SetUIMode(UIMode.GameOptions, false);
                break;
            case "Back":
                AppScript.SetMode(AppScript.appModeList[AppScript.appModeList.Count - 1], true);
                AppScript.SetUIMode(AppScript.uiModeList[AppScript.uiModeList.Count - 1], true);
                break;
        }
    }
}
