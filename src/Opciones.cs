/// <summary>
/// Holds game settings as public fields with defaults: effects, transitions, sounds and music on at
/// half volume, accelerometer off, Normal difficulty and the Espanola deck; dice count and board
/// type keep their enum defaults.
/// </summary>
public class Opciones
{
	public bool Effects = true;
	public bool Transitions = true;
	public bool FxSounds = true;
	public bool Music = true;
	public bool Acelerometro = false;
	public float FxVolume = 0.5f;
	public float MusicVolume = 0.5f;
	public Dificultad Dificultad = Dificultad.Normal;
	public bool Shadows;
	public bool HighQuality;
	public TipoBaraja tipoBaraja = TipoBaraja.Espanola;
	public bool SetBloqueadoDisponible = true;
	
	public NumDados NumeroDados;
	public bool moveFast = true;
	public bool realDices = true;
	public bool fichaSalida = true;
	
	public TipoTablero tipoTablero;
	public bool barrerasBlancas = false;
	public bool barrerasMulti = false;
	public bool contar6 = false;

	public Opciones (){

	}
}
