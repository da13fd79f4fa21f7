/*
 * Handles the game setup screen. The toggles copy their checked state straight into
 * AppScript.opciones. The difficulty, dice, deck, board and player buttons are passed to
 * Utilidades, and the first four are told whether the app is in Start mode. PlayGamePlayers checks
 * the players, picks the board, builds the players and their paths, and enters game mode. If the
 * players are not valid it opens an error dialog instead, and Back returns to the last stored
 * mode.
 */
using UnityEngine;

public class MenuGameOptions : MonoBehaviour
{
    #region Start And Update
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
    #endregion

    void OnClick()
    {
        GameObject g = UICamera.selectedObject;
        UIToggle toggle = null;
        bool aceptarNumDados = false;
        // aceptarNumDados is true only while appMode is Start, for example not when this screen is
        // opened from the Options menu.
        if (AppScript.appMode == AppMode.Start)
        {
            aceptarNumDados = true;
        }
        switch (g.name)
        {
            case "BarrerasBlancas":
                toggle = (UIToggle)g.GetComponent(typeof(UIToggle));
                AppScript.opciones.barrerasBlancas = toggle.isChecked;
                break;
            case "BarrerasMulti":
                toggle = (UIToggle)g.GetComponent(typeof(UIToggle));
                AppScript.opciones.barrerasMulti = toggle.isChecked;
                break;
            case "Contar6":
                toggle = (UIToggle)g.GetComponent(typeof(UIToggle));
                AppScript.opciones.contar6 = toggle.isChecked;
                break;
            case "FichaSalida":
                toggle = (UIToggle)g.GetComponent(typeof(UIToggle));
                AppScript.opciones.fichaSalida = toggle.isChecked;
                break;
            case "Dificultad":
                Utilidades.ClickDificultad(g, aceptarNumDados);
                break;
            case "NumDados":
                Utilidades.ClickDados(g, aceptarNumDados);
                break;
            case "TipoBaraja":
                Utilidades.ClickBaraja(g, aceptarNumDados);
                break;
            case "TipoTablero":
                Utilidades.ClickTablero(g, aceptarNumDados);
                break;
            case "PlayGamePlayers":
                if (AppScript.partida.JugadoresValidos())
                {
                    // Unless sharing or rating on the About screen has set SetBloqueadoDisponible,
                    // the game is forced to one die, whatever was chosen.
                    if (AppScript.opciones.SetBloqueadoDisponible == false)
                    {
                        AppScript.partida.NumeroDados = NumDados.uno;
                    }
                    // The four-player board uses tableroP4 and marks the players at indices 4 and
                    // 5 as TipoPlayer.No before CrearJugadores runs.
                    if (AppScript.partida.TipoTablero == TipoTablero.P4)
                    {
                        AppScript.partida.Tab = AppScript.tableroP4;
                        AppScript.partida.Players[4].Tipo = TipoPlayer.No;
                        AppScript.partida.Players[5].Tipo = TipoPlayer.No;
                    }
                    else
                    {
                        AppScript.partida.Tab = AppScript.tableroP6;
                    }
                    // The table material is picked after Tab is set, then CrearJugadores and
                    // ActualizarTrayectos run, and only then is the state set to Inicio.
                    AppScript.tapete.renderer.material = AppScript.TableroMaterial();
                    AppScript.partida.CrearJugadores();
                    AppScript.partida.ActualizarTrayectos();
                    AppScript.gameMode = GameState.Inicio;
                    AppScript.SetMode(AppMode.Game, false);
                    AppScript.SetUIMode(UIMode.Game, false);          
                }
                else
                {
                    // An Error dialog's Accept in MenuMsg goes to the main menu, and Cancel back here.
                    Dialogo.CrearDialogo(Localization.Localize("Error"), Localization.Localize("QErrorPlayers"), FuncionMensaje.Error, TipoMensaje.OkCancel, AppScript.appMode, AppScript.uiMode);
                }
                break;
            // Buttons btn1 to btn6 map to player indices 0 to 5.
            case "btn1":
                Utilidades.ClickPlayer(g, 0);
                break;
            case "btn2":
                Utilidades.ClickPlayer(g, 1);
                break;
            case "btn3":
                Utilidades.ClickPlayer(g, 2);
                break;
            case "btn4":
                Utilidades.ClickPlayer(g, 3);
                break;
            case "btn5":
                Utilidades.ClickPlayer(g, 4);
                break;
            case "btn6":
                Utilidades.ClickPlayer(g, 5);
                break;
            case "Back":
                // Back takes the last entries of appModeList and uiModeList, so both lists need at
                // least one entry here or the Count - 1 index throws.
                AppScript.SetMode(AppScript.appModeList[AppScript.appModeList.Count - 1], true);
                AppScript.SetUIMode(AppScript.uiModeList[AppScript.uiModeList.Count - 1], true);
                break;
        }
    }
}
