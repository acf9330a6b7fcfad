using System.Linq;
using StandIn;
using Xunit;

namespace Tests
{
	public class SceneTests
	{
		// Every scene name that the scripts load opens through the start's builder and runs ten
		// simulated seconds with no exception logged, on fresh preferences (the battles: BattleTests).
		[Theory]
		[InlineData("Title"), InlineData("HeroSelect"), InlineData("TeamSet"), InlineData("StageMap"), InlineData("Shop")]
		[InlineData("Scene #tutorial"), InlineData("Scene #0_1")]
		public void EachSceneOpensAndRunsTenSeconds(string scene)
		{
			World.Open(scene);
			Engine.Run(10f);
			Assert.Equal(scene, Engine.CurrentScene);
			Assert.DoesNotContain(World.Log, line => line.Contains("Exception"));
		}
	}
}
