using UnityEngine;
using System;
using TouchScript.Gestures;
using TouchScript.Events;


/// <summary>
/// One player's piece: its square, its slot on a shared square, and the state of its hop animation.
/// </summary>
public class Ficha:MonoBehaviour
{
	private int id;
	private Player player;
	private Casilla casilla;

	/// <summary>
	/// A square can hold two pieces; this says which slot, and so which position, this piece uses.
	/// </summary>
	private PosicionFicha posFicha;

	public GameObject prefab;
	public GameObject halo;

	private Casilla casTo;//Casilla de destino
	/// <summary>
	/// Seconds elapsed in the current hop, clamped to AppScript.fichaMovementSpeed.
	/// </summary>
	public float fichaMovement = 0f;

	/// <summary>
	/// Vector3.zero in endPosition means no hop is pending.
	/// </summary>
	public Vector3 startPosition = Vector3.zero;
	public Vector3 endPosition = Vector3.zero;

	/// <summary>
	/// Stops both PuedeMoverse and the hop animation.
	/// </summary>
	public bool bloqueada = false;

	/// <summary>
	/// Id is 1-based: it indexes casas, metas and the player's Fichas as Id - 1.
	/// </summary>
	public Ficha (Player player, int id){
		this.player = player;
		Id = id;

		string prefabName = string.Empty;

		switch (player.Color) {
			case ColorJuego.Amarillo:
				prefabName = "FichaAmarilla";
				break;
			case ColorJuego.Azul:
				prefabName = "FichaAzul";
				break;
			case ColorJuego.Morado:
				prefabName = "FichaMorada";
				break;
			case ColorJuego.Naranja:
				prefabName = "FichaNaranja";
				break;
			case ColorJuego.Rojo:
				prefabName = "FichaRoja";
				break;
			case ColorJuego.Verde:
				prefabName = "FichaVerde";
				break;
		}

		// Create a prefab for the piece
		UnityEngine.Object ficha = Resources.Load ("Prefabs/" + prefabName);
		// If the resource is not found, prefab stays null, and MoverPrefab then skips the move.
		if (ficha != null) {
			prefab = UnityEngine.Object.Instantiate (ficha, Vector3.zero, Quaternion.identity) as GameObject;
			// The prefab gets its own Ficha with the same Id and Jugador. Taps arrive on that
			// copy, which finds the real piece through Fichas[Id - 1].
			prefab.AddComponent (typeof(Ficha));
			if (prefab.GetComponent<Ficha> () != null) {
				prefab.GetComponent<Ficha> ().Id = Id;
				prefab.GetComponent<Ficha> ().Jugador = Jugador;
			}
		}
	}

	public int Id {
		get {
			return this.id;
		}
		set {
			id = value;
		}
	}
	
	public Player Jugador {
		get {
			return this.player;
		}
		set {
			player = value;
		}
	}

	public Casilla Cas {
		get {
			return this.casilla;
		}
		set {
			casilla = value;
		}
	}

	public Casilla CasTo {
		get {
			return this.casTo;
		}
		set {
			casTo = value;
		}
	}
	
	/// <summary>
	/// Casa and Meta need Cas to be set, or they throw NullReferenceException.
	/// </summary>
	public bool Casa {
		get {
			return casilla.Casa;
		}
	}

	public bool Meta {
		get {
			return casilla.Meta;
		}
	}

	public Vector3 Position {
		get {
			if (PosFicha == PosicionFicha.Primera) {
				return Cas.Position;
			}else{
				return Cas.Position2;
			}
		}
	}

	public PosicionFicha PosFicha {
		get {
			return posFicha;
		}
		set {
			posFicha = value;
		}
	}

