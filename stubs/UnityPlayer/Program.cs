// Stand-in for the Unity player: starts the scene and turns typed lines into clicks and taps.
// A button's name clicks it on the shown panel; "type txtP1 Ana" fills an input; "tap N" taps
// piece N of the player whose turn it is; "quit" (or the end of the input) quits.
using System;
using UnityEngine;

public static class Program
{
    public static void Main()
    {
        Escena.Crear();
        Escena.Correr();
        if (AppScript.Excepcion != null)
            Console.WriteLine("(" + AppScript.Excepcion + ")");
        Console.Write(Escena.Mostrar());
        string linea;
        while ((linea = Console.ReadLine()) != null && linea.Trim() != "quit")
        {
            string[] p = linea.Trim().Split(' ', 3);
            Console.WriteLine("> " + linea.Trim());
            bool hecho = p[0] == "type" && p.Length > 1 ? Escena.Escribir(p[1], p.Length > 2 ? p[2] : "")
                : p[0] == "tap" && p.Length > 1 && int.TryParse(p[1], out int n) && n >= 1 && n <= 4 && AppScript.appMode == AppMode.Game ? Tocar(n)
                : Escena.Pulsar(p[0]);
            if (!hecho)
                Console.WriteLine("(nothing to do with that here)");
            Escena.Correr();
            Console.Write(Escena.Mostrar());
        }
        Application.Quit();
    }

    private static bool Tocar(int n)
    {
        Escena.Tocar(n);
        return true;
    }
}
