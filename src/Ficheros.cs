/*
 * Saves and restores a Unity game's state: the running match goes to Partida.xml and lifetime
 * player totals go to Estadisticas.xml under Application.persistentDataPath, and the options go to
 * PlayerPrefs. It also loads the board squares and card decks from XML TextAssets in Resources.
 * Every method works on shared static state in AppScript (partida, opciones, the boards and decks)
 * instead of returning values, and reports failure by storing the exception message in
 * AppScript.Excepcion rather than throwing. The writers build the XML by hand with a
 * StringBuilder, and the readers parse it back with LINQ to XML, matching elements by name and
 * filling existing Player objects by position. LeerPartida writes into existing objects rather
 * than creating them, so it needs the board for the saved type already in AppScript.tableroP4 or
 * tableroP6, which LeerTablero fills, and a Players list with its pieces at least as long as the
 * saved file.
 */
using UnityEngine;
using System.Linq;
using System.Text;
using System;
using System.Xml;
using System.Xml.Linq;
using System.IO;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Keeps no fields of its own, so all state read or written here lives in AppScript.
/// </summary>
public static class Ficheros
{

    /// <summary>
    /// Obtenemos la partida a partir del xml "Partida.xml"
    /// </summary>    
    public static void LeerPartida()
    {
        // GuardarPartida writes this same path, so a save followed by a load round-trips through
        // this one file.
        String path = Application.persistentDataPath + "/Partida.xml";
        // Everything below runs inside one try. The first missing element, bad number or
        // out-of-range index stops the load, leaves whatever was already assigned to AppScript in
        // place, and only the message reaches AppScript.Excepcion.
        try
        {
            //importante que el recurso se guarde en un MEMORYSTREAM para parsearlo con XDOCUMENT
            Byte[] info = System.IO.File.ReadAllBytes(path);
            // ReadAllBytes has already read the whole file and closed it, so the reader chain
            // below parses from memory and does not hold the file open.
            Stream stream = new MemoryStream(info);
            StreamReader sr = new StreamReader(stream);
            XmlReader xmlReader = XmlReader.Create(sr);
            XDocument xdoc = XDocument.Load(xmlReader);
            // The root must be named Partida; otherwise xPartida is null and the next Element call
            // throws, ending the load in the catch.
            XElement xPartida = xdoc.Element("Partida");
            //Datos de la partida
            AppScript.partida.Turno = int.Parse(xPartida.Element("turno").Value.Trim());
            AppScript.partida.Ronda = int.Parse(xPartida.Element("ronda").Value.Trim());
            // Enum values are stored as their int codes, as GuardarPartida writes them, so
            // reordering the members of GameState, TouchState, TipoTablero or the other enums read
            // here would misread existing saves.
            AppScript.gameMode = (GameState)int.Parse(xPartida.Element("gameMode").Value.Trim());
            // A save taken in the middle of a turn (choosing a piece or die, deciding, moving or
            // rolling) resumes at TirarDados, so the restored player starts the turn again at the
            // roll instead of continuing a half-done step.
            if (AppScript.gameMode == GameState.SeleccionFicha || AppScript.gameMode == GameState.SeleccionDado ||
                AppScript.gameMode == GameState.DecidirTurno || AppScript.gameMode == GameState.Movimiento || AppScript.gameMode == GameState.Roll)
            {
                AppScript.gameMode = GameState.TirarDados;
            }
            // A save taken during the opening draw resumes at Inicio instead.
            if (AppScript.gameMode == GameState.SorteoRoll || AppScript.gameMode == GameState.Sorteo)
            {
                AppScript.gameMode = GameState.Inicio;
            }
            AppScript.touchstate = (TouchState)int.Parse(xPartida.Element("touchstate").Value.Trim());
            //Obtenemos el tablero
            TipoTablero tip = (TipoTablero)int.Parse(xPartida.Element("tablero").Value.Trim());
            AppScript.partida.TipoTablero = tip;
            // Only P4 and P6 pick a board, and any other code leaves Tab as it was. Tab then
            // refers to the same Tablero object held in AppScript, and the CasillaById lookups
            // below go through it.
            switch (tip)
            {
                case TipoTablero.P4:
                    AppScript.partida.Tab = AppScript.tableroP4;
                    break;
                case TipoTablero.P6:
                    AppScript.partida.Tab = AppScript.tableroP6;
                    break;
            }
            // This runs only after both TipoTablero and Tab have been set for the loaded game.
            AppScript.tapete.renderer.material = AppScript.TableroMaterial();
            AppScript.partida.NumeroDados = (NumDados)int.Parse(xPartida.Element("numDados").Value.Trim());
            AppScript.partida.Dificultad = (Dificultad)int.Parse(xPartida.Element("dificultad").Value.Trim());
            // GuardarPartida rounds Segundos to a whole number, so 12.6 seconds is saved as 13 and
            // comes back here as 13.0.
            AppScript.partida.Segundos = float.Parse(xPartida.Element("segundos").Value.Trim());
            //Obtenemos los mensajes de la consola
            XElement xMensajesConsola = xPartida.Element("MensajesConsola");
            //Obtenemos los jugadores
            XElement xPlayers = xPartida.Element("Players");
            //Leemos y creamos los mensajes de la consola
            IEnumerable<XElement> mensajes = xMensajesConsola.Descendants("mensajeConsola").Select(c => c);
            // Each saved message is passed to NuevoMensaje in file order. Its texto has already
            // been unescaped by the XML parser from the escaping GuardarPartida applied.
            foreach (XElement mens in mensajes)
            {
                Mensaje m = new Mensaje();
                m.Texto = mens.Element("texto").Value.Trim();
                m.Color = (ColorJuego)int.Parse(mens.Element("color").Value.Trim());
                AppScript.partida.NuevoMensaje(m);
            }
            // Leemos y creamos los jugadores
            IEnumerable<XElement> players = xPlayers.Descendants("Player").Select(c => c);
            // i walks Players in step with the Player elements, so the n-th saved player fills the
            // n-th existing Player object. A file with more players than the list makes Players[i]
            // throw.
            int i = 0;
            foreach (XElement p in players)
            {
                Player pl = AppScript.partida.Players[i];
                pl.Id = int.Parse(p.Element("id").Value.Trim());
                pl.Nombre = p.Element("nombre").Value.Trim();
                // Ids 1 to 6 copy the name into the matching text box, and any other Id sets no
                // box.
                switch (pl.Id)
                {
                    case 1:
                        AppScript.txtP1.value = pl.Nombre;
                        break;
                    case 2:
                        AppScript.txtP2.value = pl.Nombre;
                        break;
                    case 3:
                        AppScript.txtP3.value = pl.Nombre;
                        break;
                    case 4:
                        AppScript.txtP4.value = pl.Nombre;
                        break;
                    case 5:
                        AppScript.txtP5.value = pl.Nombre;
                        break;
                    case 6:
                        AppScript.txtP6.value = pl.Nombre;
                        break;
                }
                pl.Seises = int.Parse(p.Element("seises").Value.Trim());
                pl.mueve = int.Parse(p.Element("mueve").Value.Trim());
                pl.ultimaFichaMovida = int.Parse(p.Element("ultimaFichaMovida").Value.Trim());
                pl.Color = (ColorJuego)int.Parse(p.Element("color").Value.Trim());
                pl.Tipo = (TipoPlayer)int.Parse(p.Element("tipo").Value.Trim());
                pl.StatPartida.Experiencia = int.Parse(p.Element("experiencia").Value.Trim());
                pl.StatPartida.FichasCasa = int.Parse(p.Element("fichasCasa").Value.Trim());
                pl.StatPartida.FichasComidas = int.Parse(p.Element("fichasComidas").Value.Trim());
                pl.StatPartida.FichasPerdidas = int.Parse(p.Element("fichasPerdidas").Value.Trim());
                pl.StatPartida.PuntosContra = int.Parse(p.Element("puntosContra").Value.Trim());
                pl.StatPartida.PuntosFavor = int.Parse(p.Element("puntosFavor").Value.Trim());
                pl.StatPartida.Puntuacion = int.Parse(p.Element("puntuacion").Value.Trim());
                pl.StatPartida.Progreso = float.Parse(p.Element("progreso").Value.Trim());
                // Leemos las tiradas del jugador
                IEnumerable<XElement> tiradas = p.Descendants("Tirada").Select(c => c);
                // Loaded rolls are appended to pl.Tiradas. Each keeps its id and date from the
                // attributes and gets one TiradaDado per resultado element, in file order.
                foreach (XElement tir in tiradas)
                {
                    Tirada t = new Tirada();
                    t.Id = int.Parse(tir.Attribute("id").Value.Trim());
                    // This reads back the "yyyy-MM-dd HH:mm:ss" text that GuardarPartida writes.
                    t.Fecha = DateTime.Parse(tir.Attribute("fecha").Value.Trim());
                    IEnumerable<XElement> resultados = tir.Descendants("resultado").Select(c => c);
                    foreach (XElement res in resultados)
                    {
                        TiradaDado result = new TiradaDado();
                        result.Resultado = int.Parse(res.Value.Trim());
                        t.Tiradas.Add(result);
                    }
                    pl.Tiradas.Add(t);
                }
                //Leemos las fichas del jugador
                IEnumerable<XElement> fichas = p.Descendants("Ficha").Select(c => c);
                // s indexes pl.fichas in the order the Ficha elements were written, so the k-th
                // saved piece restores the k-th piece. The saved id element is not read.
                int s = 0;
                foreach (XElement f in fichas)
                {
                    // GuardarPartida writes 0 for a piece with no square. The null check below
                    // skips moving the prefab whenever the lookup yields no square.
                    pl.fichas[s].Cas = AppScript.partida.Tab.CasillaById(int.Parse(f.Element("casilla").Value.Trim()));
                    pl.fichas[s].PosFicha = (PosicionFicha)int.Parse(f.Element("pos").Value.Trim());
                    if (pl.fichas[s].Cas != null)
                    {
                        // Pieces in the first slot use Position. Any other PosFicha uses Position2, the
                        // second offset of the same square, so two pieces on one square do not
                        // overlap.
                        if (pl.fichas[s].PosFicha == PosicionFicha.Primera)
                        {
                            pl.fichas[s].prefab.transform.position = pl.fichas[s].Cas.Position;
                        }
                        else
                        {
                            pl.fichas[s].prefab.transform.position = pl.fichas[s].Cas.Position2;
                        }

                    }
                    s++;
                }
                // A single player for whom HaGanado holds marks the whole match as finished.
                if (pl.HaGanado())
                {
                    AppScript.partida.Acabada = true;
                }
                i++;
            }
            //Creamos el jugador con los datos leídos
            AppScript.partida.CrearJugadores();
            //Obtenemos las casillas que conforman el trayecto de cada jugador
            AppScript.partida.ActualizarTrayectos();
            //Añadimos al jugador actual los dados
            AppScript.partida.JugadorActual.AddDados();
        }
        catch (Exception e)
        {
            // Only the message text is kept. Because the load stops at the failing step, partida
            // may end up holding a mix of loaded and earlier values.
            AppScript.Excepcion = e.Message;
        }
    }


