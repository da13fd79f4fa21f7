using System;
using UnityEngine;

/// <summary>
/// What the menu buttons share: stepping an option to its next value, choosing a die, effects.
/// </summary>
public static class Utilidades
{
    #region Opciones
    /// <summary>
    /// The option steps in AppScript.opciones, and in the game too when aceptar or while the game
    /// has not begun.
    /// </summary>
    public static void ClickDificultad(GameObject g, bool aceptar)
    {
        AppScript.opciones.Dificultad = Siguiente(AppScript.opciones.Dificultad);
        if (aceptar || !AppScript.partida.Comenzada)
            AppScript.partida.Dificultad = AppScript.opciones.Dificultad;
        Etiqueta(g, AppScript.opciones.Dificultad);
    }

    public static void ClickDados(GameObject g, bool aceptar)
    {
        AppScript.opciones.NumeroDados = Siguiente(AppScript.opciones.NumeroDados);
        if (aceptar || !AppScript.partida.Comenzada)
            AppScript.partida.NumeroDados = AppScript.opciones.NumeroDados;
        Etiqueta(g, AppScript.opciones.NumeroDados);
    }

    public static void ClickBaraja(GameObject g, bool aceptar)
    {
        AppScript.opciones.tipoBaraja = Siguiente(AppScript.opciones.tipoBaraja);
        if (aceptar || !AppScript.partida.Comenzada)
        {
            AppScript.partida.TipoBaraja = AppScript.opciones.tipoBaraja;
            AppScript.partida.Bar = AppScript.opciones.tipoBaraja == TipoBaraja.Espanola ? AppScript.barajaEsp : AppScript.barajaPok;
        }
        Etiqueta(g, AppScript.opciones.tipoBaraja);
    }

    public static void ClickTablero(GameObject g, bool aceptar)
    {
        AppScript.opciones.tipoTablero = Siguiente(AppScript.opciones.tipoTablero);
        if (aceptar || !AppScript.partida.Comenzada)
            AppScript.partida.TipoTablero = AppScript.opciones.tipoTablero;
        Etiqueta(g, AppScript.opciones.tipoTablero);
    }

    /// <summary>
    /// The seat's type steps Human, CPU, No.
    /// </summary>
    public static void ClickPlayer(GameObject g, int i)
    {
        Player p = AppScript.partida.Players[i];
        p.Tipo = Siguiente(p.Tipo);
        Etiqueta(g, p.Tipo);
    }

    private static T Siguiente<T>(T valor) where T : Enum
    {
        return (T)(object)(((int)(object)valor + 1) % Enum.GetValues(typeof(T)).Length);
    }

    /// <summary>
    /// Shows a value on the label of a button.
    /// </summary>
    public static void Etiqueta(GameObject g, object valor)
    {
        g.GetComponent<UILabel>().text = valor.ToString();
    }
    #endregion

    #region Dados
    /// <summary>
    /// ScoreButton is die 0 and ScoreButton2 die 1; an unused die becomes the one to play.
    /// </summary>
    public static void ClickScore(GameObject g)
    {
        int i = g.name == "ScoreButton" ? 0 : 1;
        Tirada t = AppScript.partida.JugadorActual.UltimaTirada;
        if (AppScript.gameMode == GameState.SeleccionDado && i < t.Tiradas.Count && !t.Tiradas[i].Procesada)
        {
            AppScript.dadoElegido = i;
            SelectScore(i);
            AppScript.gameMode = GameState.SeleccionFicha;
        }
    }

    /// <summary>
    /// Shows the unused dice of the current player on the score buttons, die i in brackets as the
    /// chosen one; 99 chooses none.
    /// </summary>
    public static void SelectScore(int i)
    {
        Player p = AppScript.partida.JugadorActual;
        for (int d = 0; d < 2; d++)
        {
            string texto = "";
            if (d < p.dados.Count && !p.UltimaTirada.Tiradas[d].Procesada)
                texto = d == i ? "[" + p.dados[d].Valor + "]" : p.dados[d].Valor.ToString();
            Etiqueta(GameObject.Find(d == 0 ? "ScoreButton" : "ScoreButton2"), texto);
        }
    }
    #endregion

    public static void CrearEfecto(string nombre, Vector3 pos)
    {
        if (AppScript.opciones.Effects)
            UnityEngine.Object.Instantiate(Resources.Load("Prefabs/" + nombre), pos, Quaternion.identity);
    }
}
