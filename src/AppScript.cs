using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// The class the scene starts: the state of the application and its screens, the game in memory
/// and the frame loop that plays it.
/// </summary>
public class AppScript : MonoBehaviour
{
    #region Variables
    public static Partida partida;
    public static Opciones opciones = new Opciones();
    public static AppMode appMode;
    public static UIMode uiMode;
    /// <summary>
    /// The screens gone through, the newest last; Back takes the last one off.
    /// </summary>
    public static List<AppMode> appModeList = new List<AppMode>();
    public static List<UIMode> uiModeList = new List<UIMode>();
    public static GameState gameMode;
    public static TouchState touchstate;
    public static string Excepcion;
    public static bool actualizarConsola;
    // Placeholders: this build is published under no store id or maker.
    public static string appName = "example.parchis";
    public static string vendorName = "example";
    public static UIInput txtP1, txtP2, txtP3, txtP4, txtP5, txtP6;
    public static GameObject btnSi, btnNo, btnAceptar, btnCancelar, btnAceptarSolo;
    public static Tablero tableroP4, tableroP6;
    public static Baraja barajaEsp, barajaPok;
    public static GameObject tapete;
    public static TapCamera tap;
    public static Vector3 posCamMin = new Vector3(0, 12, 0);
    public static Vector3 posCamMax = new Vector3(0, 30, 0);
    /// <summary>
    /// Index of the die to play in the current player's dice.
    /// </summary>
    public static int dadoElegido;
    /// <summary>
    /// Id of the piece chosen to move, 0 while none.
    /// </summary>
    public static int fichaMover;
    private static UILabel lblConsola, lblConsolaStats, lblEstadisticas;
    #endregion

    /// <summary>
    /// Seconds a piece's hop lasts.
    /// </summary>
    public static float fichaMovementSpeed { get { return opciones.moveFast ? 0.3f : 0.8f; } }

    #region Start And Update
    void Start()
    {
        opciones = new Opciones();
        appMode = AppMode.Start;
        uiMode = UIMode.Main;
        appModeList = new List<AppMode>();
        uiModeList = new List<UIMode>();
        Ficheros.LeerOpciones();
        Ficheros.LeerTablero(TipoTablero.P4);
        Ficheros.LeerTablero(TipoTablero.P6);
        Ficheros.LeerBaraja(TipoBaraja.Espanola);
        Ficheros.LeerBaraja(TipoBaraja.Poker);
        txtP1 = GameObject.Find("txtP1").GetComponent<UIInput>();
        txtP2 = GameObject.Find("txtP2").GetComponent<UIInput>();
        txtP3 = GameObject.Find("txtP3").GetComponent<UIInput>();
        txtP4 = GameObject.Find("txtP4").GetComponent<UIInput>();
        txtP5 = GameObject.Find("txtP5").GetComponent<UIInput>();
        txtP6 = GameObject.Find("txtP6").GetComponent<UIInput>();
        btnSi = GameObject.Find("SiMsg");
        btnNo = GameObject.Find("NoMsg");
        btnAceptar = GameObject.Find("AceptarMsg");
        btnCancelar = GameObject.Find("CancelarMsg");
        btnAceptarSolo = GameObject.Find("AceptarMsgSolo");
        tapete = GameObject.Find("Tapete");
        tap = Camera.main.GetComponent<TapCamera>();
        lblConsola = GameObject.Find("lblConsola").GetComponent<UILabel>();
        lblConsolaStats = GameObject.Find("lblConsolaStats").GetComponent<UILabel>();
        lblEstadisticas = GameObject.Find("lblEstadisticas").GetComponent<UILabel>();
        NuevaPartida();
        UIInput[] nombres = { txtP1, txtP2, txtP3, txtP4, txtP5, txtP6 };
        for (int i = 0; i < nombres.Length; i++)
            nombres[i].value = partida.Players[i].Nombre;
        // A saved game that is missing or can't be read leaves a new one, and its message.
        Excepcion = null;
        Ficheros.LeerPartida();
        if (Excepcion != null)
        {
            string error = Excepcion;
            NuevaPartida();
            Excepcion = error;
        }
        SetMode(AppMode.Menu, false);
        SetUIMode(UIMode.Main, false);
        Sonido.sonarMusica();
    }

