/*
 * Holds a text together with a ColorJuego through two plain get/set properties, with an empty
 * constructor and one that fills both.
 */
using UnityEngine;

public class Mensaje
{
    #region Variables
    private string texto;
    private ColorJuego color;
    #endregion

    #region Propiedades
    public ColorJuego Color
    {
        get { return this.color; }
        set { this.color = value; }
    }
    public string Texto
    {
        get { return this.texto; }
        set { this.texto = value; }
    }
    #endregion

    #region Constructoras

    public Mensaje()
    {
        
    }

    public Mensaje(string texto, ColorJuego col)
    {
        this.Texto = texto;
        this.Color = col;
    }

    #endregion
}
