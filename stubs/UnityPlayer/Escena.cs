// Stand-in for the Unity player's part (there is no engine here): builds the objects that the
// scene would hold, runs the frames, sends clicks and taps, and writes what is on screen.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using TouchScript.Gestures;
using UnityEngine;

public static class Escena
{
    /// <summary>Seconds of each frame.</summary>
    public const float Paso = 0.05f;
    private static readonly HashSet<Component> iniciados = new HashSet<Component>();

    // Each panel's children: a plain name is a button with the panel's menu script; # adds a label
    // that shows its value, ~ a toggle; = is a label alone, @ an input.
    private static readonly (string panel, Type menu, string hijos)[] paneles =
    {
        ("Main", typeof(MenuMain), "Options NewGame ContinueGameMain Help Stats About Exit"),
        ("Opciones", typeof(MenuOptions), "VideoOptions AudioOptions GameOptions Back"),
        ("Video", typeof(MenuOptions), "Back"),
        ("Audio", typeof(MenuOptions), "Back"),
        ("GameOptions", typeof(MenuGameOptions), "~BarrerasBlancas ~BarrerasMulti ~Contar6 ~FichaSalida #Dificultad #NumDados #TipoBaraja #TipoTablero "
            + "#btn1 #btn2 #btn3 #btn4 #btn5 #btn6 @txtP1 @txtP2 @txtP3 @txtP4 @txtP5 @txtP6 PlayGamePlayers Back"),
        ("Help", typeof(MenuHelp), "=lblHelp HelpApp HelpJuego Back"),
        ("About", typeof(MenuAbout), "Facebook Twitter Rate More Back"),
        ("Game", typeof(MenuGame), "Roll Zoom Console Pause Options #ScoreButton #ScoreButton2 =Mark1 =lblConsola"),
        ("Pause", typeof(MenuPause), "RestartGame ContinueGamePause Back MainMenu Help"),
        ("Stats", typeof(MenuOptions), "=lblEstadisticas =lblConsolaStats Back"),
        ("Msg", typeof(MenuMsg), "=TitleMsg =Msg AceptarMsg CancelarMsg AceptarMsgSolo SiMsg NoMsg"),
    };

    /// <summary>Destroys what was there and builds the scene anew; Start runs on the first frame.</summary>
    public static void Crear()
    {
        foreach (GameObject g in GameObject.Vivos)
            UnityEngine.Object.Destroy(g);
        iniciados.Clear();
        Objeto("AppScript", null, typeof(AppScript), typeof(PerformanceCounter));
        Objeto("Main Camera", null, typeof(Camera), typeof(TapCamera)).transform.position = new Vector3(0, 20, 0);
        Objeto("Tapete", null, typeof(Renderer));
        foreach (var (panel, menu, hijos) in paneles)
        {
            GameObject p = Objeto("Panel" + panel, null);
            foreach (string h in hijos.Split(' '))
            {
                string nombre = h.TrimStart('#', '~', '=', '@');
                List<Type> tipos = new List<Type>();
                if (h[0] != '=' && h[0] != '@') tipos.Add(menu);
                if (h[0] == '#' || h[0] == '=') tipos.Add(typeof(UILabel));
                if (h[0] == '~') tipos.Add(typeof(UIToggle));
                if (h[0] == '@') tipos.Add(typeof(UIInput));
                Objeto(nombre, p, tipos.ToArray());
            }
        }
        GameObject.Find("Mark1").GetComponent<UILabel>().text = "Roll";
        GameObject.Find("Mark1").SetActive(false);
        for (int n = 1; n <= 6; n++)
        {
            GameObject hud = Objeto("P" + n, null);
            foreach (string parte in new[] { "Barra", "Turno" })
                Objeto("P" + n + parte, hud);
            foreach (string parte in new[] { "Datos", "Name", "Porc" })
                Objeto("P" + n + parte, hud, typeof(TextMesh));
            Objeto("P" + n + "Icono", hud, typeof(MeshAtlas));
        }
    }

    private static GameObject Objeto(string nombre, GameObject padre, params Type[] componentes)
    {
        GameObject g = new GameObject(nombre);
        if (padre != null)
            g.transform.parent = padre.transform;
        foreach (Type t in componentes)
            g.AddComponent(t);
        return g;
    }