    /// <summary>
    /// Guardamos la partida a disco (Partida.xml)
    /// </summary>
    public static void GuardarPartida()
    {
        // The XML is assembled as text with each value on its own line between its tags.
        // LeerPartida tolerates the surrounding line breaks because it Trims every value before
        // parsing.
        StringBuilder sb = new StringBuilder();
        // This is the file LeerPartida reads, and each successful save replaces it whole.
        String path = Application.persistentDataPath + "/Partida.xml";
        try
        {
            sb.AppendLine("<?xml version=\"1.0\" encoding=\"utf-8\" ?>");
            sb.AppendLine("<Partida>");
            sb.AppendLine("<turno>");
            // LeerPartida rebuilds the players in seat order (CrearJugadores), not in the order of
            // the draw, so the turn is written as the current player's place in seat order.
            Player actual = AppScript.partida.PlayersJuego.ElementAtOrDefault(AppScript.partida.Turno);
            // Worked case: seats P1, P2 with Tipo No, and P3; draw order PlayersJuego = [P3, P1]
            // and Turno = 0 give actual = P3. Among the non-No seats [P1, P3], P3 has index 1, so
            // 1 is saved. If Turno is out of range, actual is null, IndexOf gives -1 and Math.Max
            // writes 0.
            sb.AppendLine(Math.Max(0, AppScript.partida.Players.FindAll(p => p.Tipo != TipoPlayer.No).IndexOf(actual)).ToString());
            sb.AppendLine("</turno>");
            sb.AppendLine("<ronda>");
            sb.AppendLine(AppScript.partida.Ronda.ToString());
            sb.AppendLine("</ronda>");
            sb.AppendLine("<gameMode>");
            sb.AppendLine(((int)AppScript.gameMode).ToString());
            sb.AppendLine("</gameMode>");
            sb.AppendLine("<touchstate>");
            sb.AppendLine(((int)AppScript.touchstate).ToString());
            sb.AppendLine("</touchstate>");
            sb.AppendLine("<tablero>");
            sb.AppendLine(((int)AppScript.partida.TipoTablero).ToString());
            sb.AppendLine("</tablero>");
            sb.AppendLine("<numDados>");
            sb.AppendLine(((int)AppScript.partida.NumeroDados).ToString());
            sb.AppendLine("</numDados>");
            sb.AppendLine("<dificultad>");
            sb.AppendLine(((int)AppScript.partida.Dificultad).ToString());
            sb.AppendLine("</dificultad>");            
            sb.AppendLine("<segundos>");
            // Rounded to whole seconds, so any fraction is lost on each save.
            sb.AppendLine(Mathf.RoundToInt(AppScript.partida.Segundos).ToString());
            sb.AppendLine("</segundos>");
            // Wrapper tags use Append without a newline, since the parser does not need line
            // breaks between elements.
            sb.Append("<MensajesConsola>");
            foreach (Mensaje m in AppScript.partida.MensajesConsola)
            {
                //texto y color
                sb.AppendLine("<mensajeConsola>");
                sb.AppendLine("<texto>");
                // SecurityElement.Escape turns characters such as < and & into entities so message
                // text cannot break the XML, and XDocument turns them back on load.
                sb.AppendLine(System.Security.SecurityElement.Escape(m.Texto));
                sb.AppendLine("</texto>");
                //color
                sb.AppendLine("<color>");
                sb.AppendLine(((int)m.Color).ToString());
                sb.AppendLine("</color>");

                sb.AppendLine("</mensajeConsola>");
            }
            sb.Append("</MensajesConsola>");
            sb.Append("<Players>");
            // Every entry in Players is written, including seats with Tipo No, so LeerPartida can
            // refill the list by position.
            foreach (Player jug in AppScript.partida.Players)
            {
                //Parte fija del jugador
                sb.Append("<Player>");

                sb.AppendLine("<id>");
                sb.AppendLine(jug.Id.ToString());
                sb.AppendLine("</id>");
                sb.AppendLine("<nombre>");
                sb.AppendLine(System.Security.SecurityElement.Escape(jug.Nombre));
                sb.AppendLine("</nombre>");
                sb.AppendLine("<seises>");
                sb.AppendLine(jug.Seises.ToString());
                sb.AppendLine("</seises>");
                sb.AppendLine("<mueve>");
                sb.AppendLine(jug.mueve.ToString());
                sb.AppendLine("</mueve>");
                sb.AppendLine("<ultimaFichaMovida>");
                sb.AppendLine(jug.ultimaFichaMovida.ToString());
                sb.AppendLine("</ultimaFichaMovida>");
                sb.AppendLine("<tipo>");
                sb.AppendLine(((int)jug.Tipo).ToString());
                sb.AppendLine("</tipo>");
                sb.AppendLine("<color>");
                sb.AppendLine(((int)jug.Color).ToString());
                sb.AppendLine("</color>");
                sb.AppendLine("<experiencia>");
                sb.AppendLine(jug.StatPartida.Experiencia.ToString());
                sb.AppendLine("</experiencia>");
                sb.AppendLine("<fichasCasa>");
                sb.AppendLine(jug.StatPartida.FichasCasa.ToString());
                sb.AppendLine("</fichasCasa>");
                sb.AppendLine("<fichasComidas>");
                sb.AppendLine(jug.StatPartida.FichasComidas.ToString());
                sb.AppendLine("</fichasComidas>");
                sb.AppendLine("<fichasPerdidas>");
                sb.AppendLine(jug.StatPartida.FichasPerdidas.ToString());
                sb.AppendLine("</fichasPerdidas>");
                sb.AppendLine("<puntosContra>");
                sb.AppendLine(jug.StatPartida.PuntosContra.ToString());
                sb.AppendLine("</puntosContra>");
                sb.AppendLine("<puntosFavor>");
                sb.AppendLine(jug.StatPartida.PuntosFavor.ToString());
                sb.AppendLine("</puntosFavor>");
                sb.AppendLine("<puntuacion>");
                sb.AppendLine(jug.StatPartida.Puntuacion.ToString());
                sb.AppendLine("</puntuacion>");
                sb.AppendLine("<progreso>");
                sb.AppendLine(jug.StatPartida.Progreso.ToString());
                sb.AppendLine("</progreso>");
                //Las tiradas del jugador
                sb.Append("<Tiradas>");
                foreach (Tirada t in jug.Tiradas)
                {
                    // The id and date go into attributes of Tirada rather than child elements,
                    // matching the Attribute lookups in LeerPartida.
                    sb.Append("<Tirada ");
                    sb.Append("id=\"" + t.Id.ToString() + "\" ");
                    // This fixed format keeps whole seconds only, and LeerPartida parses it back
                    // with DateTime.Parse.
                    sb.AppendLine("fecha=\"" + t.Fecha.ToString("yyyy-MM-dd HH:mm:ss") + "\">");
                    foreach (TiradaDado td in t.Tiradas)
                    {
                        sb.AppendLine("<resultado>");
                        sb.AppendLine(td.Resultado.ToString());
                        sb.AppendLine("</resultado>");
                    }
                    sb.AppendLine("</Tirada>");
                }
                sb.Append("</Tiradas>");
                //Las fichas del jugador
                sb.Append("<Fichas>");
                // Pieces are written in list order, and LeerPartida restores them by that same
                // position.
                foreach (Ficha f in jug.Fichas)
                {
                    sb.Append("<Ficha>");
                    sb.AppendLine("<id>");
                    sb.AppendLine(f.Id.ToString());
                    sb.AppendLine("</id>");
                    sb.AppendLine("<casilla>");
                    // "0" is written when the piece has no square, because Cas is null in that
                    // case.
                    String cas = "0";
                    if (f.Cas != null)
                    {
                        cas = f.Cas.Id.ToString();
                    }                    
                    sb.AppendLine(cas);
                    sb.AppendLine("</casilla>");
                    sb.AppendLine("<pos>");
                    sb.AppendLine(((int)f.PosFicha).ToString());
                    sb.AppendLine("</pos>");
                    sb.AppendLine("</Ficha>");
                }
                sb.Append("</Fichas>");

                sb.Append("</Player>");
            }
            sb.Append("</Players>");
            //Si llegamos al xml final
            sb.AppendLine("</Partida>");
            //Guardamos como array de bytes
            string cadena = sb.ToString();
            // Encoding.UTF8.GetBytes adds no byte order mark, so the file begins directly with the
            // declaration written above. WriteAllBytes creates the file or overwrites it.
            var bytes = Encoding.UTF8.GetBytes(cadena);
            System.IO.File.WriteAllBytes(path, bytes);

        }
        catch (Exception e)
        {
            // Failure is reported only through AppScript.Excepcion, and the caller gets no return
            // value to check.
            AppScript.Excepcion = e.Message;
        }
    }


