/*
 * Shows one player's score panel on the board. The constructor finds the panel and its parts by
 * names built from the player id, so id 2 looks up "P2", "P2Barra", "P2Name" and so on, and it
 * hides the turn marker. Actualizar moves the panel and rewrites its counters, percentage, name,
 * icon and progress bar each time it is called. Eliminar parks the panel off screen instead of
 * destroying it.
 */
using UnityEngine;

public class HUD
{
    #region Variables
    public int id;
    public GameObject Panel;
    public GameObject Barra;
    public GameObject Datos;
    public GameObject Nombre;
    public GameObject Porcentaje;
    public GameObject Turno;
    public GameObject Icono;
    #endregion

    #region Constructora
    public HUD(int id)
    {
        this.id = id;
        // If a step here throws, the message goes to AppScript.Excepcion and any fields after that
        // step stay unassigned.
        try
        {
            Panel = GameObject.Find("P" + id.ToString());
            Barra = GameObject.Find("P" + id.ToString() + "Barra");
            Datos = GameObject.Find("P" + id.ToString() + "Datos");
            Nombre = GameObject.Find("P" + id.ToString() + "Name");
            Porcentaje = GameObject.Find("P" + id.ToString() + "Porc");
            Turno = GameObject.Find("P" + id.ToString() + "Turno");
            Icono = GameObject.Find("P" + id.ToString() + "Icono");
            NGUITools.SetActive(Turno, false);
        }
        catch (System.Exception e)
        {
            AppScript.Excepcion = e.Message;
        }
    }
    #endregion

    #region Web Player
    public void Actualizar(Vector3 pos, string nombre, float porc, int fichasMeta, int fichasComidas, int fichasPerdidas, TipoPlayer tipo)
    {
        Panel.transform.position = pos;
        
        if (Datos.GetComponent<TextMesh>() != null)
        {
            TextMesh datos = Datos.GetComponent<TextMesh>();
            // Shows the three counts as "meta/comidas/perdidas", for example 2/1/0.
            datos.text = fichasMeta.ToString()+"/"+fichasComidas.ToString()+"/"+fichasPerdidas.ToString();
        }

        if (Porcentaje.GetComponent<TextMesh>() != null)
        {
            TextMesh porcentaje = Porcentaje.GetComponent<TextMesh>();
            // The format ##0.00 gives at least one integer digit and two decimals, so 7.5 becomes
            // "7.50%".
            porcentaje.text = porc.ToString("##0.00")+"%";
        }

        if (Nombre.GetComponent<TextMesh>() != null)
        {
            TextMesh texto = Nombre.GetComponent<TextMesh>();
            // Names longer than 12 characters are cut to their first 12.
            if (nombre.Length > 12)
            {
                texto.text = nombre.Substring(0, 12);
            }
            else
            {
                texto.text = nombre;
            }
        }
        
        if (Icono.GetComponent<MeshAtlas>() != null)
        {
            MeshAtlas icono = Icono.GetComponent<MeshAtlas>();
            // The sprite name comes from the enum's numeric value, so reordering TipoPlayer
            // changes which icon is shown.
            icono.spriteName = "Player" + ((int)tipo).ToString();
        }

        //Barra
        float e = 0;
        float desp = 0.0f;

        // Width and offset grow linearly with porc: at 100 the width is 0.15 and the offset 0.75,
        // and at 40 they are 0.06 and 0.3.
        e = (porc * 0.15f) / 100;
        desp = (porc * (0.75f)) / 100;
        // At 0% the width would be zero, so a tiny width is used instead.
        if (e == 0)
            e = 0.0001f;
        Barra.transform.localScale = new Vector3(e, 0.1f, 0.02f);
        // The bar's x is 1 plus desp, so at 50% it sits at x 1.375.
        Barra.transform.localPosition = new Vector3(desp + 1, 0, -0.775f);
    }
    #endregion

    public void Eliminar()
    {
        // Moves the panel far outside the view; the object stays alive, and a later Actualizar
        // puts it back.
        Panel.transform.position = new Vector3(-100, -100, -100);
    }
}
