using StandIn;
using UnityEngine;
using Xunit;

namespace Tests
{
	[Collection("engine")]
	public class TitleTests
	{
		[Fact]
		public void CoinButtonDoublesTheGoldAndAddsAHundred()
		{
			World.Open("Title");
			PlayerPrefs.SetInt("gold", 50);
			World.Click("MenuManager", "coinButtonClick");
			Assert.Equal(200, PlayerPrefs.GetInt("gold"));
		}
	}
}