    /// <summary>
    /// Leer el tablero del recurso asociado
    /// </summary>
    /// <param name="tipo"></param>    
    public static void LeerTablero(TipoTablero tipo)
    {
        // Builds a fresh board, and each square keeps a back reference to it through Tab.
        Tablero tab = new Tablero();
        tab.Casillas = new List<Casilla>();
        //Abrimos el recurso según el tipo de tablero
        String path = String.Empty;
        // Only P4 and P6 name an asset, and any other type leaves path empty.
        if (tipo == TipoTablero.P4)
        {
            path = "TableroP4";
        }
        else if (tipo == TipoTablero.P6)
        {
            path = "TableroP6";
        }
        // Resources.Load returns null when no asset matches. Reading txAsset.text inside the try
        // is then what fails, so the error lands in the catch.
        TextAsset txAsset = (TextAsset)Resources.Load(path, typeof(TextAsset));
        try
        {
            //Parseamos la información obtenida
            XDocument xdoc = XDocument.Parse(txAsset.text);
            IEnumerable<XElement> casillas = xdoc.Descendants("Casilla").Select(c => c);
            foreach (XElement c in casillas)
            {
                Casilla cas = new Casilla();
                cas.Id = int.Parse(c.Element("Id").Value.Trim());
                cas.Tab = tab;
                // A flag is true only for the exact text "1"; "0", "true" or an empty element all
                // give false.
                cas.Seguro = (c.Element("Seguro").Value.Trim() == "1" ? true : false);
                cas.Casa = (c.Element("Casa").Value.Trim() == "1" ? true : false);
                cas.Meta = (c.Element("Meta").Value.Trim() == "1" ? true : false);
                cas.InicioTrayecto = (c.Element("Inicio").Value.Trim() == "1" ? true : false);
                cas.Pasillo = (c.Element("Pasillo").Value.Trim() == "1" ? true : false);
                cas.FinalTrayecto = (c.Element("FinalTrayecto").Value.Trim() == "1" ? true : false);
                // InvariantCulture makes "1.5" parse as one and a half on any device locale, where
                // a comma-decimal culture would read the text differently.
                float x = float.Parse(c.Element("X").Value.Trim(), System.Globalization.CultureInfo.InvariantCulture);
                float y = float.Parse(c.Element("Y").Value.Trim(), System.Globalization.CultureInfo.InvariantCulture);
                float z = float.Parse(c.Element("Z").Value.Trim(), System.Globalization.CultureInfo.InvariantCulture);
                Vector3 pos = new Vector3(x, y, z);
                cas.Position = pos;
                // X2, Y2 and Z2 give the second placement point on the square, which LeerPartida
                // uses for any piece not in the Primera slot.
                float x2 = float.Parse(c.Element("X2").Value.Trim(), System.Globalization.CultureInfo.InvariantCulture);
                float y2 = float.Parse(c.Element("Y2").Value.Trim(), System.Globalization.CultureInfo.InvariantCulture);
                float z2 = float.Parse(c.Element("Z2").Value.Trim(), System.Globalization.CultureInfo.InvariantCulture);
                Vector3 pos2 = new Vector3(x2, y2, z2);
                cas.Position2 = pos2;
                cas.Color = (ColorJuego)int.Parse(c.Element("Color").Value.Trim());
                tab.Casillas.Add(cas);
            }
            // The board is published to AppScript only after every square has parsed, so a failed
            // parse leaves the previously loaded board in place.
            if (tipo == TipoTablero.P4)
            {
                AppScript.tableroP4 = tab;
            }
            else if (tipo == TipoTablero.P6)
            {
                AppScript.tableroP6 = tab;
            }
        }
        catch (Exception e)
        {
            AppScript.Excepcion = e.Message;
        }
    }


