using UnityEngine;

/// <summary>
/// A die on the table: its object, the value it counts for, and whether it is the chosen one.
/// </summary>
public class Dado
{
    #region Variables
    private GameObject objeto;
    private int valor;
    private bool seleccionado;
    #endregion

    /// <summary>
    /// Puts the die's prefab on the table beside the given position.
    /// </summary>
    public Dado(int valor, Vector3 pos)
    {
        this.valor = valor;
        objeto = Object.Instantiate(Resources.Load("Prefabs/Dado"), pos, Quaternion.identity) as GameObject;
    }

    #region Propiedades
    public GameObject Objeto { get { return objeto; } }
    public int Valor { get { return valor; } }
    public bool Seleccionado { get { return seleccionado; } set { seleccionado = value; } }
    #endregion
}
