/*
 * Drives AppScript one frame at a time. Mesa sets a table, a turn or a roll directly, and each
 * test puts gameMode in the state the loop expects. Escena.Frame, Correr, Tocar and Pulsar then
 * advance the game as a player would. Each test reads back the state machine, the pieces and the
 * visible labels.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The game loop of AppScript, frame by frame, through Partida, Ficha, HUD, Dialogo and MenuMsg.
/// </summary>
public class Juego
{
    [Fact]
    public void UnaMesaDeOrdenadoresJuegaHastaElFinal()
    {
        Partida p = Mesa.SoloCPU();
        Assert.True(p.Acabada);
        Player ganador = p.PlayersJuego.Single(j => j.HaGanado());
        Assert.Equal(4, ganador.StatPartida.Puntuacion);
        Assert.Equal(1, ganador.StatTotal.PartidasGanadas);
        Assert.Equal(UIMode.Msg, AppScript.uiMode);
        Assert.Equal(Localization.Localize("Perder"), Mesa.Texto("Msg"));
        Mesa.Pulsar("AceptarMsgSolo");
        Assert.Equal(UIMode.Main, AppScript.uiMode);
        Assert.False(Mesa.Visible("ContinueGameMain"));
    }

    [Fact]
    public void UnToqueMueveLaFichaPorElDadoYSoloSiPuede()
    {
        Mesa.Jugar();
        Player verde = Mesa.Turno(0);
        // Piece 1 starts on route index 10, so a roll of 3 should land it on index 13.
        Ficha f1 = Mesa.Poner(verde, 1, 10);
        Mesa.Tirar(verde, 3);
        AppScript.gameMode = GameState.Roll;
        Escena.Correr();
        Assert.Equal(GameState.SeleccionFicha, AppScript.gameMode);
        // Only a movable piece gets a halo. Piece 2 is still at home and a 3 cannot take it out,
        // so tapping it leaves SeleccionFicha unchanged.
        Assert.NotNull(f1.halo);
        Escena.Tocar(2);
        Escena.Correr();
        Assert.Equal(GameState.SeleccionFicha, AppScript.gameMode);
        Assert.True(verde.Fichas[1].Casa);
        Escena.Tocar(1);
        // Saltar runs frames until gameMode leaves Movimiento, so the prefab is on its square when
        // the assert runs.
        Mesa.Saltar();
        Assert.Same(verde.trayecto[13], f1.Cas);
        Assert.Equal(f1.Cas.Position, f1.prefab.transform.position);
        Assert.True(verde.UltimaTirada.Procesada);
        Escena.Frame();
        Assert.Equal("Player 1", GameObject.Find("P1Name").GetComponent<TextMesh>().text);
        // Progress counts route index 13 as 14 steps out of four pieces times the 71-square route:
        // 1400 / 284 = 4.929..., shown as 4.93%.
        Assert.Equal((14 * 100f / (4 * 71)).ToString("##0.00") + "%", GameObject.Find("P1Porc").GetComponent<TextMesh>().text);
        Assert.True(Mesa.Visible("P1Turno"));
        Assert.Equal(new Vector3(-100, -100, -100), GameObject.Find("P5").transform.position);
    }

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void ConUnCincoUnaFichaSaleDeCasaSolaSiFichaSalida(bool fichaSalida)
    {
        Mesa.Jugar();
        AppScript.opciones.fichaSalida = fichaSalida;
        Player verde = Mesa.Turno(0);
        Mesa.Tirar(verde, 5);
        AppScript.gameMode = GameState.Roll;
        // Two frames take Roll to a decision. With fichaSalida on, the 5 takes a piece out by
        // itself and the loop is already in Movimiento; with it off, the loop waits in
        // SeleccionFicha.
        Escena.Frame();
        Escena.Frame();
        Assert.Equal(fichaSalida ? GameState.Movimiento : GameState.SeleccionFicha, AppScript.gameMode);
    }

    [Fact]
    public void ConDosDadosSeJuegaElElegido()
    {
        Mesa.Jugar("NumDados");
        Player verde = Mesa.Turno(0);
        Ficha f1 = Mesa.Poner(verde, 1, 10);
        Mesa.Tirar(verde, 3, 4);
        AppScript.gameMode = GameState.Roll;
        Escena.Correr();
        Assert.Equal(GameState.SeleccionDado, AppScript.gameMode);
        // The chosen die is drawn in brackets on its score button, so 4 becomes [4].
        Assert.Equal("4", Mesa.Texto("ScoreButton2"));
        Mesa.Pulsar("ScoreButton2");
        Assert.Equal("[4]", Mesa.Texto("ScoreButton2"));
        Escena.Tocar(1);
        Mesa.Saltar();
        // Index 10 plus the chosen 4 gives 14, and only the second die is marked processed. The
        // next frame asks for a piece again for the unused 3.
        Assert.Same(verde.trayecto[14], f1.Cas);
        Assert.Equal(new[] { false, true }, verde.UltimaTirada.Tiradas.Select(t => t.Procesada));
        Escena.Frame();
        Assert.Equal(GameState.SeleccionFicha, AppScript.gameMode);
        Assert.Equal(0, AppScript.dadoElegido);
    }

    [Fact]
    public void UnEmpateEnElSorteoVuelveATirarseEntreLosEmpatados()
    {
        Partida p = Mesa.Jugar();
        Player[] j = p.PlayersJuego.ToArray();
        // Seats 1 and 2 tie on 6. After three frames the draw is still running, and only those two
        // have rolled again, giving counts 1, 2, 2, 1.
        int[] dados = { 2, 6, 6, 1 };
        for (int i = 0; i < j.Length; i++)
        {
            Mesa.Tirar(j[i], dados[i]);
            j[i].dados[0].Seleccionado = true;
        }
        AppScript.gameMode = GameState.SorteoRoll;
        for (int i = 0; i < 3; i++)
            Escena.Frame();
        Assert.Equal(GameState.SorteoRoll, AppScript.gameMode);
        Assert.Equal(new[] { 1, 2, 2, 1 }, j.Select(x => x.Tiradas.Count));
        Escena.Correr();
        Assert.Equal(1, p.Ronda);
        Assert.Contains(p.PlayersJuego[0], new[] { j[1], j[2] });
        Assert.Contains(p.MensajesConsola, m => m.Texto == Localization.Localize("NuevaRonda") + " 1");
        Assert.EndsWith(p.MensajesConsola.Last().Texto, Mesa.Texto("lblConsola"));
    }

    [Fact]
    public void ElTercerSeisMandaACasaLaUltimaFichaMovida()
    {
        Mesa.Jugar();
        Player verde = Mesa.Turno(0);
        Ficha f1 = Mesa.Poner(verde, 1, 10);
        verde.ultimaFichaMovida = 1;
        // LanzarDados rolls at random, so the loop retries up to 1000 times. Each pass resets
        // Seises to 2 and the state to TirarDados, until a six sends piece 1, marked as the last
        // one moved, home.
        for (int k = 0; k < 1000 && !f1.Casa; k++)
        {
            verde.Seises = 2;
            AppScript.gameMode = GameState.TirarDados;
            AppScript.LanzarDados();
        }
        Assert.True(verde.HaSacadoUn(6));
        Assert.Same(verde.casas[0], f1.Cas);
        Assert.Equal(0, verde.Seises);
        Assert.Equal(GameState.CambioTurno, AppScript.gameMode);
    }

    [Fact]
    public void UnOrdenadorQueAcabaPreguntaSiSeguir()
    {
        Partida p = Mesa.Jugar();
        Player verde = p.Players[0];
        Player amarillo = Mesa.Turno(1);
        // Three yellow pieces already stand on goals and the fourth on route index 70. A 1 reaches
        // 71, one past the last route index, which is the goal.
        for (int n = 0; n < 3; n++)
            amarillo.Fichas[n].Cas = amarillo.metas[n];
        Mesa.Poner(amarillo, 4, 70);
        Mesa.Tirar(amarillo, 1);
        AppScript.gameMode = GameState.Roll;
        Escena.Correr();
        Assert.True(amarillo.HaGanado());
        Assert.Equal(UIMode.Msg, AppScript.uiMode);
        Assert.Equal(Localization.Localize("QContinuarPartida").Replace("{0}", amarillo.Nombre), Mesa.Texto("Msg"));
        Mesa.Pulsar("SiMsg");
        Assert.Equal(UIMode.Game, AppScript.uiMode);
        Assert.Same(verde, p.JugadorActual);
        Assert.Equal(4, amarillo.StatPartida.Puntuacion);
        Assert.False(p.Acabada);
    }

    [Fact]
    public void EnPartidaZoomConsolaYPausa()
    {
        Partida p = Mesa.Jugar();
        Mesa.Turno(0);
        float[] niveles = { AppScript.posCamMin.y - 0.1f, AppScript.posCamMax.y, AppScript.tap.startPosition.y - 0.1f };
        foreach (float y in niveles)
        {
            Mesa.Pulsar("Zoom");
            Assert.Equal(y, Camera.main.transform.position.y, 3);
            Assert.Equal(TouchState.Idle, AppScript.touchstate);
        }
        Mesa.Pulsar("Console");
        Assert.Equal(UIMode.Stats, AppScript.uiMode);
        // RestartGame asks with Si and No only. No returns to the paused game, while Si further
        // down restarts at round 0 in the draw.
        Mesa.Pulsar("Back", "Pause", "RestartGame");
        Assert.False(Mesa.Visible("AceptarMsg"));
        Mesa.Pulsar("NoMsg");
        Assert.Equal(UIMode.Pause, AppScript.uiMode);
        Mesa.Pulsar("Back", "Options", "ContinueGamePause");
        Assert.Equal(UIMode.Game, AppScript.uiMode);
        Mesa.Pulsar("Pause", "Help");
        Assert.Equal(UIMode.Help, AppScript.uiMode);
        Mesa.Pulsar("Back", "RestartGame", "SiMsg");
        Assert.Equal(UIMode.Game, AppScript.uiMode);
        Assert.Equal(0, p.Ronda);
        Assert.Equal(GameState.Sorteo, AppScript.gameMode);
    }
}
