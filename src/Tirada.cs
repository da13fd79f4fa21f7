using System;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// One roll of a player: when it was made and the result of each die.
/// </summary>
public class Tirada
{
    #region Variables
    private int id;
    private DateTime fecha;
    private List<TiradaDado> tiradas = new List<TiradaDado>();
    #endregion

    #region Propiedades
    public int Id { get { return id; } set { id = value; } }
    public DateTime Fecha { get { return fecha; } set { fecha = value; } }
    public List<TiradaDado> Tiradas { get { return tiradas; } set { tiradas = value; } }

    public int Total { get { return tiradas.Sum(t => t.Resultado); } }

    /// <summary>
    /// True once every die of the roll has been used.
    /// </summary>
    public bool Procesada { get { return tiradas.All(t => t.Procesada); } }
    #endregion
}