    void OnApplicationQuit()
    {
        Ficheros.GuardarOpciones();
        Ficheros.GuardarPartida();
        Ficheros.GuardarEstadisticas();
    }

    void Update()
    {
        if (actualizarConsola)
        {
            List<string> lineas = partida.MensajesConsola.Select(m => m.Texto).ToList();
            lblConsola.text = string.Join("\n", lineas.Skip(lineas.Count - 6));
            lblConsolaStats.text = string.Join("\n", lineas.Skip(lineas.Count - 20));
            actualizarConsola = false;
        }
        if (appMode != AppMode.Game)
            return;
        partida.Segundos += Time.deltaTime;
        foreach (Ficha f in partida.AllFichas())
        {
            f.MoverPrefab();
            f.GirarHalo();
        }
        foreach (Player p in partida.Players)
        {
            if (!partida.PlayersJuego.Contains(p))
            {
                p.hud.Eliminar();
                continue;
            }
            p.ActualizarEstadisticaPartida();
            p.hud.Actualizar(p.casas[0].Position + new Vector3(0, 2, 0), p.Nombre, p.StatPartida.Progreso, p.StatPartida.FichasCasa, p.StatPartida.FichasComidas, p.StatPartida.FichasPerdidas, p.Tipo);
            NGUITools.SetActive(p.hud.Turno, gameMode < GameState.TirarDados ? p.Empate : p == partida.JugadorActual);
        }
        Player j = partida.JugadorActual;
        switch (gameMode)
        {
            case GameState.Inicio:
                foreach (Player p in partida.PlayersJuego)
                    p.Empate = true;
                gameMode = GameState.Sorteo;
                break;
            case GameState.Sorteo:
            case GameState.TirarDados:
                bool humano = gameMode == GameState.Sorteo ? partida.PlayersJuego.Any(p => p.Empate && p.Tipo == TipoPlayer.Human) : partida.isHuman;
                // Players who have finished are passed over.
                if (gameMode == GameState.TirarDados && j.HaGanado())
                {
                    j.Seises = 0;
                    Agotar(j);
                }
                else if (humano)
                    NGUITools.SetActive(GameObject.Find("Mark1"), true);
                else
                    LanzarDados();
                break;
            case GameState.SorteoRoll:
                gameMode = GameState.DecidirTurno;
                break;
            case GameState.DecidirTurno:
                if (partida.EstablecerOrdenJuego())
                {
                    partida.Turno = 0;
                    partida.Ronda = 1;
                    partida.NuevoMensaje(new Mensaje(Localization.Localize("NuevaRonda") + " 1", ColorJuego.Blanco));
                    gameMode = GameState.TirarDados;
                }
                else
                    gameMode = GameState.Sorteo;
                break;
            case GameState.Roll:
                // A bonus that no piece can use is lost; then the unused dice that some piece can play.
                if (j.mueve > 0 && !j.Fichas.Any(f => f.PuedeMoverse(j.mueve)))
                    j.mueve = 0;
                List<int> jugables = Enumerable.Range(0, j.dados.Count).Where(i => !j.UltimaTirada.Tiradas[i].Procesada && j.Fichas.Any(f => f.PuedeMoverse(j.dados[i].Valor))).ToList();
                fichaMover = 0;
                if (j.mueve == 0 && jugables.Count == 0)
                    Agotar(j);
                else if (j.mueve == 0 && jugables.Count == 2)
                    gameMode = GameState.SeleccionDado;
                else
                {
                    if (j.mueve == 0)
                        dadoElegido = jugables[0];
                    gameMode = GameState.SeleccionFicha;
                }
                Utilidades.SelectScore(gameMode == GameState.SeleccionFicha && j.mueve == 0 ? dadoElegido : 99);
                break;
            case GameState.SeleccionDado:
                if (!partida.isHuman)
                {
                    int mejor = Enumerable.Range(0, 2).OrderByDescending(i => MejorFicha(j, j.dados[i].Valor).FactorMovilidad(j.dados[i].Valor, false)).First();
                    Utilidades.ClickScore(GameObject.Find(mejor == 0 ? "ScoreButton" : "ScoreButton2"));
                }
                break;
            case GameState.SeleccionFicha:
                int tirada = j.mueve > 0 ? j.mueve : j.dados[dadoElegido].Valor;
                foreach (Ficha f in j.Fichas.Where(f => f.halo == null && f.PuedeMoverse(tirada)))
                    f.halo = UnityEngine.Object.Instantiate(Resources.Load("Prefabs/Halo"), f.prefab.transform.position, Quaternion.identity) as GameObject;
                Ficha salida = j.Fichas.FirstOrDefault(f => f.Casa && f.PuedeMoverse(tirada));
                if (opciones.fichaSalida && salida != null)
                    fichaMover = salida.Id;
                else if (!partida.isHuman)
                    fichaMover = MejorFicha(j, tirada).Id;
                if (fichaMover > 0)
                    Mover(j, j.Fichas[fichaMover - 1], tirada);
                break;
            case GameState.Movimiento:
                Ficha movida = j.Fichas[j.ultimaFichaMovida - 1];
                if (movida.endPosition == Vector3.zero)
                {
                    movida.Cas = movida.CasTo;
                    movida.CasTo = null;
                    gameMode = GameState.Roll;
                    if (j.HaGanado())
                        Acabar(j);
                }
                break;
            case GameState.CambioTurno:
                partida.ConsolidarPartida();
                // After a six the turn stays: the same player rolls again.
                if (gameMode == GameState.CambioTurno)
                    gameMode = GameState.TirarDados;
                Ficheros.GuardarPartida();
                break;
        }
    }
    #endregion

