/*
 * Checks rule logic directly on Partida, Ficha, Casilla and the loaded boards and decks. It calls
 * PuedeMoverse, MoverFicha, Bloqueada, ConsolidarPartida and EstablecerOrdenJuego instead of
 * running frames. Mesa.Poner places pieces by route index and Mesa.Tirar records a roll, so each
 * case is built square by square.
 */
using System.Linq;
using Xunit;

/// <summary>
/// The rules, through Partida, Ficha and Ficheros on the real board and deck files.
/// </summary>
public class Reglas
{
    [Theory]
    [InlineData(false, 71, 56, 51)]
    [InlineData(true, 105, 90, 85)]
    public void CadaJugadorRecorreSuTrayectoDeSuSalidaASuPasillo(bool seis, int largo, int salida, int ultima)
    {
        // On the 71-square route, index 63 (largo - 8) is the last square before the corridor and
        // indexes 64 to 70 are green corridor. On the six-player board the same holds at 97 and at
        // 98 to 104.
        Player verde = (seis ? Mesa.Jugar("TipoTablero") : Mesa.Jugar()).Players[0];
        Assert.Equal(largo, verde.trayecto.Count);
        Assert.Equal(salida, verde.trayecto[0].Id);
        Assert.Equal(ultima, verde.trayecto[largo - 8].Id);
        Assert.All(verde.trayecto.Skip(largo - 7), c => Assert.True(c.Pasillo && c.Color == ColorJuego.Verde));
        Assert.Equal(4, verde.casas.Count(c => c.Casa && c.Color == ColorJuego.Verde));
        Assert.Equal(4, verde.metas.Count(c => c.Meta && c.Color == ColorJuego.Verde));
        Assert.All(verde.Fichas, f => Assert.True(f.Casa));
    }

    [Fact]
    public void UnaFichaSeMueveSegunLasReglas()
    {
        Mesa.Jugar();
        Player verde = Mesa.Turno(0);
        Player amarillo = AppScript.partida.Players[1];
        Ficha f1 = verde.Fichas[0];
        Mesa.Tirar(verde, 4);
        // From home a 4 cannot move piece 1 and a 5 can. With pieces 2 and 3 on the exit square,
        // index 0, the 5 is refused.
        Assert.False(f1.PuedeMoverse(4));
        Mesa.Tirar(verde, 5);
        Assert.True(f1.PuedeMoverse(5));
        Mesa.Poner(verde, 2, 0);
        Mesa.Poner(verde, 3, 0);
        Assert.False(f1.PuedeMoverse(5));

        // A rival barrier on a safe square blocks the way, not the squares before it.
        Mesa.Tirar(verde, 4);
        Ficha f4 = Mesa.Poner(verde, 4, 5);
        // Two yellow pieces on green's index 7, a safe square, form the barrier. From index 5 a 4
        // would cross it and is refused, while a 1 to index 6 is allowed.
        Mesa.Poner(amarillo, 1, amarillo.trayecto.IndexOf(verde.trayecto[7]));
        Mesa.Poner(amarillo, 2, amarillo.trayecto.IndexOf(verde.trayecto[7]));
        Assert.True(verde.trayecto[7].Seguro);
        Assert.False(f4.PuedeMoverse(4));
        Assert.True(f4.PuedeMoverse(1));

        // From index 68 a 3 reaches 71, the goal one past the last route index, and a 4 would
        // overshoot to 72. Two green pieces on 69 then block the 3 as well.
        Mesa.Poner(verde, 4, 68);
        Assert.False(f4.PuedeMoverse(4));
        Assert.True(f4.PuedeMoverse(3));
        Mesa.Poner(verde, 2, 69);
        Mesa.Poner(verde, 3, 69);
        Assert.False(f4.PuedeMoverse(3));
    }

    [Fact]
    public void LasOpcionesCambianLasBarrerasYElSeis()
    {
        Mesa.Jugar();
        Player verde = Mesa.Turno(0);
        Player amarillo = AppScript.partida.Players[1];
        Casilla blanca = verde.trayecto[3], segura = verde.trayecto[7];
        Mesa.Poner(verde, 1, 3);
        Mesa.Poner(verde, 2, 3);
        Mesa.Poner(verde, 3, 7);
        Mesa.Poner(amarillo, 1, amarillo.trayecto.IndexOf(segura));
        // By default neither case blocks: two green pieces on a plain square, or a green and a
        // yellow on a safe one. Turning on barrerasBlancas and barrerasMulti makes each of them a
        // barrier.
        Assert.False(blanca.Seguro);
        Assert.False(blanca.Bloqueada());
        Assert.False(segura.Bloqueada());
        AppScript.opciones.barrerasBlancas = true;
        AppScript.opciones.barrerasMulti = true;
        Assert.True(blanca.Bloqueada());
        Assert.True(segura.Bloqueada());

        Mesa.Poner(verde, 4, 20);
        Mesa.Tirar(verde, 6);
        // A 6 counts 6 until contar6 is on; then the same roll counts 7. Piece 4 is placed first,
        // so no green piece is at home when the 6 is rolled.
        Assert.Equal(6, verde.dados[0].Valor);
        AppScript.opciones.contar6 = true;
        Mesa.Tirar(verde, 6);
        Assert.Equal(7, verde.dados[0].Valor);
    }