    /// <summary>
    /// Leer la baraja
    /// </summary>
    /// <param name="tipo"></param>    
    public static void LeerBaraja(TipoBaraja tipo)
    {
        String path = String.Empty;
        // Same pattern as LeerTablero: each card gets a back reference to this deck through Bar.
        Baraja bar = new Baraja();
        // Every value other than Espanola loads the BarajaPok asset and fills barajaPok.
        if (tipo == TipoBaraja.Espanola)
        {
            path = "BarajaEsp";
        }
        else
        {
            path = "BarajaPok";
        }
        TextAsset txAsset = (TextAsset)Resources.Load(path, typeof(TextAsset));
        try
        {
            //Parseamos la información obtenida
            XDocument xdoc = XDocument.Parse(txAsset.text);
            bar.Cartas = new List<Carta>();
            IEnumerable<XElement> cartas = xdoc.Descendants("Carta").Select(c => c);
            foreach (XElement c in cartas)
            {
                Carta car = new Carta();
                car.Id = int.Parse(c.Element("Id").Value.Trim());
                car.Bar = bar;
                // Numero is taken from the element named Casa.
                car.Numero = int.Parse(c.Element("Casa").Value.Trim());
                car.Palo = (Palo)int.Parse(c.Element("Palo").Value.Trim());
                bar.Cartas.Add(car);
            }
            // The deck is stored only after every card has parsed, so a bad file leaves the
            // earlier deck untouched.
            if (tipo == TipoBaraja.Espanola)
            {
                AppScript.barajaEsp = bar;
            }
            else
            {
                AppScript.barajaPok = bar;
            }
        }
        catch (Exception e)
        {
            AppScript.Excepcion = e.Message;
        }
    }

