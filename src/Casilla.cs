using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// One square of the board: its flags from the board file, where its two pieces stand, and the
/// questions the rules ask about the pieces on it.
/// </summary>
public class Casilla
{
    #region Variables
    private int id;
    private Tablero tab;
    private bool seguro;
    private bool casa;
    private bool meta;
    private bool inicioTrayecto;
    private bool pasillo;
    private bool finalTrayecto;
    private Vector3 position;
    private Vector3 position2;
    private ColorJuego color;
    #endregion

    #region Propiedades
    public int Id { get { return id; } set { id = value; } }
    public Tablero Tab { get { return tab; } set { tab = value; } }
    public bool Seguro { get { return seguro; } set { seguro = value; } }
    public bool Casa { get { return casa; } set { casa = value; } }
    public bool Meta { get { return meta; } set { meta = value; } }
    public bool InicioTrayecto { get { return inicioTrayecto; } set { inicioTrayecto = value; } }
    public bool Pasillo { get { return pasillo; } set { pasillo = value; } }
    public bool FinalTrayecto { get { return finalTrayecto; } set { finalTrayecto = value; } }
    public Vector3 Position { get { return position; } set { position = value; } }
    public Vector3 Position2 { get { return position2; } set { position2 = value; } }
    public ColorJuego Color { get { return color; } set { color = value; } }
    #endregion

    #region Fichas
    /// <summary>
    /// The pieces of the players in the game that stand on this square.
    /// </summary>
    private List<Ficha> Fichas()
    {
        return AppScript.partida.AllFichas().Where(f => f.Cas == this).ToList();
    }

    public Ficha getFichaPos1()
    {
        return Fichas().FirstOrDefault(f => f.PosFicha == PosicionFicha.Primera);
    }

    public Ficha getFichaPos2()
    {
        return Fichas().FirstOrDefault(f => f.PosFicha == PosicionFicha.Segunda);
    }

    public bool TieneFicha()
    {
        return Fichas().Count > 0;
    }

    public bool Ocupada()
    {
        return Fichas().Count > 1;
    }

    /// <summary>
    /// Two pieces of one colour make a barrier; two colours only with barrerasMulti, which only a
    /// safe square can hold. On a white square that is not safe it holds only with barrerasBlancas.
    /// </summary>
    public bool Bloqueada()
    {
        List<Ficha> fichas = Fichas();
        return fichas.Count > 1
            && (fichas[0].Jugador.Color == fichas[1].Jugador.Color || AppScript.opciones.barrerasMulti)
            && (Seguro || Color != ColorJuego.Blanco || AppScript.opciones.barrerasBlancas);
    }

    public bool BloqueadaColor(ColorJuego c)
    {
        List<Ficha> fichas = Fichas();
        return fichas.Count > 1 && fichas.All(f => f.Jugador.Color == c);
    }

    /// <summary>
    /// Rival pieces, not the current player's, within n loop squares ahead of this one.
    /// </summary>
    public int numeroFichasDelante(int n)
    {
        return FichasRivales(n, 1);
    }

    public int numeroFichasDetras(int n)
    {
        return FichasRivales(n, -1);
    }

    private int FichasRivales(int n, int sentido)
    {
        List<Casilla> bucle = Tab.Bucle();
        int i = bucle.IndexOf(this);
        if (i < 0)
            return 0;
        List<Casilla> cerca = Enumerable.Range(1, n).Select(k => bucle[((i + sentido * k) % bucle.Count + bucle.Count) % bucle.Count]).ToList();
        return AppScript.partida.AllFichas().Count(f => cerca.Contains(f.Cas) && f.Jugador != AppScript.partida.JugadorActual);
    }
    #endregion
}