    [Fact]
    public void SalirSobreUnRivalLoComeYLlegarAMetaPremia()
    {
        Mesa.Jugar();
        Player verde = Mesa.Turno(0);
        Player amarillo = AppScript.partida.Players[1];
        Mesa.Poner(verde, 2, 0);
        Ficha rival = Mesa.Poner(amarillo, 1, amarillo.trayecto.IndexOf(verde.trayecto[0]));
        Mesa.Tirar(verde, 5);
        Ficha f1 = verde.Fichas[0];
        // Piece 2 and a yellow piece both stand on green's exit square. Leaving home with the 5
        // sends the yellow piece to its first home square, gives green 20 to move and is counted
        // in both players' stats.
        Assert.True(f1.PuedeMoverse(5));
        f1.MoverFicha(5);
        Assert.Same(verde.trayecto[0], f1.CasTo);
        Assert.Same(amarillo.casas[0], rival.Cas);
        Assert.Equal(20, verde.mueve);
        Assert.Equal(1, verde.StatPartida.FichasComidas);
        Assert.Equal(1, amarillo.StatPartida.FichasPerdidas);

        Ficha f3 = Mesa.Poner(verde, 3, 68);
        f3.MoverFicha(3);
        Assert.Same(verde.metas[2], f3.CasTo);
        // Piece 3 reaches its goal (68 + 3 = 71), lands on the third goal square and gives 10 to
        // move.
        Assert.Equal(10, verde.mueve);

        // A capture still pending when the turn is consolidated sends home the piece on the target.
        Ficha f4 = Mesa.Poner(verde, 4, 5);
        Ficha ocupante = Mesa.Poner(amarillo, 2, amarillo.trayecto.IndexOf(verde.trayecto[10]));
        Mesa.Poner(amarillo, 3, amarillo.trayecto.IndexOf(verde.trayecto[10]));
        // The move to index 10 is left pending, with CasTo, mueve and processed dice set by hand.
        // Consolidating in CambioTurno completes it and sends yellow piece 2 to casas[1].
        f4.CasTo = verde.trayecto[10];
        verde.mueve = 20;
        verde.UltimaTirada.Tiradas.ForEach(t => t.Procesada = true);
        AppScript.gameMode = GameState.CambioTurno;
        AppScript.partida.ConsolidarPartida();
        Assert.Same(amarillo.casas[1], ocupante.Cas);
        Assert.Same(verde.trayecto[10], f4.Cas);
    }

    [Fact]
    public void ElSorteoDejaEmpatadosALosMayoresYEmpiezaElGanador()
    {
        Partida p = Mesa.Jugar();
        Player[] j = p.PlayersJuego.ToArray();
        // The first row ties seats 1 and 2 on 6. Only players still flagged Empate roll, so the
        // zeros in the second row are never used, and seat 2's 5 beats seat 1's 2.
        int[][] tiradas = { new[] { 3, 6, 6, 2 }, new[] { 0, 2, 5, 0 } };
        foreach (int[] dados in tiradas)
        {
            for (int i = 0; i < j.Length; i++)
                if (j[i].Empate)
                {
                    Mesa.Tirar(j[i], dados[i]);
                    j[i].dados[0].Seleccionado = true;
                }
            if (dados[0] == 3)
            {
                Assert.False(p.EstablecerOrdenJuego());
                Assert.Equal(new[] { false, true, true, false }, j.Select(x => x.Empate));
            }
        }
        Assert.True(p.EstablecerOrdenJuego());
        // Play order starts at the winner, seat 2, and carries on around the seats: 2, 3, 0, 1.
        Assert.Equal(new[] { j[2], j[3], j[0], j[1] }, p.PlayersJuego);
    }

    [Fact]
    public void SeLeenLasDosBarajas()
    {
        Mesa.Nueva();
        // barajaEsp has 40 cards numbered up to 12, and barajaPok has 52 cards in four suits.
        Assert.Equal(40, AppScript.barajaEsp.Cartas.Count);
        Assert.Equal(52, AppScript.barajaPok.Cartas.Count);
        Assert.Equal(12, AppScript.barajaEsp.Cartas.Max(c => c.Numero));
        Assert.Equal(4, AppScript.barajaPok.Cartas.Select(c => c.Palo).Distinct().Count());
    }
}