    private static void Llamar(string metodo)
    {
        foreach (GameObject g in GameObject.Vivos)
            foreach (Component c in g.GetComponents())
            {
                if (metodo == "Start" && !iniciados.Add(c))
                    continue;
                MethodInfo m = c.GetType().GetMethod(metodo, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
                if (m != null)
                    m.Invoke(c, null);
            }
    }

    /// <summary>One frame: Start where it has not run yet, then Update and OnGUI.</summary>
    public static void Frame()
    {
        Time.deltaTime = Paso;
        GUI.Etiquetas.Clear();
        Llamar("Start");
        Llamar("Update");
        Llamar("OnGUI");
    }

    /// <summary>
    /// Runs frames until the screen waits for a person: a menu, or a human's roll, die or piece
    /// in the game, with the camera still.
    /// </summary>
    public static void Correr()
    {
        for (int n = 0; n < 200000; n++)
        {
            GameState antes = AppScript.gameMode;
            Frame();
            if (AppScript.gameMode == antes && Esperando())
                return;
        }
    }

    private static bool Esperando()
    {
        if (AppScript.touchstate != TouchState.Idle)
            return false;
        if (AppScript.appMode != AppMode.Game)
            return true;
        Partida p = AppScript.partida;
        if (AppScript.gameMode == GameState.Sorteo)
            return p.PlayersJuego.Any(j => j.Empate && j.Tipo == TipoPlayer.Human);
        return (AppScript.gameMode == GameState.TirarDados || AppScript.gameMode == GameState.SeleccionDado || AppScript.gameMode == GameState.SeleccionFicha) && p.isHuman;
    }

    private static GameObject PanelVisible()
    {
        return GameObject.Find("Panel" + AppScript.uiMode);
    }

    private static IEnumerable<GameObject> Hijos(GameObject panel)
    {
        return GameObject.Vivos.Where(g => g.transform.parent == panel.transform && g.activeSelf);
    }

    /// <summary>Clicks the button of that name on the shown panel, as NGUI does; false when there is none.</summary>
    public static bool Pulsar(string nombre)
    {
        GameObject g = Hijos(PanelVisible()).FirstOrDefault(h => h.name == nombre);
        if (g == null)
            return false;
        UIToggle toggle = g.GetComponent<UIToggle>();
        if (toggle != null)
            toggle.isChecked = !toggle.isChecked;
        UICamera.selectedObject = g;
        g.SendMessage("OnClick");
        return true;
    }

    public static bool Escribir(string nombre, string texto)
    {
        GameObject g = Hijos(PanelVisible()).FirstOrDefault(h => h.name == nombre && h.GetComponent<UIInput>() != null);
        if (g != null)
            g.GetComponent<UIInput>().value = texto;
        return g != null;
    }

    /// <summary>Ends a tap on piece n of the player whose turn it is.</summary>
    public static void Tocar(int n)
    {
        AppScript.partida.JugadorActual.Fichas[n - 1].prefab.GetComponent<TapGesture>().SetState(Gesture.GestureState.Ended);
    }

    /// <summary>The shown panel with its labels, toggles and inputs, and the panels of the players.</summary>
    public static string Mostrar()
    {
        StringBuilder sb = new StringBuilder("[" + PanelVisible().name + "]\n");
        foreach (GameObject g in Hijos(PanelVisible()))
        {
            sb.Append("  " + g.name);
            if (g.GetComponent<UIToggle>() != null) sb.Append(g.GetComponent<UIToggle>().isChecked ? " [x]" : " [ ]");
            if (g.GetComponent<UIInput>() != null) sb.Append(": " + g.GetComponent<UIInput>().value);
            if (g.GetComponent<UILabel>() != null) sb.Append(": " + g.GetComponent<UILabel>().text.Replace("\n", "\n      "));
            sb.AppendLine();
        }
        for (int n = 1; AppScript.uiMode == UIMode.Game && n <= 6; n++)
        {
            if (GameObject.Find("P" + n).transform.position == new Vector3(-100, -100, -100))
                continue;
            Func<string, string> texto = parte => GameObject.Find("P" + n + parte).GetComponent<TextMesh>().text;
            sb.AppendLine("  P" + n + " " + texto("Name") + " " + texto("Porc") + " " + texto("Datos") + " " + GameObject.Find("P" + n + "Icono").GetComponent<MeshAtlas>().spriteName
                + (GameObject.Find("P" + n + "Turno").activeSelf ? " <" : ""));
        }
        if (GUI.Etiquetas.Count > 0)
            sb.AppendLine("  fps " + string.Join(", ", GUI.Etiquetas));
        return sb.ToString();
    }
}