    #region Modos
    /// <summary>
    /// Forward records the current mode, Back takes the last record off. The dialog is never
    /// recorded.
    /// </summary>
    public static void SetMode(AppMode mode, bool back)
    {
        if (back)
            appModeList.RemoveAt(appModeList.Count - 1);
        else if (appMode != AppMode.Msg)
            appModeList.Add(appMode);
        appMode = mode;
    }

    /// <summary>
    /// As SetMode, and shows the panel of the mode alone. A dialog that closes onto the screen it
    /// was opened from takes that screen's record off, so Back does not lead to it again.
    /// </summary>
    public static void SetUIMode(UIMode mode, bool back)
    {
        if (back)
            uiModeList.RemoveAt(uiModeList.Count - 1);
        else if (uiMode != UIMode.Msg)
            uiModeList.Add(uiMode);
        else if (uiModeList[uiModeList.Count - 1] == mode)
        {
            uiModeList.RemoveAt(uiModeList.Count - 1);
            appModeList.RemoveAt(appModeList.Count - 1);
        }
        uiMode = mode;
        foreach (UIMode m in Enum.GetValues(typeof(UIMode)))
            NGUITools.SetActive(GameObject.Find("Panel" + m), m == mode);
        NGUITools.SetActive(GameObject.Find("ContinueGameMain"), partida.Comenzada && !partida.Acabada);
        if (mode == UIMode.GameOptions)
            MostrarOpciones();
        if (mode == UIMode.Stats)
            lblEstadisticas.text = string.Join("\n", partida.Players.Select(p => string.Format(Localization.Localize("TextoEstadistica"), p.Nombre,
                p.StatTotal.PartidasGanadas, p.StatTotal.PartidasPerdidas, p.StatTotal.FichasCasa, p.StatTotal.FichasComidas, p.StatTotal.FichasPerdidas, p.StatTotal.Progreso.ToString("0.0"))));
    }

    /// <summary>
    /// The game options screen shows the options and the seats as they are.
    /// </summary>
    private static void MostrarOpciones()
    {
        GameObject.Find("BarrerasBlancas").GetComponent<UIToggle>().isChecked = opciones.barrerasBlancas;
        GameObject.Find("BarrerasMulti").GetComponent<UIToggle>().isChecked = opciones.barrerasMulti;
        GameObject.Find("Contar6").GetComponent<UIToggle>().isChecked = opciones.contar6;
        GameObject.Find("FichaSalida").GetComponent<UIToggle>().isChecked = opciones.fichaSalida;
        Utilidades.Etiqueta(GameObject.Find("Dificultad"), opciones.Dificultad);
        Utilidades.Etiqueta(GameObject.Find("NumDados"), opciones.NumeroDados);
        Utilidades.Etiqueta(GameObject.Find("TipoBaraja"), opciones.tipoBaraja);
        Utilidades.Etiqueta(GameObject.Find("TipoTablero"), opciones.tipoTablero);
        for (int i = 0; i < 6; i++)
            Utilidades.Etiqueta(GameObject.Find("btn" + (i + 1)), partida.Players[i].Tipo);
    }
    #endregion

