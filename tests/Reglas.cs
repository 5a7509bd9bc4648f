// The rules of turns and scoring, played through whole frames and games.
using System.Linq;
using Xunit;

public class ReglasTests : Partida
{
	// A strike on the tenth frame's third ball ends the game, and the final score is the scoreboard's total.
	[Theory]
	[InlineData(300, 0, "10 10 10 10 10 10 10 10 10 10 10 10")]
	[InlineData(33, 16, "10 5 5 3")]
	[InlineData(40, 14, "10 5 5 3 4")]
	public void LaPuntuacionFinalEsLaDelMarcador(int esperada, int ceros, string resto)
	{
		Entrar(1);
		// Each zero is one ball. For example, 14 zeros fill seven frames, so "10 5 5 3 4" scores
		// 20 + 13 + 7 = 40.
		Tiradas(Repetir(0, ceros).Concat(resto.Split(' ').Select(int.Parse)).ToArray());
		Assert.True(Arbitro.gameOver);
		Assert.True(Visto("label \"Jugador 1: " + esperada + "\" (130, 250, 300, 40)"));
	}

	[Fact]
	public void TrasUnStrikeEnLaTerceraBolaElSegundoJugadorTiraSuDecimoTurno()
	{
		Entrar(2);
		// Thirty-six zeros are nine frames for each of the two players.
		Tiradas(Repetir(0, 36));
		Tiradas(10, 10, 10);
		Assert.Equal(1, Arbitro.numeroJugador);
		Assert.Equal(0, Arbitro.turnoActual);
		Tiradas(3, 4);
		Assert.True(Visto("label \"Jugador 1: 30\" (130, 250, 300, 40)"));
		Assert.True(Visto("label \"Jugador 2: 7\" (130, 280, 300, 40)"));
	}

	[Fact]
	public void UnCeroYUnDiezEsSpareYElTurnoSiguienteEmpiezaEnSuPrimeraBola()
	{
		Entrar(1);
		// The spare takes the next 3, giving 13, then 20 and 24.
		Tiradas(0, 10, 3, 4, 2, 2);
		Assert.True(Visto("label \"13\" (20, 64, 40, 30)"));
		Assert.True(Visto("label \"20\" (83, 64, 40, 30)"));
		Assert.True(Visto("label \"24\" (146, 64, 40, 30)"));
		Assert.True(Visto("label \"/\" (49, 35, 20, 20)"));
	}

	[Fact]
	public void UnDiezEnLaSegundaBolaDelDecimoTrasUnCeroEsSpare()
	{
		Entrar(1);
		// Nineteen zeros leave the 10 as the tenth frame's second ball.
		Tiradas(Repetir(0, 19));
		Tiradas(10);
		Assert.True(Visto("label \"0\" (202, 110, 20, 20)"));
		Assert.True(Visto("label \"/\" (220, 110, 20, 20)"));
	}
}