	/// <summary>
	/// Determina si se puede mover la ficha
	/// </summary>
	/// <returns><c>true</c> si la ficha puede moverse, <c>false</c> en otro caso.</returns>
	/// <param name="tirada">Tirada.</param>
	public bool PuedeMoverse (int tirada)
	{
		// Order matters: goal and blocked pieces fail first, then the five rules, then the path
		// checks.
		bool puede_mover = true;
		//La ficha está en meta y no puede moverse
		if (Meta) {
			return false;
		}

		if (bloqueada) {
			return false;
		}


		// A home piece needs a five, either this die or the unused total of the last roll.
		if (Casa) {
			//Si está en casa y no ha sacado ningun 5 y no puede moverse
			if ((Jugador.UltimaTirada.Total != 5 && tirada != 5) 
			    || (Jugador.UltimaTirada.Total == 5 && Jugador.HaMovidoYa)) {
				return false;
			}
		}


		if (Casa) {
			if ((Jugador.UltimaTirada.Total == 5 && !Jugador.HaMovidoYa) || tirada == 5){
				// Leaving home is refused while the exit square is BloqueadaColor for this colour.
				if (player.trayecto [0].BloqueadaColor (player.Color)) {
					return false;
				}else{
					return true;
				}
			}
		}

		// A piece already out may use a five while others wait at home only if the exit is
		// BloqueadaColor for this colour. Otherwise the five must bring a piece out.
		if (!Casa) {
			if ((Jugador.UltimaTirada.Total == 5 && !Jugador.HaMovidoYa) || tirada == 5){
				if (player.TieneFichasCasa ()) {
					if (player.trayecto [0].BloqueadaColor (player.Color)) {
						puede_mover = true;
					} else {
						return false;
					}
				}else{
					puede_mover = true;
				}
			}
		}

		int cas = 0;

		cas = player.trayecto.IndexOf (Cas);
		
		//Comprobar si me paso de las metas
		if (cas + tirada > player.trayecto.Count) {
			return false;
		}
		

		//Si llego a meta...
		if (cas + tirada == player.trayecto.Count) {
			puede_mover = true;
		}
		
		//Comprobar si hay fichas delante
		for (int i = cas + 1; i < cas + tirada; i++) {
			if (player.trayecto [i].Bloqueada ()) {
				return false;
			}
		}

		if (cas + tirada < player.trayecto.Count) {
			//Si el destino esta ocupado por ficha propia
			if (player.trayecto [cas + tirada].Ocupada ()) {
				return false;
			}
		}


		// After a six, with no bonus pending and nothing moved yet, the piece yields to another
		// piece reported by TieneOtrasFichasBarreraMovibles. Outside the corridor it does not
		// yield when its own square is BloqueadaColor for its colour.
		if (player.Seises > 0 && player.mueve == 0 && !Jugador.HaMovidoYa) {
			if (Cas.Pasillo) {
				if (player.TieneOtrasFichasBarreraMovibles (Id, tirada)) {
					return false;
				} else {
					puede_mover = true;
				}
			} else {
				//Si miro el color de la casilla donde estoy es bloqueada de mi color, la puedo mover
				if (Cas.BloqueadaColor (player.Color)) {
					puede_mover = true;
				} else {
					if (player.TieneOtrasFichasBarreraMovibles (Id, tirada)) {
						return false;
					} else {
						puede_mover = true;
					}
				}
			}
		}
		
		return puede_mover;

	}


