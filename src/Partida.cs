/*
 * Holds the state of one game: six seats, the subset of seats in play, the board, the turn index
 * and the round count, the pieces and a console message log. CrearJugadores fills PlayersJuego
 * from the seats whose type isn't TipoPlayer.No. HayEmpateSorteo and EstablecerOrdenJuego settle
 * the opening draw by rotating that list so its winner goes first. ConsolidarPartida then settles
 * moves, captures and turn passing after each processed roll. Because turno indexes PlayersJuego,
 * reordering or rebuilding that list changes which player JugadorActual and isHuman refer to.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class Partida
{
    private Tablero tablero;
    private Baraja baraja;
    private List<Mensaje> mensajesConsola;
    /// <summary>
    /// Always the six seats, including the empty ones.
    /// </summary>
    private List<Player> players = new List<Player>();
    /// <summary>
    /// Only the seats in play, in turn order once the draw is settled.
    /// </summary>
    private List<Player> playersJuego = new List<Player>();
    private NumDados numDados;
    private TipoBaraja tipoBaraja;
    private TipoTablero tipoTablero;
    private Dificultad dificultad;
    /// <summary>
    /// Index into PlayersJuego, advanced and wrapped by ConsolidarPartida.
    /// </summary>
    private int turno;
    private int ronda;
    private bool acabada;
    private float segundos;

    public Partida()
    {
        // Seat 1 starts human, seats 2 to 4 start as CPU, and seats 5 and 6 start empty
        // (TipoPlayer.No). No deck is created here.
        mensajesConsola = new List<Mensaje>();
        Tab = new Tablero(AppScript.opciones.tipoTablero);
        players = new List<Player>();
        players.Add(new Player(1, "Player 1", TipoPlayer.Human,ColorJuego.Verde));
        players.Add(new Player(2, "CPU 1", TipoPlayer.CPU, ColorJuego.Amarillo));
        players.Add(new Player(3, "CPU 2", TipoPlayer.CPU, ColorJuego.Azul));
        players.Add(new Player(4, "CPU 3", TipoPlayer.CPU, ColorJuego.Rojo));
        players.Add(new Player(5, "CPU 4", TipoPlayer.No, ColorJuego.Morado));
        players.Add(new Player(6, "CPU 5", TipoPlayer.No, ColorJuego.Naranja));
    }

    public List<Player> Players { get { return players; } set { players = value; } }

    public List<Player> PlayersJuego { get { return playersJuego; } set { playersJuego = value; } }

    /// <summary>
    /// The List indexer throws ArgumentOutOfRangeException if turno is outside PlayersJuego, for
    /// example before CrearJugadores has filled it.
    /// </summary>
    public Player JugadorActual { get { return PlayersJuego[turno]; } }
    
    public Tablero Tab
    {
        get { return tablero; }
        set { tablero = value; }
    }

    public Baraja Bar
    {
        get { return baraja; }
        set { baraja = value; }
    }

    public List<Mensaje> MensajesConsola
    {
        get { return mensajesConsola; }
        set { mensajesConsola = value; }
    }
    public int Turno
    {
        get { return turno; }
        set { turno = value; }
    }
    public int Ronda
    {
        get { return ronda; }
        set { ronda = value; }
    }
    public NumDados NumeroDados
    {
        get
        {
            return numDados;
        }
        set
        {
            numDados = value;
        }
    }
    public TipoBaraja TipoBaraja
    {
        get
        {
            return tipoBaraja;
        }
        set
        {
            tipoBaraja = value;
        }
    }
    public TipoTablero TipoTablero
    {
        get
        {
            return tipoTablero;
        }
        set
        {
            tipoTablero = value;
        }
    }
    public Dificultad Dificultad
    {
        get
        {
            return dificultad;
        }
        set
        {
            dificultad = value;
        }
    }
    public bool isHuman
    {
        get
        {
            return PlayersJuego[turno].Tipo == TipoPlayer.Human;
        }
    }

    public bool Comenzada
    {
        get
        {
            // Ronda is only incremented when the turn wraps past the last player, so the game
            // counts as started after the first full round.
            return ronda > 0;
        }
    }

    /// <summary>
    /// Collects pieces from every seat, empty ones included; AllFichas covers only the players in
    /// play.
    /// </summary>
    public List<Ficha> Fichas
    {
        get
        {
            List<Ficha> fichas = new List<Ficha>();
            foreach (Player player in Players)
            {
                fichas.AddRange(player.Fichas);
            }
            return fichas;
        }
    }

    public bool Acabada
    {
        get
        {
            return acabada;
        }
        set
        {
            acabada = value;
        }
    }

    public float Segundos
    {
        get
        {
            return segundos;
        }
        set
        {
            segundos = value;
        }
    }

    public int NumMaxPlayers
    {
        get
        {
            // Reads the TipoTablero property rather than the board itself; the board is only
            // checked for null, which yields 0.
            int numMaxPlayers = 0;
            if (tablero != null)
            {
                if (TipoTablero == TipoTablero.P4)
                    numMaxPlayers = 4;
                else
                    numMaxPlayers = 6;
            }
            return numMaxPlayers;
        }
    }

    public int NumMaxDados
    {
        get
        {
            int dados = 0;
            // Any value other than uno counts as two dice.
            if (NumeroDados == NumDados.uno)
                dados = 1;
            else
                dados = 2;
            return dados;
        }
    }
    public void LimpiarTablero()
    {
        // Calls the teardown methods on every seat, not only those in play.
        foreach (Player player in Players)
        {
            player.DestruirHalos();
            player.DestruirPrefabs();
        }
    }

    public void ReiniciarJugadores()
    {
        // Resets all six seats and gives each four new pieces with Ids 1 to 4. The capture code
        // relies on that range, since it uses Id - 1 to pick a home square.
        foreach (Player player in Players)
        {
            player.trayecto.Clear();
            player.casas.Clear();
            player.metas.Clear();
            player.StatPartida = new Estadistica();
            player.Tiradas = new List<Tirada>();
            player.Seises = 0;
            player.Empate = false;
            player.ultimaFichaMovida = -1;
            player.mueve = 0;
            player.fichas = new List<Ficha>();
            for (int y = 0; y < 4; y++)
            {
                Ficha ficha = new Ficha(player, y + 1);
                player.fichas.Add(ficha);
            }
        }
    }

    public void ConsolidarPartida()
    {
        try
        {
            // Mid-turn states fall back to TirarDados and draw states to Inicio. So the branch at
            // the != TirarDados check is only taken when the mode is some other state, such as
            // Inicio.
            if (AppScript.gameMode == GameState.SeleccionFicha || AppScript.gameMode == GameState.SeleccionDado  ||
               AppScript.gameMode == GameState.DecidirTurno || AppScript.gameMode == GameState.Movimiento ||
                  AppScript.gameMode == GameState.Roll)
                AppScript.gameMode = GameState.TirarDados;

            if (AppScript.gameMode == GameState.SorteoRoll || AppScript.gameMode == GameState.Sorteo)
                AppScript.gameMode = GameState.Inicio;

            // Moves are only settled once the current player's last roll is marked Procesada; in
            // every other case the mode is just set to TirarDados.
            if (JugadorActual != null && JugadorActual.UltimaTirada != null && JugadorActual.UltimaTirada.Procesada)
            {
                if (AppScript.gameMode != GameState.TirarDados)
                {
                    // Each piece with a target square CasTo is moved onto it. If that square is
                    // already occupied, the arriving piece takes the second slot.
                    foreach (Ficha f in JugadorActual.Fichas)
                    {
                        if (f.CasTo != null)
                        {
                            if (f.CasTo.Ocupada())
                                f.PosFicha = PosicionFicha.Segunda;

                            if (JugadorActual.mueve == 20) //nos pilla otra ficha
                            {
                                if (f.CasTo.Ocupada())
                                {
                                    // The occupant of the target square, in its first slot.
                                    Ficha fichaComida = f.CasTo.getFichaPos1();
                                    // A piece of another colour is sent back to its own home
                                    // square casas[Id - 1], and both pieces return to the first
                                    // slot. Same-colour occupants are left in place, so the mover
                                    // stays in the second slot.
                                    if (fichaComida.Jugador.Color != f.Jugador.Color)
                                    {
                                        fichaComida.Cas = fichaComida.Jugador.casas[fichaComida.Id - 1];
                                        fichaComida.PosFicha = PosicionFicha.Primera;
                                        NuevoMensaje(new Mensaje(Localization.Localize("Comido").Replace("{0}", fichaComida.Jugador.Nombre), fichaComida.Jugador.Color));
                                        NuevoMensaje(new Mensaje(Localization.Localize("Comer").Replace("{0}", JugadorActual.Nombre), JugadorActual.Color));
                                        f.PosFicha = PosicionFicha.Primera;
                                    }
                                }
                            }
                            f.Cas = f.CasTo;
                        }
                    }
                    // The turn passes only when the player has no moves and no sixes left. With 3
                    // players and turno 2, turno becomes 3, which is >= 3, so Ronda goes up by one
                    // and Turno resets to 0.
                    if (JugadorActual.mueve <= 0 && JugadorActual.Seises <= 0)
                    {
                        turno++;
                        if (Turno >= PlayersJuego.Count)
                        {
                            Ronda++;
                            Turno = 0;
                            NuevoMensaje(new Mensaje(Localization.Localize("NuevaRonda") + " " + Ronda.ToString(), ColorJuego.Blanco));
                        }
                        AppScript.gameMode = GameState.TirarDados;
                    }
                }
                else
                    AppScript.gameMode = GameState.TirarDados;
            }
            else
                AppScript.gameMode = GameState.TirarDados;
        }
        catch(Exception ex)
        {
            // Only the message is kept. Changes made before the exception stay applied, and
            // gameMode keeps whatever value it had reached.
            AppScript.Excepcion = ex.Message;
        }
    }

    public List<Ficha> getFichaCasilla(Casilla casilla)
    {
        // Matches by square Id over the pieces of all six seats.
        IEnumerable<Ficha> fichas = from f in Fichas
                                    where f.Cas.Id == casilla.Id
                                    select f;

        return fichas.ToList();
    }

    public void setFichaCasilla(Ficha ficha, Casilla casilla)
    {
        ficha.Cas = casilla;
    }

    public Vector3 CasillaToVector(int casilla, PosicionFicha pos)
    {
        // Primera maps to the square's first position; any other slot value maps to Position2.
        if (pos == PosicionFicha.Primera)
            return Tab.CasillaById(casilla).Position;
        else
            return Tab.CasillaById(casilla).Position2;
    }


    public bool JugadoresValidos()
    {
        bool validos = false;
        int total = 0;
        // Counts over all six seats, regardless of the PlayersJuego list.
        foreach (Player player in Players)
        {
            if (player.Tipo == TipoPlayer.Human)
                validos = true;
            if (player.Tipo == TipoPlayer.No)
                total++;
        }

        // Needs a human, fewer than 5 empty seats, and at least 6 - NumMaxPlayers empty seats. On
        // the P4 board that allows 2 to 4 players. With no board, NumMaxPlayers is 0, so this
        // is always false.
        return (validos && total < 5 && (total >= (6 - NumMaxPlayers)));
    }

    public void ActualizarEstadisticas()
    {
        // Match statistics are updated for the players in play first, then overall statistics for
        // every seat.
        foreach (Player player in PlayersJuego)
        {
            player.ActualizarEstadisticaPartida();
        }
        foreach (Player player in Players)
        {
            player.ActualizarEstadistica();
        }
    }

    public Player PlayerByColor(ColorJuego color)
    {
        // First throws InvalidOperationException when no player in play has that colour.
        return playersJuego.Where(p => p.Color == color).First();
    }

    public List<Ficha> AllFichas()
    {
        List<Ficha> fichas = new List<Ficha>();
        foreach (Player player in PlayersJuego)
        {
            fichas.AddRange(player.Fichas);
        }
        return fichas;
    }

    public void ActualizarTrayectos()
    {
        foreach (Player player in PlayersJuego)
        {
            player.ActualizarTrayecto();
        }
    }
    public void CrearJugadores()
    {
        // Clearing first means repeated calls rebuild the list instead of appending duplicates.
        PlayersJuego.Clear();
        foreach (Player player in Players)
        {
            // Names come from the text field matching each seat's Id. Empty seats are renamed too,
            // but only non-empty seats join PlayersJuego, in seat order.
            switch (player.Id)
            {
                case 1:
                    player.Nombre = AppScript.txtP1.value;
                    break;
                case 2:
                    player.Nombre = AppScript.txtP2.value;
                    break;
                case 3:
                    player.Nombre = AppScript.txtP3.value;
                    break;
                case 4:
                    player.Nombre = AppScript.txtP4.value;
                    break;
                case 5:
                    player.Nombre = AppScript.txtP5.value;
                    break;
                case 6:
                    player.Nombre = AppScript.txtP6.value;
                    break;
            }
            if (player.Tipo != TipoPlayer.No)
                PlayersJuego.Add(player);
        }
    }

    public int HayEmpateSorteo()
    {
        // Returns the index in PlayersJuego of the single player left tied, or -1 if several still
        // share the top roll.
        int empate = -1;
        List<int> numeros = new List<int>();
        foreach (Player player in PlayersJuego)
        {
            if (player.Empate)
                numeros.Add(player.DadoSeleccionado);
        }
        int totalEmpate = 0;
        int y = 0;
        foreach (Player player in PlayersJuego)
        {
            if (player.Empate)
            {
                // Only players who were flagged Empate compete. Those below the highest roll lose
                // their die and their turn marker. For example, flagged rolls 5, 6 and 6 unflag
                // the 5 and leave two tied, so the result is -1.
                player.Empate = (numeros.Max() == player.DadoSeleccionado);
                if (player.Empate)
                {
                    totalEmpate++;
                    empate = y;
                }
                else
                {
                    AppScript.RemoveDice(player.dados[0]);
                    NGUITools.SetActive(player.hud.Turno, false);
                    player.Empate = false;
                }
            }
            y++;
        }
        if (totalEmpate > 1)
        {
            empate = -1;
        }
        else
        {
            // With one player left, that player's die is removed as well before the index is
            // returned.
            AppScript.RemoveDice(PlayersJuego[empate].dados[0]);
        }
        return empate;
    }

    public bool EstablecerOrdenJuego()
    {
        bool acabado = false;
        List<Player> juego = new List<Player>();
        int empate = HayEmpateSorteo();
        if (empate > -1)
        {
            // Rotates the list so the winner comes first while keeping the cyclic order. With 4
            // players and winner index 2, the new order is 2, 3, 0, 1.
            int y = empate;
            for (int i = 0; i < PlayersJuego.Count; i++)
            {
                juego.Add(PlayersJuego[y]);
                y++;
                if (y > PlayersJuego.Count - 1)
                {
                    y = 0;
                }
            }
            PlayersJuego = juego;
            acabado = true;
        }
        else
        {
            // On a tie the order is left unchanged, and false tells the caller the draw isn't
            // finished.
            acabado = false;
        }
        return acabado;
    }

    public void NuevoMensaje(Mensaje mensaje)
    {
        // The check runs before the add, so the log settles at 351 entries: at 351, one is removed
        // and one is added.
        if (MensajesConsola.Count > 350)
        {
            MensajesConsola.RemoveAt(0);
        }
        MensajesConsola.Add(mensaje);

        // Flags the console for redrawing.
        AppScript.actualizarConsola = true;
    }

    public int JugadoresHanAcabado()
    {
        int total = 0;
        // Counts only the players in play whose HaGanado returns true.
        foreach (Player player in PlayersJuego)
        {
            if (player.HaGanado())
                total++;
        }
        return total;
    }

    public bool quedanHumanosPorAcabar()
    {
        bool quedan = false;

        foreach (Player jugador in PlayersJuego)
        {
            // True while at least one human in play has not finished; CPU players are ignored.
            if (!jugador.HaGanado() && jugador.Tipo == TipoPlayer.Human)
                quedan = true;
        }
        return quedan;
    }
}
