/*
 * Exercises the menus by clicking buttons by name with Mesa.Pulsar, which fails the test when a
 * button is not on the shown panel. Each test then reads uiMode and the labels and visibility of
 * named objects. The tests cover start-up, the Back history, starting over an unfinished game,
 * game options and seat checks, help texts and the About links.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>
/// The menus, clicked by name on the shown panel as the player program does.
/// </summary>
public class Menus
{
    [Fact]
    public void AlArrancarMuestraElMenuPrincipalConTodoLeido()
    {
        Mesa.Nueva();
        Assert.Equal(UIMode.Main, AppScript.uiMode);
        Assert.True(Mesa.Visible("PanelMain"));
        Assert.False(Mesa.Visible("PanelGame"));
        Assert.False(Mesa.Visible("ContinueGameMain"));
        // Both boards are loaded at start-up: 128 squares for tableroP4 and 192 for tableroP6.
        Assert.Equal(128, AppScript.tableroP4.Casillas.Count);
        Assert.Equal(192, AppScript.tableroP6.Casillas.Count);
        Assert.NotEmpty(GUI.Etiquetas);
    }

    [Fact]
    public void BackVuelvePorElHistorial()
    {
        Mesa.Nueva();
        // Each Back returns to the panel that opened the current one, so this chain ends on
        // Opciones and the next one on Main.
        Mesa.Pulsar("Options", "VideoOptions", "Back", "AudioOptions", "Back", "GameOptions", "Back");
        Assert.Equal(UIMode.Opciones, AppScript.uiMode);
        Mesa.Pulsar("Back", "Help", "Back", "About", "Back", "Stats", "Back");
        Assert.Equal(UIMode.Main, AppScript.uiMode);
        Assert.Equal(AppMode.Menu, AppScript.appMode);
    }

    [Fact]
    public void NuevaPartidaConOtraSinAcabarPregunta()
    {
        Partida vieja = Mesa.Jugar();
        Mesa.Turno(0);
        Mesa.Pulsar("Pause", "MainMenu");
        Assert.True(Mesa.Visible("ContinueGameMain"));
        Mesa.Pulsar("NewGame");
        Assert.Equal(UIMode.Msg, AppScript.uiMode);
        Assert.Equal(Localization.Localize("QNuevoJuego"), Mesa.Texto("Msg"));
        // The new-game question is answered with AceptarMsg or CancelarMsg, and SiMsg stays
        // hidden.
        Assert.False(Mesa.Visible("SiMsg"));
        Mesa.Pulsar("CancelarMsg");
        Assert.Equal(UIMode.Main, AppScript.uiMode);
        Assert.Same(vieja, AppScript.partida);
        // Accepting drops the old game, creates a new Partida and opens the game options; Back
        // from there goes to Main.
        Mesa.Pulsar("NewGame", "AceptarMsg");
        Assert.Equal(UIMode.GameOptions, AppScript.uiMode);
        Assert.NotSame(vieja, AppScript.partida);
        Mesa.Pulsar("Back");
        Assert.Equal(UIMode.Main, AppScript.uiMode);
    }

    [Fact]
    public void LasOpcionesDeJuegoPreparanLaMesa()
    {
        Mesa.Nueva();
        // Each click advances one option by a step: one click for each option here except btn5,
        // which gets two. That gives the labels asserted below, while barrerasMulti stays off.
        Mesa.Pulsar("NewGame", "BarrerasBlancas", "Contar6", "Dificultad", "NumDados", "TipoBaraja", "TipoTablero", "btn2", "btn5", "btn5");
        Assert.True(AppScript.opciones.barrerasBlancas && AppScript.opciones.contar6);
        Assert.False(AppScript.opciones.barrerasMulti);
        Assert.Equal("Dificil", Mesa.Texto("Dificultad"));
        Assert.Equal("dos", Mesa.Texto("NumDados"));
        Assert.Equal("Poker", Mesa.Texto("TipoBaraja"));
        Assert.Equal("P6", Mesa.Texto("TipoTablero"));
        Assert.Equal("No", Mesa.Texto("btn2"));
        Assert.Equal("CPU", Mesa.Texto("btn5"));
        Assert.True(Escena.Escribir("txtP1", "Ana"));
        Mesa.Pulsar("PlayGamePlayers");
        Partida p = AppScript.partida;
        Assert.Equal(UIMode.Game, AppScript.uiMode);
        Assert.Same(AppScript.tableroP6, p.Tab);
        Assert.Same(AppScript.barajaPok, p.Bar);
        Assert.Equal(NumDados.dos, p.NumeroDados);
        Assert.Equal(new[] { "Ana", "CPU 2", "CPU 3", "CPU 4" }, p.PlayersJuego.ConvertAll(j => j.Nombre));
    }

    [Fact]
    public void UnaMesaNoValidaDaError()
    {
        Mesa.Nueva();
        // A single click on btn5 already makes JugadoresValidos fail, before play is pressed.
        Mesa.Pulsar("NewGame", "btn5");
        Assert.False(AppScript.partida.JugadoresValidos());
        Mesa.Pulsar("btn5", "btn5", "btn1");
        Assert.Equal("CPU", Mesa.Texto("btn1"));
        Mesa.Pulsar("PlayGamePlayers");
        Assert.Equal(UIMode.Msg, AppScript.uiMode);
        Assert.Equal(Localization.Localize("QErrorPlayers"), Mesa.Texto("Msg"));
        Mesa.Pulsar("CancelarMsg");
        Assert.Equal(UIMode.GameOptions, AppScript.uiMode);
        // Cancel keeps the options open to change the seats, while Accept leaves for the main
        // menu.
        Mesa.Pulsar("PlayGamePlayers", "AceptarMsg");
        Assert.Equal(UIMode.Main, AppScript.uiMode);
    }

    [Fact]
    public void LaAyudaMuestraSusTextos()
    {
        Mesa.Nueva();
        Mesa.Pulsar("Help", "HelpApp");
        Assert.Equal(Localization.Localize("AyudaAplicacion"), Mesa.Texto("lblHelp"));
        Mesa.Pulsar("HelpJuego");
        Assert.Equal(Localization.Localize("AyudaJuego"), Mesa.Texto("lblHelp"));
    }

    [Fact]
    public void AcercaDeAbreSusDirecciones()
    {
        Mesa.Nueva();
        // Link clicks are read from console output: Console.Out is swapped for a StringWriter and
        // restored in finally, even when a click fails its assert. Tests run one at a time because
        // of the assembly attribute in Mesa, so this process-wide writer only catches this test's
        // lines.
        TextWriter consola = Console.Out;
        StringWriter salida = new StringWriter();
        Console.SetOut(salida);
        try
        {
            Mesa.Pulsar("About", "Facebook", "Twitter", "Rate", "More", "Back");
        }
        finally
        {
            Console.SetOut(consola);
        }
        string[] abiertas = salida.ToString().Split('\n', StringSplitOptions.RemoveEmptyEntries);
        Assert.Equal(4, abiertas.Length);
        Assert.All(abiertas, a => Assert.StartsWith("open: ", a));
        // Four of the five clicks write an open line, and the last one, from More, ends with a
        // search for vendorName.
        Assert.EndsWith("search?q=" + AppScript.vendorName, abiertas[3].Trim());
        Assert.Equal(UIMode.Main, AppScript.uiMode);
    }
}