	/// <summary>
	/// Devuelve un entero que es calcocula para hacer una tirada, cuanto mayor sea el numero de factor de movilidad mayor importancia se le da.
	/// </summary>
	/// <returns>The movilidad.</returns>
	/// <param name="tirada">Tirada.</param>
	public int FactorMovilidad (int tirada, bool recursivo)
	{
		// Higher scores mean a move the computer player prefers. A piece at home always scores 1,
		// and a move reaching or passing the goal scores 15.
		int factor = 0;
		bool destino_seguro = false; //Casilla destino es segura
		bool origen_seguro = false; //Casilla origen es segura
		bool destino_enemigo = false; //Destino es ficha enemiga.
		bool origen_enemigo = false;
		bool bloqueada_actual = false;

		int fichas_delante_daño = 0;
		int fichas_detras_daño = 0;

		int fichas_delante_daño_dest = 0;
		int fichas_detras_daño_dest = 0;

		int casilla_actual = 0;

		if (Cas.Casa) {
			return 1;
		}

		casilla_actual = player.trayecto.IndexOf (Cas);
		if (casilla_actual + tirada < player.trayecto.Count) {
				
			Casilla nueva_dest = Jugador.trayecto [casilla_actual + tirada];//Casilla donde quiero ir
			
			origen_seguro = Cas.Seguro || Cas.Pasillo;
			destino_seguro = nueva_dest.Seguro || nueva_dest.Pasillo;

			destino_enemigo = (nueva_dest.Color != Jugador.Color) && (nueva_dest.Color !=ColorJuego.Blanco);
			origen_enemigo = (Cas.Color != Jugador.Color) && (Cas.Color !=ColorJuego.Blanco);

			bloqueada_actual = Cas.Bloqueada ();
		
			//Fichas causadas de daño en mi casilla actual.
			fichas_detras_daño = Cas.numeroFichasDelante (10);
			fichas_delante_daño = Cas.numeroFichasDetras (10);

			//Fichas causadas de daño en mi casilla de destino la que me queda más cercana.
			fichas_delante_daño_dest = nueva_dest.numeroFichasDelante (10);
			fichas_detras_daño_dest = nueva_dest.numeroFichasDetras (10);

			// With two dice, the first call adds a third of the score for the roll total, using
			// integer division: 10 gives 3. recursivo stops this after one level.
			if(!recursivo && AppScript.partida.NumeroDados == NumDados.dos && !Jugador.HaMovidoYa){
				if(bloqueada_actual && Cas.InicioTrayecto && Jugador.TieneFichasCasa() && Jugador.HaSacadoUn(5)){
					// A bonus for a blocked route start square while pieces wait at home and a
					// five was rolled.
					factor += 18;
				}
				if(PuedeMoverse(Jugador.UltimaTirada.Total)){
					factor += FactorMovilidad(Jugador.UltimaTirada.Total, true)/3;
				}
			}

			//Si mi origen es seguro y el destino no lo es, resto un poco ya que puedo recibir bloqueo
			if (origen_seguro && !destino_seguro) {
				factor -= 3;		
			}
			//Si el origen no es seguro y el destino sí, aumenta el factor
			
			if(!origen_seguro && destino_seguro){
				factor += 15;
			}
			
			//Factores de bonificacion-perjuicio segun las casillas donde esta
			//Si el destino es enemigo resta un punto, si no suma un punto.
			if (origen_enemigo) {
				factor+= 3;
			}
			if (destino_enemigo) {
				factor --;
			}else{
				factor ++;
			}

			//Realizo los calculos en base al daño que produce en mi destino
			factor += (fichas_delante_daño_dest - fichas_detras_daño_dest) * 2;
			// Each difference counts double: counts of 3 and 1 add 4, and the reverse subtracts 4.
			factor += (fichas_delante_daño - fichas_detras_daño) * 2;

			//Si el destino es un Pasillo y el origen no, suma
			if(nueva_dest.Pasillo && !Cas.Pasillo){
				factor +=  5;
			}
		
			//Si el destino es una barrera te aumenta el factor
			if (nueva_dest.TieneFicha()) {
				if (nueva_dest.getFichaPos1().Jugador.Color != Jugador.Color) {
					if (nueva_dest.Seguro) {
						if(AppScript.opciones.barrerasMulti){
							factor += 6;
						}
					}else{
						factor += 20;
					}
				}else{
					if(nueva_dest.Seguro || AppScript.opciones.barrerasBlancas){
						factor += 6;
					}else{
						factor += 3;
					}
				}
			}
			
			if(bloqueada_actual){
				factor -= 6;
			}
		}else{
			factor = 15;
		}
		
		return factor;

	}

