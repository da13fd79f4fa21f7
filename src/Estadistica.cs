/// <summary>
/// Keeps a set of game statistics as plain mutable values: an int score, a float progress,
/// experience, counts of games won, drawn and lost, points for and against, three piece counters
/// and a text. The empty constructor leaves every number at zero and the text null until a caller
/// assigns them. Each property reads or writes its backing field directly, with no range check, so
/// negative values are stored as given and an increment past int.MaxValue wraps in the default
/// unchecked context.
/// </summary>
public class Estadistica
{
	private int puntuacion;
	private float progreso;
	private int experiencia;

	private int partidasGanadas;
	private int partidasEmpatadas;
	private int partidasPerdidas;
	private int puntosFavor;
	private int puntosContra;

	private int fichasCasa;
	private int fichasComidas;
	private int fichasPerdidas;

	private string textoEstadistica;

	public Estadistica (){

	}

	public int PartidasEmpatadas {
		get {
			return this.partidasEmpatadas;
		}
		set {
			partidasEmpatadas = value;
		}
	}
	
	public int PartidasGanadas {
		get {
			return this.partidasGanadas;
		}
		set {
			partidasGanadas = value;
		}
	}
	
	public int PartidasPerdidas {
		get {
			return this.partidasPerdidas;
		}
		set {
			partidasPerdidas = value;
		}
	}
	
	public float Progreso {
		get {
			return this.progreso;
		}
		set {
			progreso = value;
		}
	}
	
	public int PuntosContra {
		get {
			return this.puntosContra;
		}
		set {
			puntosContra = value;
		}
	}
	
	public int PuntosFavor {
		get {
			return this.puntosFavor;
		}
		set {
			puntosFavor = value;
		}
	}
	
	public int Puntuacion {
		get {
			return this.puntuacion;
		}
		set {
			puntuacion = value;
		}
	}
	
	public int Experiencia {
		get {
			return this.experiencia;
		}
		set {
			experiencia = value;
		}
	}

	public int FichasCasa {
		get {
			return this.fichasCasa;
		}
		set {
			fichasCasa = value;
		}
	}

	public int FichasComidas {
		get {
			return this.fichasComidas;
		}
		set {
			fichasComidas = value;
		}
	}

	public int FichasPerdidas {
		get {
			return this.fichasPerdidas;
		}
		set {
			fichasPerdidas = value;
		}
	}

	public string TextoEstadistica {
		get {
			return this.textoEstadistica;
		}
		set {
			textoEstadistica = value;
		}
	}
}
