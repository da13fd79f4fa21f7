/*
 * Handles the help screen. Start shows the game help in lblHelp, the two tabs swap it between game
 * help and app help, and Back returns to the last stored mode.
 */
using UnityEngine;

public class MenuHelp : MonoBehaviour
{
    UILabel label;
    // Use this for initialization
    void Start()
    {
        // label is only set here, so the tab clicks depend on lblHelp having a UILabel when Start
        // runs.
        if (GameObject.Find("lblHelp").GetComponent<UILabel>() != null)
        {
            label = GameObject.Find("lblHelp").GetComponent<UILabel>();
            label.text = Localization.Localize("AyudaJuego");
        }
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
            case "HelpApp":
                label.text = Localization.Localize("AyudaAplicacion");
                break;
            case "HelpJuego":
                label.text = Localization.Localize("AyudaJuego");
                break;
            case "Back":
                AppScript.SetMode(AppScript.appModeList[AppScript.appModeList.Count-1], true);
                AppScript.SetUIMode(AppScript.uiModeList[AppScript.uiModeList.Count - 1], true);
                break;
        }
    }
}