    /// <summary>
    /// Loads lifetime totals from Estadisticas.xml into StatTotal of the existing Player objects,
    /// matching the n-th Player element to Players[n] as GuardarEstadisticas wrote them. Besides
    /// the totals it sets only id and color. A missing file makes ReadAllBytes throw, which ends in
    /// AppScript.Excepcion with no totals changed.
    /// </summary>
    public static void LeerEstadisticas()
    {
        try
        {
            String path = Application.persistentDataPath + "/Estadisticas.xml";
            //importante que el recurso se guarde en un MEMORYSTREAM para parsearlo con XDOCUMENT
            Byte[] info = System.IO.File.ReadAllBytes(path);
            Stream stream = new MemoryStream(info);
            StreamReader sr = new StreamReader(stream);
            XmlReader xmlReader = XmlReader.Create(sr);
            XDocument xdoc = XDocument.Load(xmlReader);
            XElement xEstadisticas = xdoc.Element("Estadisticas");
            //Obtenemos los jugadores
            XElement xPlayers = xEstadisticas.Element("Players");
            // Leemos y creamos los jugadores
            IEnumerable<XElement> players = xPlayers.Descendants("Player").Select(c => c);
            // Uses the same positional matching as LeerPartida, so an extra Player element makes
            // Players[i] throw after the earlier players are already filled.
            int i = 0;
            foreach (XElement p in players)
            {
                Player pl = AppScript.partida.Players[i];
                pl.Id = int.Parse(p.Element("id").Value.Trim());
                pl.Color = (ColorJuego)int.Parse(p.Element("color").Value.Trim());
                pl.StatTotal.Experiencia = int.Parse(p.Element("experiencia").Value.Trim());
                pl.StatTotal.FichasCasa = int.Parse(p.Element("fichasCasa").Value.Trim());
                pl.StatTotal.FichasComidas = int.Parse(p.Element("fichasComidas").Value.Trim());
                pl.StatTotal.FichasPerdidas = int.Parse(p.Element("fichasPerdidas").Value.Trim());
                pl.StatTotal.PartidasEmpatadas = int.Parse(p.Element("partidasEmpatadas").Value.Trim());
                pl.StatTotal.PartidasGanadas = int.Parse(p.Element("partidasGanadas").Value.Trim());
                pl.StatTotal.PartidasPerdidas = int.Parse(p.Element("partidasPerdidas").Value.Trim());
                pl.StatTotal.PuntosContra = int.Parse(p.Element("puntosContra").Value.Trim());
                pl.StatTotal.PuntosFavor = int.Parse(p.Element("puntosFavor").Value.Trim());
                pl.StatTotal.Puntuacion = int.Parse(p.Element("puntuacion").Value.Trim());
                // Progreso is read as a float, as GuardarEstadisticas writes it, such as "12.5".
                pl.StatTotal.Progreso = float.Parse(p.Element("progreso").Value.Trim());
                i++;
            }
        }
        catch (Exception e)
        {
            AppScript.Excepcion = e.Message;
        }
    }

