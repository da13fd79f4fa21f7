/// <summary>
/// The game's enumerations. Their order matters where values are saved as numbers or shown by number.
/// </summary>
public enum AppMode { Start, Menu, Options, Game, Stats, Msg }

/// <summary>
/// SetUIMode shows the object named "Panel" plus each value's name, so every value needs a panel of
/// that name.
/// </summary>
public enum UIMode { Main, Opciones, Video, Audio, GameOptions, Help, About, Game, Pause, Stats, Msg }

/// <summary>
/// The order matters: Update treats each state below TirarDados as the draw, where the turn mark
/// shows tied players.
/// </summary>
public enum GameState { Inicio, Sorteo, SorteoRoll, DecidirTurno, TirarDados, Roll, SeleccionDado, SeleccionFicha, Movimiento, CambioTurno }

public enum TouchState { Idle, Zoom }

public enum TipoMensaje { Ok, OkCancel, SiNo }

public enum FuncionMensaje { Error, CrearNuevoJuego, ReiniciarJuego, ContinuarPartida, PerderGanar }

/// <summary>
/// Bloqueada treats a Blanco square that is not safe apart, needing barrerasBlancas.
/// </summary>
public enum ColorJuego { Blanco, Amarillo, Azul, Rojo, Verde, Morado, Naranja }

public enum TipoPlayer { Human, CPU, No }

public enum NumDados { uno, dos }

public enum TipoTablero { P4, P6 }

public enum TipoBaraja { Espanola, Poker }

public enum Palo { Oros, Copas, Espadas, Bastos, Picas, Corazones, Diamantes, Treboles }

public enum Dificultad { Facil, Normal, Dificil }

public enum PosicionFicha { Primera, Segunda }

public enum TipoEfecto { Rayo }
