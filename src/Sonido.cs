using UnityEngine;

/// <summary>
/// Plays the sound effects and the music when the options allow them.
/// </summary>
public static class Sonido
{
    public static void sonarFX(int n)
    {
        if (AppScript.opciones.FxSounds)
            AudioSource.PlayClipAtPoint((AudioClip)Resources.Load("Sonidos/FX" + n, typeof(AudioClip)), Vector3.zero, AppScript.opciones.FxVolume);
    }

    public static void sonarMusica()
    {
        if (AppScript.opciones.Music)
            AudioSource.PlayClipAtPoint((AudioClip)Resources.Load("Sonidos/Musica", typeof(AudioClip)), Vector3.zero, AppScript.opciones.MusicVolume);
    }
}
