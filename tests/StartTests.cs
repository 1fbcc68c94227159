/*
 * Checks that a fresh start prints the loading screen and then the main menu, which shows a coin
 * total of 500.
 */
using System.Collections.Generic;
using Xunit;

public class StartTests
{
	[Fact]
	public void LoadingLeadsToTheMainMenuWithTheCoinTotal()
	{
		List<string> printed = new List<string>();
		GameHost host = TestGame.Start(printed: printed);
		host.Wait(9);
		Assert.Equal(new[] { "[screen] LoadingScreen(Clone)", "[screen] MainMenu_1(Clone)" }, printed);
		Assert.Contains("  TotalCoinText: 500", host.Show());
	}
}
