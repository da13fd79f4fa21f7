/*
 * Handles the main menu. Each button leads to a mode and a UI screen through AppScript.SetMode and
 * SetUIMode, all with the false flag, except Exit, which quits the application.
 */
using UnityEngine;

public class MenuMain : MonoBehaviour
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
            case "Options":
                AppScript.SetMode(AppMode.Menu, false);
                AppScript.SetUIMode(UIMode.Opciones, false);
                break;
            case "NewGame":
                //Si no se ha acabado la partida anterios preguntar
                if (AppScript.partida.Comenzada && !AppScript.partida.Acabada)
                {
                    Dialogo.CrearDialogo(Localization.Localize("Question"), Localization.Localize("QNuevoJuego"), FuncionMensaje.CrearNuevoJuego, TipoMensaje.OkCancel, AppScript.appMode, AppScript.uiMode);
                }
                else
                {
                    // With no game in progress, the new game is created at once and the setup
                    // screen opens, the same steps MenuMsg takes after clearing the board.
                    AppScript.NuevaPartida();
                    AppScript.SetMode(AppMode.Options, false);
                    AppScript.SetUIMode(UIMode.GameOptions, false);
                }
                break;
            case "ContinueGameMain":
                AppScript.ContinuarPartida();
                AppScript.SetMode(AppMode.Game, false);
                AppScript.SetUIMode(UIMode.Game, false);
                break;
            case "Help":
                AppScript.SetMode(AppMode.Menu, false);
                AppScript.SetUIMode(UIMode.Help, false);
                break;
            case "Stats":
                AppScript.SetMode(AppMode.Stats, false);
                AppScript.SetUIMode(UIMode.Stats, false);
                break;
            case "About":
                AppScript.SetMode(AppMode.Menu, false);
                AppScript.SetUIMode(UIMode.About, false);
                break;
            case "Exit":
                Application.Quit();
                break;
        }
    }
}