    /// <summary>
    /// Guardamos las estadisticas del juego en un fichero XML
    /// </summary>    
    public static void GuardarEstadisticas()
    {
        // Mirrors the hand-built XML of GuardarPartida but holds only id, color and the StatTotal
        // fields for every entry in Players.
        StringBuilder sb = new StringBuilder();
        String path = Application.persistentDataPath + "/Estadisticas.xml";
        try
        {

            sb.AppendLine("<?xml version=\"1.0\" encoding=\"utf-8\" ?>");
            sb.AppendLine("<Estadisticas>");
            sb.Append("<Players>");
            // LeerEstadisticas relies on the order in which Players is written here.
            foreach (Player jug in AppScript.partida.Players)
            {
                //Parte fija del jugador
                sb.Append("<Player>");
                sb.AppendLine("<id>");
                sb.AppendLine(jug.Id.ToString());
                sb.AppendLine("</id>");
                sb.AppendLine("<color>");
                sb.AppendLine(((int)jug.Color).ToString());
                sb.AppendLine("</color>");
                sb.AppendLine("<experiencia>");
                sb.AppendLine(jug.StatTotal.Experiencia.ToString());
                sb.AppendLine("</experiencia>");
                sb.AppendLine("<fichasCasa>");
                sb.AppendLine(jug.StatTotal.FichasCasa.ToString());
                sb.AppendLine("</fichasCasa>");
                sb.AppendLine("<fichasComidas>");
                sb.AppendLine(jug.StatTotal.FichasComidas.ToString());
                sb.AppendLine("</fichasComidas>");
                sb.AppendLine("<fichasPerdidas>");
                sb.AppendLine(jug.StatTotal.FichasPerdidas.ToString());
                sb.AppendLine("</fichasPerdidas>");
                sb.AppendLine("<partidasEmpatadas>");
                sb.AppendLine(jug.StatTotal.PartidasEmpatadas.ToString());
                sb.AppendLine("</partidasEmpatadas>");
                sb.AppendLine("<partidasGanadas>");
                sb.AppendLine(jug.StatTotal.PartidasGanadas.ToString());
                sb.AppendLine("</partidasGanadas>");
                sb.AppendLine("<partidasPerdidas>");
                sb.AppendLine(jug.StatTotal.PartidasPerdidas.ToString());
                sb.AppendLine("</partidasPerdidas>");
                sb.AppendLine("<puntosContra>");
                sb.AppendLine(jug.StatTotal.PuntosContra.ToString());
                sb.AppendLine("</puntosContra>");
                sb.AppendLine("<puntosFavor>");
                sb.AppendLine(jug.StatTotal.PuntosFavor.ToString());
                sb.AppendLine("</puntosFavor>");
                sb.AppendLine("<puntuacion>");
                sb.AppendLine(jug.StatTotal.Puntuacion.ToString());
                sb.AppendLine("</puntuacion>");
                sb.AppendLine("<progreso>");
                sb.AppendLine(jug.StatTotal.Progreso.ToString());
                sb.AppendLine("</progreso>");
                sb.Append("</Player>");
            }
            sb.Append("</Players>");
            //Si llegamos al xml final
            sb.AppendLine("</Estadisticas>");
            //Guardamos como array de bytes
            string cadena = sb.ToString();
            var bytes = Encoding.UTF8.GetBytes(cadena);
            // Overwrites the previous statistics file whole.
            System.IO.File.WriteAllBytes(path, bytes);
        }
        catch (Exception e)
        {
            AppScript.Excepcion = e.Message;
        }
    }