    #region Partida
    /// <summary>
    /// A new game with the options' board, dice, deck and difficulty, its pieces at home and the
    /// statistics so far.
    /// </summary>
    public static void NuevaPartida()
    {
        if (partida != null)
            partida.LimpiarTablero();
        partida = new Partida();
        partida.TipoTablero = opciones.tipoTablero;
        partida.NumeroDados = opciones.NumeroDados;
        partida.TipoBaraja = opciones.tipoBaraja;
        partida.Dificultad = opciones.Dificultad;
        partida.Tab = partida.TipoTablero == TipoTablero.P4 ? tableroP4 : tableroP6;
        partida.Bar = partida.TipoBaraja == TipoBaraja.Espanola ? barajaEsp : barajaPok;
        partida.ReiniciarJugadores();
        Ficheros.LeerEstadisticas();
        gameMode = GameState.Inicio;
        actualizarConsola = true;
    }

    public static void ContinuarPartida()
    {
        actualizarConsola = true;
        Sonido.sonarMusica();
    }

    /// <summary>
    /// The same players and options from the start, with a new draw.
    /// </summary>
    public static void ReiniciarPartida()
    {
        partida.LimpiarTablero();
        partida.ReiniciarJugadores();
        partida.MensajesConsola.Clear();
        partida.Turno = 0;
        partida.Ronda = 0;
        partida.Acabada = false;
        partida.ActualizarTrayectos();
        gameMode = GameState.Inicio;
        actualizarConsola = true;
    }

    /// <summary>
    /// In the draw, one die for each player still in it; in a turn, the current player's dice.
    /// The third six in a row sends the last moved piece home and ends the turn.
    /// </summary>
    public static void LanzarDados()
    {
        if (gameMode == GameState.Sorteo)
        {
            foreach (Player p in partida.PlayersJuego.Where(p => p.Empate))
            {
                Tirar(p, 1);
                p.dados[0].Seleccionado = true;
            }
            gameMode = GameState.SorteoRoll;
        }
        else if (gameMode == GameState.TirarDados)
        {
            Player j = partida.JugadorActual;
            Tirar(j, partida.NumMaxDados);
            j.Seises = j.HaSacadoUn(6) ? j.Seises + 1 : 0;
            gameMode = GameState.Roll;
            if (j.Seises == 3)
            {
                Ficha f = j.Fichas.FirstOrDefault(x => x.Id == j.ultimaFichaMovida && !x.Meta);
                if (f != null)
                {
                    AMiCasa(f);
                    partida.NuevoMensaje(new Mensaje(Localization.Localize("TresSeises").Replace("{0}", j.Nombre), j.Color));
                }
                j.Seises = 0;
                Agotar(j);
            }
        }
    }

    private static void Tirar(Player p, int dados)
    {
        Tirada t = new Tirada();
        t.Id = p.Tiradas.Count + 1;
        t.Fecha = DateTime.Now;
        for (int i = 0; i < dados; i++)
            t.Tiradas.Add(new TiradaDado { Resultado = UnityEngine.Random.Range(1, 7) });
        p.Tiradas.Add(t);
        p.AddDados();
        partida.NuevoMensaje(new Mensaje(Localization.Localize("Tirada").Replace("{0}", p.Nombre).Replace("{1}", string.Join(" ", p.dados.Select(d => d.Valor))), p.Color));
    }

    /// <summary>
    /// The roll is used up and the bonus lost: the turn ends.
    /// </summary>
    private static void Agotar(Player j)
    {
        foreach (TiradaDado td in j.UltimaTirada.Tiradas)
            td.Procesada = true;
        j.mueve = 0;
        gameMode = GameState.CambioTurno;
    }

