/// <summary>
/// The result of one die of a roll, and whether it has been used.
/// </summary>
public class TiradaDado
{
    private int resultado;
    private bool procesada;

    public int Resultado { get { return resultado; } set { resultado = value; } }
    public bool Procesada { get { return procesada; } set { procesada = value; } }
}
