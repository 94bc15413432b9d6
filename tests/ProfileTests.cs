/*
 * Checks that profile changes made through PlayerProfile in one launch come back after a second
 * Start on the same prefs file, which resets the game's statics in between.
 */
using Xunit;

public class ProfileTests {
	[Fact]
	public void WhatTheProfileSavesComesBackFromLoadInTheNextLaunch() {
		Launch launch = Launch.Later();
		launch.Start();
		PlayerProfile.setDifficulty(Difficulty.Hard);
		PlayerProfile.inventory.addCannon(GunTypes.cannon_05);
		PlayerProfile.inventory.updateManowar(ManowarTypes.manowar09);
		PlayerProfile.completeLevel(0, new LevelResult(true, false, true, 150));
		PlayerProfile.getPlayerProgress().setCurrentLocation(1);
		PlayerProfile.adjustScores(150);

		launch.Start();
		PlayerProfile.adjustScores(50);
		// 150 saved earlier plus 50 now gives 200, so the score survived the restart.
		Assert.Equal(200, PersistentData.GetScores());
		Assert.Equal(Difficulty.Hard, PlayerProfile.currentDifficulty);
		Assert.Equal(1, PlayerProfile.getPlayerProgress().currentMission);
		Assert.Contains(GunTypes.cannon_05, PlayerProfile.inventory.cannons);
		Assert.Equal(ManowarTypes.manowar09, PlayerProfile.inventory.manowar);
		LevelResult[] progress = PlayerProfile.getPlayerProgress().progress;
		// The flags (true, false, true) come back as accuracyStar 1, brockenStar 1 and quickStar
		// 0, and mission 1 is open.
		Assert.Equal(new[] { 2, 1, 1, 0, 1 }, new[] { progress[0].status, progress[0].accuracyStar, progress[0].brockenStar, progress[0].quickStar, progress[1].status });
	}
}
