/*
 * Handles the pause screen. Restart asks for confirmation first, continue and back return to the
 * last stored mode, and the other buttons open the main menu or help.
 */
using UnityEngine;

public class MenuPause : MonoBehaviour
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
            case "RestartGame":
                // This is a Yes/No dialog: MenuMsg restarts the game on Yes and returns to this
                // pause screen on No.
                Dialogo.CrearDialogo(Localization.Localize("Question"), Localization.Localize("QReiniciarJuego"), FuncionMensaje.ReiniciarJuego, TipoMensaje.SiNo, AppScript.appMode, AppScript.uiMode);
                break;
            // ContinueGamePause falls through to Back, so both go back to the last stored mode.
            case "ContinueGamePause":
            case "Back":
                AppScript.SetMode(AppScript.appModeList[AppScript.appModeList.Count - 1], true);
                AppScript.SetUIMode(AppScript.uiModeList[AppScript.uiModeList.Count - 1], true);
                break;
            case "MainMenu":
                AppScript.SetMode(AppMode.Menu, false);
                AppScript.SetUIMode(UIMode.Main, false);
                break;
            case "Help":
                AppScript.SetMode(AppMode.Menu, false);
                AppScript.SetUIMode(UIMode.Help, false);
                break;
        }
    }
}
