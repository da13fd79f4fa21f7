/*
 * Handles the About screen. UICamera.selectedObject names the pressed button, and the switch opens
 * external share or store pages built from AppScript.appName or vendorName, or goes back to the
 * main menu.
 */
using UnityEngine;

public class MenuAbout : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnClick()
    {
        GameObject g = UICamera.selectedObject;

        switch (g.name)
        {
            case "Facebook":
                Application.OpenURL("http://www.facebook.com/sharer.php?u=https://play.google.com/store/apps/details?id=" + AppScript.appName);
                // Sharing or rating sets SetBloqueadoDisponible; while it stays false,
                // MenuGameOptions forces the game to one die.
                if (AppScript.opciones.SetBloqueadoDisponible == false)
                {
                    AppScript.opciones.SetBloqueadoDisponible = true;
                }
                break;
            case "Twitter":
                Application.OpenURL("https://twitter.com/share?url=https://play.google.com/store/apps/details?id=" + AppScript.appName);
                if (AppScript.opciones.SetBloqueadoDisponible == false)
                {
                    AppScript.opciones.SetBloqueadoDisponible = true;
                }
                break;
            case "Rate":
                Application.OpenURL("market://details?id=" + AppScript.appName);
                if (AppScript.opciones.SetBloqueadoDisponible == false)
                {
                    AppScript.opciones.SetBloqueadoDisponible = true;
                }
                break;
            case "More":
                Application.OpenURL("market://search?q=" + AppScript.vendorName);
                break;
            case "Back":
                // Back goes straight to the main menu rather than to the last mode stored on
                // AppScript's lists.
                AppScript.SetMode(AppMode.Menu, true);
                AppScript.SetUIMode(UIMode.Main, true);
                break;
        }
    }
}
