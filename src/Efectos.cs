/*
 * Pairs a game object with an effect type; the constructor sets both, and either can be replaced
 * later through its property.
 */
using UnityEngine;

public class Efectos
{
	private GameObject objeto;
	private TipoEfecto tipo;


	public Efectos (GameObject o, TipoEfecto t)
	{
		Objeto = o;
		Tipo = t;
	}
	
	public GameObject Objeto {
		get {
			return this.objeto;
		}
		set {
			objeto = value;
		}
	}

	public TipoEfecto Tipo {
		get {
			return this.tipo;
		}
		set {
			tipo = value;
		}
	}

	public void LanzarEfecto ()
	{



	}
}
