/// <summary>
/// One card: its deck, number and suit.
/// </summary>
public class Carta
{
    #region Variables
    private int id;
    /// <summary>
    /// The deck this card belongs to; Palo alone does not say which, since one enum holds the suits
    /// of both deck types.
    /// </summary>
    private Baraja bar;
    private int numero;
    private Palo palo;
    #endregion

    #region Propiedades
    public int Id { get { return id; } set { id = value; } }
    public Baraja Bar { get { return bar; } set { bar = value; } }
    public int Numero { get { return numero; } set { numero = value; } }
    public Palo Palo { get { return palo; } set { palo = value; } }
    #endregion
}
