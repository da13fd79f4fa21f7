/*
 * Shows a modal message box. CrearDialogo stores the title, text, button layout, callback kind and
 * the screen to return to in static fields. It fills the title and message labels, leaves only the
 * buttons that match the type, and switches the app into message mode. MenuMsg later reads
 * Funcion, Modo and UIModo to decide where a button press leads. CerrarDialogo turns all five
 * buttons back on.
 */
using System;
using UnityEngine;

[System.Serializable]
public static class Dialogo
{
    #region Variables
    public static string Titulo;
    public static string Mensaje;
    public static TipoMensaje Tipo;
    public static FuncionMensaje Funcion;
    public static AppMode Modo;
    public static UIMode UIModo;
    public static bool atendido;
    private static UILabel lblTitle, lblMsg;
    #endregion

    /// <summary>
    /// modo and uiModo are the screen that MenuMsg restores on Cancel, No or a plain Accept; the
    /// callers shown pass the current appMode and uiMode.
    /// </summary>
    public static void CrearDialogo(string titulo, string mensaje, FuncionMensaje funcionMensaje, TipoMensaje tipo, AppMode modo, UIMode uiModo)
    {
        Titulo = titulo;
        Mensaje = mensaje;
        Tipo = tipo;
        Modo = modo;
        UIModo = uiModo;
        Funcion = funcionMensaje;

        GameObject TitleMsg = GameObject.Find("TitleMsg");
        GameObject textMsg = GameObject.Find("Msg");

        // All five buttons are switched on first, so the switch below only has to hide the ones a
        // type does not use; a type not listed there keeps all five visible.
        NGUITools.SetActive(AppScript.btnSi, true);
        NGUITools.SetActive(AppScript.btnNo, true);
        NGUITools.SetActive(AppScript.btnAceptar, true);
        NGUITools.SetActive(AppScript.btnCancelar, true);
        NGUITools.SetActive(AppScript.btnAceptarSolo, true);

        // If either label object is not found, the exception message is kept in
        // AppScript.Excepcion and the dialog still opens, without its text.
        try
        {
            lblTitle = (UILabel)TitleMsg.GetComponent(typeof(UILabel));
            lblMsg = (UILabel)textMsg.GetComponent(typeof(UILabel));
            lblTitle.text = Titulo;
            lblMsg.text = Mensaje;
        }
        catch (System.Exception e)
        {
            AppScript.Excepcion = e.Message;
        }

        // Ok leaves only btnAceptarSolo, OkCancel leaves btnAceptar and btnCancelar, and SiNo
        // leaves btnSi and btnNo.
        switch (Tipo)
        {
            case TipoMensaje.Ok:
                NGUITools.SetActive(AppScript.btnSi, false);
                NGUITools.SetActive(AppScript.btnNo, false);
                NGUITools.SetActive(AppScript.btnAceptar, false);
                NGUITools.SetActive(AppScript.btnCancelar, false);
            break;
            case TipoMensaje.OkCancel:
                NGUITools.SetActive(AppScript.btnSi, false);
                NGUITools.SetActive(AppScript.btnNo, false);
                NGUITools.SetActive(AppScript.btnAceptarSolo, false);
            break;
            case TipoMensaje.SiNo:
                NGUITools.SetActive(AppScript.btnAceptar, false);
                NGUITools.SetActive(AppScript.btnCancelar, false);
                NGUITools.SetActive(AppScript.btnAceptarSolo, false);
            break;
        }

        AppScript.SetMode(AppMode.Msg, false);
        AppScript.SetUIMode(UIMode.Msg, false);
    }

    public static void CerrarDialogo()
    {
        NGUITools.SetActive(AppScript.btnSi, true);
        NGUITools.SetActive(AppScript.btnNo, true);
        NGUITools.SetActive(AppScript.btnAceptar, true);
        NGUITools.SetActive(AppScript.btnCancelar, true);
        NGUITools.SetActive(AppScript.btnAceptarSolo, true);
    }
}