	/// <summary>
	/// Mover el modelo de ficha en el tablero
	/// </summary>
	/// <param name="tirada">Tirada.</param>
	public void MoverFicha(int tirada){

		// mueve > 0 is a bonus the tap handler uses instead of the dice: 20 after a capture, 10 on
		// reaching the goal.
		Jugador.mueve = 0;
		if (Cas.Casa) {
			// Leaving home always lands on trayecto[0]. If the five came from the roll total
			// rather than this die, the whole roll is marked used.
			CasTo = Jugador.trayecto [0];		
			//Si la tirada no es 5, le cedo el turno a otro jugador

			if (tirada != 5) {
				foreach(TiradaDado td  in Jugador.UltimaTirada.Tiradas){
					td.Procesada = true;
				}
				Utilidades.SelectScore (99);
			}
			
			//Comemos a alguien
			if (CasTo.Ocupada ()) {			
				// If the second-slot piece is a rival, it goes home. Otherwise the first-slot
				// piece goes home and the second-slot piece slides to the first slot. The mover
				// always takes the second slot.
				Ficha fichaComida = CasTo.getFichaPos2 ();

				//Posicion de fichas a mover, la del participante en la posicion 2 siempre
				if (fichaComida.Jugador.Color != Jugador.Color) {

					fichaComida.startPosition = fichaComida.prefab.transform.position;

					Utilidades.CrearEfecto ("Rayo", fichaComida.Position);

					Sonido.sonarFX (24);
					fichaComida.Cas = fichaComida.Jugador.casas[fichaComida.Id - 1];
					fichaComida.Jugador.StatPartida.FichasPerdidas++;
					fichaComida.endPosition = fichaComida.Cas.Position;
					fichaComida.PosFicha = PosicionFicha.Primera;
					this.PosFicha = PosicionFicha.Segunda;
					AppScript.partida.NuevoMensaje(new Mensaje(
						Localization.Localize("Comido").Replace("{0}", fichaComida.Jugador.Nombre), 
						fichaComida.Jugador.Color));
				} else {
					Ficha fichaBarrera = CasTo.getFichaPos1 ();
					fichaBarrera.startPosition = fichaBarrera.prefab.transform.position;

					Utilidades.CrearEfecto ("Rayo", fichaBarrera.Position);
					Sonido.sonarFX (24);

					fichaBarrera.Cas = fichaBarrera.Jugador.casas[fichaBarrera.Id - 1];
					fichaBarrera.Jugador.StatPartida.FichasPerdidas++;
					fichaBarrera.endPosition = fichaBarrera.Cas.Position;
					fichaBarrera.PosFicha = PosicionFicha.Primera;
					this.PosFicha = PosicionFicha.Segunda;

					fichaComida.endPosition = CasTo.Position;
					fichaComida.startPosition = CasTo.Position2;
					fichaComida.PosFicha = PosicionFicha.Primera;

					AppScript.partida.NuevoMensaje(new Mensaje(
						Localization.Localize("Comido").Replace("{0}", fichaBarrera.Jugador.Nombre), 
						fichaBarrera.Jugador.Color));
				}			
				Jugador.mueve = 20;
				Jugador.StatPartida.FichasComidas++;
				AppScript.partida.NuevoMensaje(new Mensaje(
				    Localization.Localize("Comer").Replace("{0}", AppScript.partida.JugadorActual.Nombre), 
				    AppScript.partida.JugadorActual.Color));
			}
			
		} else {
			
			int cas = 0;
			cas = Jugador.trayecto.IndexOf (Cas);
			if (cas + tirada < player.trayecto.Count) {
				CasTo = Jugador.trayecto [cas + tirada];			
				
			} else {
				// Reached only when the move ends at or past the route end, so the piece goes to
				// its own goal square.
				CasTo = Jugador.metas [Id - 1];
			}
			
			// Leaving a shared square from the first slot, the partner in the second slot slides
			// into the first.
			if(Cas.Ocupada() && PosFicha == PosicionFicha.Primera){
				//Hay una barrera esta ficha y no me la puedo llevar
				Ficha fichaBarrera = Cas.getFichaPos2 ();
				fichaBarrera.startPosition = fichaBarrera.Cas.Position2;
				fichaBarrera.PosFicha = PosicionFicha.Primera;
				fichaBarrera.endPosition = fichaBarrera.Cas.Position;
			}

			//Marcar que una ficha es Meta
			if (CasTo.Meta) {
				Jugador.mueve = 10;
				Jugador.StatPartida.FichasCasa++;
				AppScript.partida.NuevoMensaje(new Mensaje(
					Localization.Localize("Meta").Replace("{0}", AppScript.partida.JugadorActual.Nombre), 
					AppScript.partida.JugadorActual.Color));
			}

			// For a rival on an unsafe square, this method only sets the counters and the 20
			// bonus.
			if (CasTo.TieneFicha () && !CasTo.Seguro) {
				Ficha fichaComida = CasTo.getFichaPos1 ();
				
				//Posicion de fichas a mover, la del participante en la posicion 2 siempre
				if (fichaComida.Jugador.Color != Jugador.Color) {
					Jugador.mueve = 20;
					Jugador.StatPartida.FichasComidas++;
					fichaComida.Jugador.StatPartida.FichasPerdidas++;
				}
				
			}
			

			
		}


	}

