using System.Collections.Generic;
using System.Linq;

/// <summary>
/// A board: its type and its squares, as Ficheros.LeerTablero reads them.
/// </summary>
public class Tablero
{
    #region Variables
    private TipoTablero tipo;
    private List<Casilla> casillas = new List<Casilla>();
    #endregion

    #region Constructoras
    public Tablero()
    {
    }

    public Tablero(TipoTablero tipo)
    {
        this.tipo = tipo;
    }
    #endregion

    #region Propiedades
    public List<Casilla> Casillas { get { return casillas; } set { casillas = value; } }
    #endregion

    /// <summary>
    /// Null when no square has this id, as for the 0 that stands for no square.
    /// </summary>
    public Casilla CasillaById(int id)
    {
        return casillas.FirstOrDefault(c => c.Id == id);
    }

    /// <summary>
    /// The loop squares, neither home, goal nor corridor, in Id order.
    /// </summary>
    public List<Casilla> Bucle()
    {
        return casillas.Where(c => !c.Casa && !c.Meta && !c.Pasillo).OrderBy(c => c.Id).ToList();
    }
}
