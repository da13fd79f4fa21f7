using System.Collections.Generic;

/// <summary>
/// A deck of cards as Ficheros.LeerBaraja reads it.
/// </summary>
public class Baraja
{
    private List<Carta> cartas = new List<Carta>();

    public List<Carta> Cartas { get { return cartas; } set { cartas = value; } }
}