    /// <summary>
    /// Leemos las preferencias a correr en el juego
    /// </summary>
    public static void LeerOpciones()
    {
        try
        {
            // Effects acts as the marker that options were ever saved, since GuardarOpciones
            // writes all keys together. Without it, opciones keeps its current values.
            if (PlayerPrefs.HasKey("Effects"))
            {
                // Bools are stored as 1 or 0, and any other stored int reads as false.
                AppScript.opciones.Effects = PlayerPrefs.GetInt("Effects") == 1 ? true : false;
                AppScript.opciones.Transitions = PlayerPrefs.GetInt("Transitions") == 1 ? true : false;
                AppScript.opciones.realDices = PlayerPrefs.GetInt("RealDices") == 1 ? true : false;
                AppScript.opciones.moveFast = PlayerPrefs.GetInt("MoveFast") == 1 ? true : false;
                AppScript.opciones.FxSounds = PlayerPrefs.GetInt("FxSounds") == 1 ? true : false;
                AppScript.opciones.Music = PlayerPrefs.GetInt("Music") == 1 ? true : false;
                AppScript.opciones.FxVolume = PlayerPrefs.GetFloat("FxVolume");
                AppScript.opciones.MusicVolume = PlayerPrefs.GetFloat("MusicVolume");
                // Enum settings are stored by int code, so the member order of TipoTablero,
                // NumDados, TipoBaraja and Dificultad must stay fixed for stored values to keep
                // their meaning.
                AppScript.opciones.tipoTablero = (TipoTablero)PlayerPrefs.GetInt("Tablero");
                AppScript.opciones.NumeroDados = (NumDados)PlayerPrefs.GetInt("NumDados");
                AppScript.opciones.tipoBaraja = (TipoBaraja)PlayerPrefs.GetInt("Baraja");
                AppScript.opciones.Dificultad = (Dificultad)PlayerPrefs.GetInt("Dificultad");
                AppScript.opciones.barrerasBlancas = PlayerPrefs.GetInt("barrerasBlancas") == 1 ? true : false;
                AppScript.opciones.barrerasMulti = PlayerPrefs.GetInt("barrerasMulti") == 1 ? true : false;
                AppScript.opciones.contar6 = PlayerPrefs.GetInt("contar6") == 1 ? true : false;
                AppScript.opciones.fichaSalida = PlayerPrefs.GetInt("fichaSalida") == 1 ? true : false;
                AppScript.opciones.Acelerometro = PlayerPrefs.GetInt("Acelerometro") == 1 ? true : false;
                AppScript.opciones.Shadows = PlayerPrefs.GetInt("Shadows") == 1 ? true : false;
                AppScript.opciones.HighQuality = PlayerPrefs.GetInt("HighQuality") == 1 ? true : false;
                // This flag is not taken from PlayerPrefs here; it is set to true whenever saved
                // options are found.
                AppScript.opciones.SetBloqueadoDisponible = true;
            }
        }
        catch (Exception e)
        {
            // Only the message is kept, and options assigned before the failure stay assigned.
            AppScript.Excepcion = e.Message;
        }
    }

