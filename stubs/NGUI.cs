// Stand-in for the NGUI plug-in of Unity (labels, toggles, inputs, clicks, localization) and for
// the MeshAtlas sprite renderer, with only the members that the game's scripts call.
using System.Collections.Generic;
using UnityEngine;

public class UILabel : MonoBehaviour
{
    public string text = "";
}

public class UIToggle : MonoBehaviour
{
    public bool isChecked;
}

public class UIInput : MonoBehaviour
{
    public string value = "";
}

public class MeshAtlas : Component
{
    public string spriteName;
}

public static class NGUITools
{
    public static void SetActive(GameObject go, bool state)
    {
        if (go != null)
            go.SetActive(state);
    }
}

public static class UICamera
{
    /// <summary>The object that the last click or tap went to.</summary>
    public static GameObject selectedObject;
}

/// <summary>Reads the "Key = Value" lines of the language file Resources/Idioma; a missing key gives itself.</summary>
public static class Localization
{
    private static Dictionary<string, string> textos;

    public static string Localize(string key)
    {
        if (textos == null)
        {
            textos = new Dictionary<string, string>();
            foreach (string linea in ((TextAsset)Resources.Load("Idioma", typeof(TextAsset))).text.Split('\n'))
            {
                int i = linea.IndexOf(" = ");
                if (i > 0)
                    textos[linea.Substring(0, i).Trim()] = linea.Substring(i + 3).Trim().Replace("\\n", "\n");
            }
        }
        return textos.TryGetValue(key, out string texto) ? texto : key;
    }
}
