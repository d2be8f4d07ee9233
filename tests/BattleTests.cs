using System.Linq;
using UnityEngine;
using Xunit;

public class BattleTests
{
	static readonly string[] signIn = { "wait 4", "send BaseFloor EnterLoginDetails", "type nameText Sam", "send EnterName(Clone) loginAsGuestButton", "frames 3", "wait 1", "send Tutorial(Clone) LoadStepFourteen", "frames 1" };

	[Fact]
	public void RivalPageOpensAndClosesWithItsSprites()
	{
		using (Play play = new Play())
		{
			play.Do(signIn);
			play.Do("send Code VsButton", "frames 1");
			Assert.NotNull(Play.Find("BattleModeBg.png"));
			Assert.NotNull(Play.Find("Characters.png"));
			Assert.Equal("(1.0, 1.0, 1.0)", play.Print("rivalModeObject GameObject transform.localScale"));

			play.Do("send Code DestroyRivalPage", "frames 1");
			Assert.Null(Play.Find("BattleModeBg.png"));
			Assert.Null(Play.Find("Characters.png"));
			Assert.Equal("(0.0, 0.0, 0.0)", play.Print("rivalModeObject GameObject transform.localScale"));

			play.Do("send Code VsButton", "frames 1", "send CloseRivalPage onPress", "frames 1");
			Assert.Null(Play.Find("BattleModeBg.png"));
			Assert.Null(Play.Find("Characters.png"));
		}
	}
}
