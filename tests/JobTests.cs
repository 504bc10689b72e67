using UnityEngine;
using Xunit;

public class JobTests {
	[Fact]
	public void StartAndHopScores() {
		TestGame.Launch();
		GameLogic._instance.StartGame();
		TestGame.Frames(0.5f);
		Pillar p = TestGame.Hop();
		Assert.Equal((1 + 3 - p.currentscale).ToString(), TestGame.UI.gameplay.score.text);
		Assert.Equal(0, Host.errors);
	}
}