    // <summary>
    // Guardar preferencias en disco
    // </summary>
    public static void GuardarOpciones()
    {
        try
        {
            // Each bool is written as 1 or 0, the encoding LeerOpciones decodes.
            PlayerPrefs.SetInt("Effects", AppScript.opciones.Effects ? 1 : 0);
            PlayerPrefs.SetInt("Transitions", AppScript.opciones.Transitions ? 1 : 0);
            PlayerPrefs.SetInt("RealDices", AppScript.opciones.realDices ? 1 : 0);
            PlayerPrefs.SetInt("MoveFast", AppScript.opciones.moveFast ? 1 : 0);
            PlayerPrefs.SetInt("FxSounds", AppScript.opciones.FxSounds ? 1 : 0);
            PlayerPrefs.SetInt("Music", AppScript.opciones.Music ? 1 : 0);
            PlayerPrefs.SetFloat("FxVolume", AppScript.opciones.FxVolume);
            PlayerPrefs.SetFloat("MusicVolume", AppScript.opciones.MusicVolume);
            PlayerPrefs.SetInt("Tablero", (int)AppScript.opciones.tipoTablero);
            PlayerPrefs.SetInt("NumDados", (int)AppScript.opciones.NumeroDados);
            PlayerPrefs.SetInt("Baraja", (int)AppScript.opciones.tipoBaraja);
            PlayerPrefs.SetInt("Dificultad", (int)AppScript.opciones.Dificultad);
            PlayerPrefs.SetInt("barrerasBlancas", AppScript.opciones.barrerasBlancas ? 1 : 0);
            PlayerPrefs.SetInt("barrerasMulti", AppScript.opciones.barrerasMulti ? 1 : 0);
            PlayerPrefs.SetInt("contar6", AppScript.opciones.contar6 ? 1 : 0);
            PlayerPrefs.SetInt("fichaSalida", AppScript.opciones.fichaSalida ? 1 : 0);
            PlayerPrefs.SetInt("Acelerometro", AppScript.opciones.Acelerometro ? 1 : 0);
            PlayerPrefs.SetInt("Shadows", AppScript.opciones.Shadows ? 1 : 0);
            PlayerPrefs.SetInt("HighQuality", AppScript.opciones.HighQuality ? 1 : 0);
            PlayerPrefs.SetInt("SetBloqueadoDisponible", AppScript.opciones.SetBloqueadoDisponible ? 1 : 0);
            // PlayerPrefs.Save writes the values to storage now instead of waiting for the
            // application to quit.
            PlayerPrefs.Save();
        }
        catch (Exception e)
        {
            // Failure is reported only through AppScript.Excepcion, and keys set before the
            // failing call may still be saved later by PlayerPrefs.
            AppScript.Excepcion = e.Message;
        }
    }
}
