using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// One of the six seats: who plays it, its pieces and route, its rolls and dice, its panel and
/// its statistics.
/// </summary>
public class Player
{
    #region Variables
    private int id;
    private string nombre;
    private TipoPlayer tipo;
    private ColorJuego color;
    private Estadistica statPartida = new Estadistica();
    private Estadistica statTotal = new Estadistica();
    private List<Tirada> tiradas = new List<Tirada>();
    private int seises;
    private bool empate;

    public List<Ficha> fichas = new List<Ficha>();
    /// <summary>
    /// The squares a piece walks from its exit to the end of its corridor; the goal comes after.
    /// </summary>
    public List<Casilla> trayecto = new List<Casilla>();
    public List<Casilla> casas = new List<Casilla>();
    public List<Casilla> metas = new List<Casilla>();
    public List<Dado> dados = new List<Dado>();
    public int ultimaFichaMovida = -1;
    /// <summary>
    /// A bonus to move instead of the dice: 20 after a capture, 10 on reaching the goal.
    /// </summary>
    public int mueve;
    public HUD hud;
    #endregion

    #region Constructora
    public Player(int id, string nombre, TipoPlayer tipo, ColorJuego color)
    {
        this.id = id;
        this.nombre = nombre;
        this.tipo = tipo;
        this.color = color;
        hud = new HUD(id);
    }
    #endregion

    #region Propiedades
    public int Id { get { return id; } set { id = value; } }
    public string Nombre { get { return nombre; } set { nombre = value; } }
    public TipoPlayer Tipo { get { return tipo; } set { tipo = value; } }
    public ColorJuego Color { get { return color; } set { color = value; } }
    public List<Ficha> Fichas { get { return fichas; } }
    public Estadistica StatPartida { get { return statPartida; } set { statPartida = value; } }
    public Estadistica StatTotal { get { return statTotal; } set { statTotal = value; } }
    public List<Tirada> Tiradas { get { return tiradas; } set { tiradas = value; } }
    public Tirada UltimaTirada { get { return tiradas.LastOrDefault(); } }
    /// <summary>
    /// Rolls in a row with a six; more than 0 gives the player another roll.
    /// </summary>
    public int Seises { get { return seises; } set { seises = value; } }
    /// <summary>
    /// Still in the draw for the first turn.
    /// </summary>
    public bool Empate { get { return empate; } set { empate = value; } }
    public bool HaMovidoYa { get { return UltimaTirada.Tiradas.Any(t => t.Procesada); } }
    public int DadoSeleccionado { get { return dados.First(d => d.Seleccionado).Valor; } }
    #endregion

    #region Dados y fichas
    /// <summary>
    /// Puts the dice of the last roll on the table. With contar6 a six counts seven once no piece
    /// is left at home.
    /// </summary>
    public void AddDados()
    {
        foreach (Dado d in dados)
            AppScript.RemoveDice(d);
        dados.Clear();
        if (UltimaTirada == null)
            return;
        foreach (TiradaDado td in UltimaTirada.Tiradas)
        {
            int valor = (td.Resultado == 6 && AppScript.opciones.contar6 && !TieneFichasCasa()) ? 7 : td.Resultado;
            dados.Add(new Dado(valor, casas.Count > 0 ? casas[0].Position + new Vector3(dados.Count, 1, 0) : Vector3.up));
        }
    }

    public void DestruirHalos()
    {
        foreach (Ficha f in fichas)
        {
            Object.Destroy(f.halo);
            f.halo = null;
        }
    }

    public void DestruirPrefabs()
    {
        foreach (Ficha f in fichas)
            Object.Destroy(f.prefab);
        foreach (Dado d in dados)
            AppScript.RemoveDice(d);
    }

    public bool TieneFichasCasa()
    {
        return fichas.Any(f => f.Casa);
    }

    /// <summary>
    /// After a six a barrier of this player on the loop must be opened: true when a piece other
    /// than id stands in one and can move by tirada.
    /// </summary>
    public bool TieneOtrasFichasBarreraMovibles(int id, int tirada)
    {
        return fichas.Any(f => f.Id != id && !f.Cas.Pasillo && f.Cas.BloqueadaColor(color) && f.PuedeMoverse(tirada));
    }

    public bool HaSacadoUn(int n)
    {
        return UltimaTirada.Tiradas.Any(t => t.Resultado == n);
    }

    public bool HaGanado()
    {
        return fichas.All(f => f.Cas != null && f.Meta);
    }

    /// <summary>
    /// Builds the route from the board of the game: from this colour's exit along the loop to the
    /// colour's last loop square, then its corridor. A piece with no square goes home.
    /// </summary>
    public void ActualizarTrayecto()
    {
        List<Casilla> todas = AppScript.partida.Tab.Casillas.OrderBy(c => c.Id).ToList();
        List<Casilla> bucle = AppScript.partida.Tab.Bucle();
        trayecto.Clear();
        int i = bucle.FindIndex(c => c.InicioTrayecto && c.Color == color);
        while (true)
        {
            trayecto.Add(bucle[i]);
            if (bucle[i].FinalTrayecto && bucle[i].Color == color)
                break;
            i = (i + 1) % bucle.Count;
        }
        trayecto.AddRange(todas.Where(c => c.Pasillo && c.Color == color));
        casas = todas.Where(c => c.Casa && c.Color == color).ToList();
        metas = todas.Where(c => c.Meta && c.Color == color).ToList();
        foreach (Ficha f in fichas.Where(f => f.Cas == null))
        {
            f.Cas = casas[f.Id - 1];
            f.PosFicha = PosicionFicha.Primera;
            f.prefab.transform.position = f.Cas.Position;
        }
    }
    #endregion

    #region Estadisticas
    /// <summary>
    /// Progress of the game in percent: the squares the four pieces have walked of their route.
    /// </summary>
    public void ActualizarEstadisticaPartida()
    {
        float pasos = fichas.Sum(f => f.Meta ? trayecto.Count : trayecto.IndexOf(f.Cas) + 1);
        StatPartida.Progreso = pasos * 100 / (fichas.Count * trayecto.Count);
    }

    /// <summary>
    /// Adds the finished game into the totals of a seat that played it. The game's Puntuacion is
    /// its place counted from the last, so the first to finish holds the number of players.
    /// </summary>
    public void ActualizarEstadistica()
    {
        if (tipo == TipoPlayer.No)
            return;
        int jugadas = StatTotal.PartidasGanadas + StatTotal.PartidasPerdidas;
        StatTotal.Progreso = (StatTotal.Progreso * jugadas + StatPartida.Progreso) / (jugadas + 1);
        if (StatPartida.Puntuacion == AppScript.partida.PlayersJuego.Count)
            StatTotal.PartidasGanadas++;
        else
            StatTotal.PartidasPerdidas++;
        StatTotal.Puntuacion += StatPartida.Puntuacion;
        StatTotal.FichasCasa += StatPartida.FichasCasa;
        StatTotal.FichasComidas += StatPartida.FichasComidas;
        StatTotal.FichasPerdidas += StatPartida.FichasPerdidas;
    }
    #endregion
}