    /// <summary>
    /// The movable piece with the highest FactorMovilidad; on Facil any movable piece.
    /// </summary>
    private static Ficha MejorFicha(Player j, int tirada)
    {
        List<Ficha> movibles = j.Fichas.Where(f => f.PuedeMoverse(tirada)).ToList();
        if (partida.Dificultad == Dificultad.Facil)
            return movibles[UnityEngine.Random.Range(0, movibles.Count)];
        return movibles.OrderByDescending(f => f.FactorMovilidad(tirada, false)).First();
    }

    /// <summary>
    /// Moves a piece by tirada: the die is used (a bonus is not a die), a rival on a square that is
    /// not safe goes home, and the hop to CasTo begins.
    /// </summary>
    private static void Mover(Player j, Ficha f, int tirada)
    {
        bool bonus = j.mueve > 0;
        f.MoverFicha(tirada);
        if (!bonus)
        {
            j.UltimaTirada.Tiradas[dadoElegido].Procesada = true;
            j.dados[dadoElegido].Seleccionado = false;
            RemoveDice(j.dados[dadoElegido]);
        }
        Ficha comida = f.CasTo.getFichaPos1();
        if (comida != null && !f.CasTo.Seguro && comida.Jugador != j)
        {
            Utilidades.CrearEfecto("Rayo", comida.Position);
            Sonido.sonarFX(24);
            AMiCasa(comida);
            partida.NuevoMensaje(new Mensaje(Localization.Localize("Comido").Replace("{0}", comida.Jugador.Nombre), comida.Jugador.Color));
            partida.NuevoMensaje(new Mensaje(Localization.Localize("Comer").Replace("{0}", j.Nombre), j.Color));
        }
        f.PosFicha = f.CasTo.TieneFicha() ? PosicionFicha.Segunda : PosicionFicha.Primera;
        f.startPosition = f.prefab.transform.position;
        f.endPosition = f.PosFicha == PosicionFicha.Primera ? f.CasTo.Position : f.CasTo.Position2;
        j.DestruirHalos();
        j.ultimaFichaMovida = f.Id;
        fichaMover = 0;
        gameMode = GameState.Movimiento;
    }

    private static void AMiCasa(Ficha f)
    {
        f.startPosition = f.prefab.transform.position;
        f.Cas = f.Jugador.casas[f.Id - 1];
        f.PosFicha = PosicionFicha.Primera;
        f.endPosition = f.Cas.Position;
    }

    /// <summary>
    /// A player has all four pieces at the goal. Its Puntuacion is its place counted from the
    /// last. With no human left to finish the game is over; a computer that finishes while humans
    /// play on asks whether to go on.
    /// </summary>
    private static void Acabar(Player j)
    {
        j.StatPartida.Puntuacion = partida.PlayersJuego.Count - partida.JugadoresHanAcabado() + 1;
        partida.NuevoMensaje(new Mensaje(Localization.Localize("HaAcabado").Replace("{0}", j.Nombre), j.Color));
        if (!partida.quedanHumanosPorAcabar())
        {
            partida.Acabada = true;
            partida.ActualizarEstadisticas();
            Ficheros.GuardarEstadisticas();
            Ficheros.GuardarPartida();
            bool ganado = partida.PlayersJuego.Any(p => p.Tipo == TipoPlayer.Human && p.StatPartida.Puntuacion == partida.PlayersJuego.Count);
            Dialogo.CrearDialogo(Localization.Localize("FinPartida"), Localization.Localize(ganado ? "Ganar" : "Perder"), FuncionMensaje.PerderGanar, TipoMensaje.Ok, appMode, uiMode);
        }
        else if (j.Tipo == TipoPlayer.CPU)
            Dialogo.CrearDialogo(Localization.Localize("Question"), Localization.Localize("QContinuarPartida").Replace("{0}", j.Nombre), FuncionMensaje.ContinuarPartida, TipoMensaje.SiNo, appMode, uiMode);
    }

    public static void RemoveDice(Dado dado)
    {
        UnityEngine.Object.Destroy(dado.Objeto);
    }

    /// <summary>
    /// Hides mark n, the hint that a human is to roll.
    /// </summary>
    public static void DeleteMark(int n)
    {
        NGUITools.SetActive(GameObject.Find("Mark" + n), false);
    }

    public static Material TableroMaterial()
    {
        return (Material)Resources.Load("Materiales/Tablero" + partida.TipoTablero, typeof(Material));
    }
    #endregion
}
