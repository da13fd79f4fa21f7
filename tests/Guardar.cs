/*
 * Checks what survives a restart: each test starts a scene on a fresh data folder and changes the
 * game. It then calls Mesa.Abrir to build the scene again on the same folder, as a second run
 * would. The saved game, the accumulated statistics and the options are compared before and after
 * the restart. A truncated save file is shown to leave a new game.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// What lasts from one run to the next: the game, the statistics and the options.
/// </summary>
public class Guardar
{
    /// <summary>
    /// Sends OnApplicationQuit to the object named AppScript; only the options test calls it before
    /// reopening.
    /// </summary>
    private static void Salir()
    {
        GameObject.Find("AppScript").SendMessage("OnApplicationQuit");
    }

    [Fact]
    public void UnaPartidaGuardadaSeContinuaEnLaSiguienteEjecucion()
    {
        Mesa.Nueva();
        Mesa.Pulsar("NewGame");
        Escena.Escribir("txtP1", "Ana");
        Mesa.Pulsar("PlayGamePlayers");
        Partida antes = AppScript.partida;
        Player[] j = antes.PlayersJuego.ToArray();
        for (int i = 0; i < j.Length; i++)
        {
            // The dice come out 1, 2, 6 and 4 (index 2 gets 6, every other seat 1 + i), so j[2]
            // wins the draw outright and has to lead PlayersJuego.
            Mesa.Tirar(j[i], i == 2 ? 6 : 1 + i);
            j[i].dados[0].Seleccionado = true;
        }
        AppScript.gameMode = GameState.SorteoRoll;
        Escena.Correr();
        Assert.Same(j[2], antes.PlayersJuego[0]);
        // Squares are ordered by player Id so the list compares equal after reloading, even though
        // the draw has reordered PlayersJuego.
        int[] casillas = antes.AllFichas().OrderBy(f => f.Jugador.Id).Select(f => f.Cas.Id).ToArray();
        string[] consola = antes.MensajesConsola.Select(m => m.Texto).ToArray();
        Assert.NotEmpty(consola);

        // No quit message is sent before reopening, so the game continued below has to be one
        // stored during play.
        Mesa.Abrir();
        Partida p = AppScript.partida;
        Assert.Null(AppScript.Excepcion);
        Assert.True(Mesa.Visible("ContinueGameMain"));
        Mesa.Pulsar("ContinueGameMain");
        Assert.Equal(UIMode.Game, AppScript.uiMode);
        Assert.Equal("Ana", p.JugadorActual.Nombre);
        Assert.Equal(GameState.TirarDados, AppScript.gameMode);
        Assert.Equal(antes.Ronda, p.Ronda);
        Assert.Equal(casillas, p.AllFichas().OrderBy(f => f.Jugador.Id).Select(f => f.Cas.Id));
        Assert.Equal(consola, p.MensajesConsola.Select(m => m.Texto));
    }

    [Fact]
    public void LasEstadisticasSeSumanDeUnaPartidaAOtra()
    {
        Partida p = Mesa.SoloCPU();
        int ganador = p.PlayersJuego.Single(j => j.HaGanado()).Id;
        float progreso = p.Players[ganador - 1].StatTotal.Progreso;
        Mesa.Abrir();
        Player mismo = AppScript.partida.Players[ganador - 1];
        Assert.Equal(1, mismo.StatTotal.PartidasGanadas);
        Assert.Equal(progreso, mismo.StatTotal.Progreso, 3);
        // The three computer players lost the finished game, so losses summed over all players
        // come to 3.
        Assert.Equal(3, AppScript.partida.Players.Sum(j => j.StatTotal.PartidasPerdidas));
        Mesa.Pulsar("Stats");
        Assert.Contains(string.Format(Localization.Localize("TextoEstadistica"), mismo.Nombre, 1, 0,
            mismo.StatTotal.FichasCasa, mismo.StatTotal.FichasComidas, mismo.StatTotal.FichasPerdidas, "100.0"), Mesa.Texto("lblEstadisticas"));
    }

    [Fact]
    public void LasOpcionesSeGuardanAlSalir()
    {
        Mesa.Nueva();
        Mesa.Pulsar("Options", "GameOptions", "Contar6", "FichaSalida", "TipoTablero");
        Salir();
        Mesa.Abrir();
        Assert.True(AppScript.opciones.contar6);
        Assert.False(AppScript.opciones.fichaSalida);
        Assert.Equal(TipoTablero.P6, AppScript.partida.TipoTablero);
        Mesa.Pulsar("Options", "GameOptions");
        Assert.True(AppScript.opciones.contar6 && GameObject.Find("Contar6").GetComponent<UIToggle>().isChecked);
        Assert.Equal("P6", Mesa.Texto("TipoTablero"));
    }

    [Fact]
    public void UnaPartidaGuardadaRotaDejaUnaNueva()
    {
        Mesa.Nueva();
        File.WriteAllText(Path.Combine(Mesa.Datos, "Partida.xml"), "<Partida><turno>1</turno><ronda>4</ronda><gameMode>");
        Mesa.Abrir();
        // The failed load is kept in AppScript.Excepcion instead of stopping start-up. The main
        // menu offers no continue button, and Ronda is back at 0.
        Assert.NotNull(AppScript.Excepcion);
        Assert.Equal(UIMode.Main, AppScript.uiMode);
        Assert.False(Mesa.Visible("ContinueGameMain"));
        Assert.Equal(0, AppScript.partida.Ronda);
    }
}
