/*
 * Handles presses on the message box opened by Dialogo.CrearDialogo. The pressed button together
 * with Dialogo.Funcion picks the action: go to the main menu, start or restart a game, resume
 * play, or return to the screen saved in Dialogo.Modo and UIModo. Music restarts on several of
 * these paths when the Music option is on. Each press ends with CerrarDialogo, so all buttons are
 * visible for the next dialog.
 */
using UnityEngine;

public class MenuMsg : MonoBehaviour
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
            case "AceptarMsg":
                // Accept on an Error dialog goes to the main menu; for any Funcion other than
                // Error or CrearNuevoJuego, Accept changes no mode.
                if (Dialogo.Funcion == FuncionMensaje.Error)
                {
                    AppScript.SetMode(AppMode.Menu, false);
                    AppScript.SetUIMode(UIMode.Main, false);
                }
                else if (Dialogo.Funcion == FuncionMensaje.CrearNuevoJuego)
                {
                    // The old board is cleared before NuevaPartida, then the setup screen opens.
                    AppScript.partida.LimpiarTablero();
                    AppScript.NuevaPartida();
                    AppScript.SetMode(AppMode.Options, false);
                    AppScript.SetUIMode(UIMode.GameOptions, false);
                }
                break;
            case "AceptarMsgSolo":
                // A win or lose message ends at the main menu; any other one-button message
                // returns to the screen saved when it opened.
                if (Dialogo.Funcion == FuncionMensaje.PerderGanar)
                {
                    AppScript.SetMode(AppMode.Menu, false);
                    AppScript.SetUIMode(UIMode.Main, false);
                    if (AppScript.opciones.Music)
                    {
                        Sonido.sonarMusica();
                    }
                }
                else
                {
                    AppScript.SetMode(Dialogo.Modo, false);
                    AppScript.SetUIMode(Dialogo.UIModo, false);
                    if (AppScript.opciones.Music)
                    {
                        Sonido.sonarMusica();
                    }
                }
                break;
            case "CancelarMsg":
                AppScript.SetMode(Dialogo.Modo, false);
                AppScript.SetUIMode(Dialogo.UIModo, false);
                break;
            case "SiMsg":
                if (Dialogo.Funcion == FuncionMensaje.ReiniciarJuego)
                {
                    AppScript.ReiniciarPartida();
                    AppScript.SetMode(AppMode.Game, false);
                    AppScript.SetUIMode(UIMode.Game, false);
                }
                else if (Dialogo.Funcion == FuncionMensaje.ContinuarPartida)
                {
                    AppScript.SetMode(Dialogo.Modo, false);
                    AppScript.SetUIMode(Dialogo.UIModo, false);
                    // Continuing puts the game straight into the turn-change state.
                    AppScript.gameMode = GameState.CambioTurno;
                    if (AppScript.opciones.Music)
                    {
                        Sonido.sonarMusica();
                    }
                }
                break;
            case "NoMsg":
                // No on a ContinuarPartida question goes to the main menu; No on any other
                // question, such as a restart, just returns to the saved screen.
                if (Dialogo.Funcion == FuncionMensaje.ContinuarPartida)
                {
                    AppScript.SetMode(AppMode.Menu, false);
                    AppScript.SetUIMode(UIMode.Main, false);
                    if (AppScript.opciones.Music)
                    {
                        Sonido.sonarMusica();
                    }
                }
                else
                {
                    AppScript.SetMode(Dialogo.Modo, false);
                    AppScript.SetUIMode(Dialogo.UIModo, false);
                }
                break;
        }

        Dialogo.CerrarDialogo();
        
    }
}
