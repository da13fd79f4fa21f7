using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game as the player program does, in a data folder of its own, and helps set a table.
/// </summary>
public static class Mesa
{
    public static string Datos;

    /// <summary>A fresh data folder, then the scene and its first frames.</summary>
    public static void Nueva()
    {
        Datos = Path.Combine(Path.GetTempPath(), "parchis-" + Guid.NewGuid().ToString("N"));
        Abrir();
    }

    /// <summary>The scene anew on the same data folder, as a second run of the program.</summary>
    public static void Abrir()
    {
        Environment.SetEnvironmentVariable("PARCHIS_DATA", Datos);
        Escena.Crear();
        Escena.Correr();
    }

    public static void Pulsar(params string[] botones)
    {
        foreach (string b in botones)
        {
            Assert.True(Escena.Pulsar(b), b + " is not on " + AppScript.uiMode);
            Escena.Correr();
        }
    }

    public static string Texto(string nombre)
    {
        return GameObject.Find(nombre).GetComponent<UILabel>().text;
    }

    public static bool Visible(string nombre)
    {
        return GameObject.Find(nombre).activeSelf;
    }

    /// <summary>A new game with the default table, stopped at the draw.</summary>
    public static Partida Jugar(params string[] opciones)
    {
        Nueva();
        Pulsar("NewGame");
        Pulsar(opciones);
        Pulsar("PlayGamePlayers");
        return AppScript.partida;
    }

    /// <summary>The draw done with the seats' order kept: the turn of the player at index turno.</summary>
    public static Player Turno(int turno)
    {
        Partida p = AppScript.partida;
        p.PlayersJuego.ForEach(j => j.Empate = false);
        p.Ronda = 1;
        p.Turno = turno;
        AppScript.gameMode = GameState.TirarDados;
        return p.JugadorActual;
    }

    /// <summary>Gives the player a roll with these dice, as LanzarDados records one.</summary>
    public static void Tirar(Player j, params int[] dados)
    {
        Tirada t = new Tirada();
        t.Tiradas.AddRange(dados.Select(d => new TiradaDado { Resultado = d }));
        j.Tiradas.Add(t);
        j.AddDados();
    }

    /// <summary>Puts piece n on square i of its route.</summary>
    public static Ficha Poner(Player j, int n, int i)
    {
        Ficha f = j.Fichas[n - 1];
        f.PosFicha = j.trayecto[i].TieneFicha() ? PosicionFicha.Segunda : PosicionFicha.Primera;
        f.Cas = j.trayecto[i];
        return f;
    }

    /// <summary>Frames until the hop of the piece being moved has ended.</summary>
    public static void Saltar()
    {
        do
            Escena.Frame();
        while (AppScript.gameMode == GameState.Movimiento);
    }

    /// <summary>A new game of computer players only, set as PlayGamePlayers sets a table.</summary>
    public static Partida SoloCPU()
    {
        Nueva();
        Pulsar("NewGame");
        Partida p = AppScript.partida;
        p.Players[0].Tipo = TipoPlayer.CPU;
        p.Tab = AppScript.tableroP4;
        p.CrearJugadores();
        p.ActualizarTrayectos();
        AppScript.gameMode = GameState.Inicio;
        AppScript.SetMode(AppMode.Game, false);
        AppScript.SetUIMode(UIMode.Game, false);
        Escena.Correr();
        return p;
    }
}