	public void GirarHalo(){
		if (halo != null && !AppScript.opciones.Effects) {
			halo.transform.Rotate (Vector3.up, 1f);	
		}
	}


	/// <summary>
	/// Mover el prefab de la ficha
	/// </summary>
	public void MoverPrefab(){
		// Because zero means idle, a hop cannot end exactly at the world origin.
		if (endPosition != Vector3.zero){
			if (!bloqueada) {
				fichaMovement += Time.deltaTime * 1f;
				
				if (fichaMovement > AppScript.fichaMovementSpeed) {
					fichaMovement = AppScript.fichaMovementSpeed;
				}
				
				if (prefab != null) {
					//Ecuacion para calcular la altura de la U
					float d = Vector3.Distance (startPosition, endPosition);
					float hd = d / 2;
					
					float n = fichaMovement / AppScript.fichaMovementSpeed;
					float b = hd - (n * d);
					if (n > 0.5f) {
						b = (n * d) - hd;
					}
					
					float a = Math.Abs ((float)Math.Sqrt ((hd * hd) - (b * b)));
					
					prefab.transform.position = Vector3.Slerp (startPosition, endPosition, fichaMovement / AppScript.fichaMovementSpeed) + new Vector3 (0, a, 0);
				}

				// The exact comparison holds because fichaMovement was clamped to this same value.
				if(fichaMovement == AppScript.fichaMovementSpeed){
					endPosition = Vector3.zero;
					startPosition = Vector3.zero;
					fichaMovement = 0f;
				}
			}
		}
	}

	
	private void Start ()
	{
		if(GetComponent<TapGesture>()!=null){
			GetComponent<TapGesture>().StateChanged += HandleTapStateChanged;
		}

	}

	private void Update ()
	{
		if(AppScript.appMode == AppMode.Game){
		}
	}

	private void HandleTapStateChanged(object sender, GestureStateChangeEventArgs e)		
	{
		// Only a finished tap counts, and only while a piece is being chosen.
		if (e.State == Gesture.GestureState.Ended) {
			int idFicha = 0;

			if (AppScript.gameMode == GameState.SeleccionFicha && GetComponent<Ficha>() != null) {
				idFicha = GetComponent<Ficha>().Id;

				//Solo se pueden seleccionar fichas del jugador actual
				if (GetComponent<Ficha>().Jugador.Id == AppScript.partida.JugadorActual.Id) {
					int tirada = 0;
					// A pending bonus replaces the dice. Otherwise the chosen die is marked
					// selected and its value is used.
					if (AppScript.partida.JugadorActual.mueve > 0) {
						tirada = AppScript.partida.JugadorActual.mueve;
					} else {
						AppScript.partida.JugadorActual.dados[AppScript.dadoElegido].Seleccionado = true;
						tirada = AppScript.partida.JugadorActual.DadoSeleccionado;
					}

					// This only records the choice in AppScript.fichaMover.
					if (AppScript.partida.JugadorActual.Fichas[idFicha - 1].PuedeMoverse(tirada)) {
						Sonido.sonarFX(6);
						AppScript.fichaMover = idFicha;
					}
				}
			}
		} 
	}
}
