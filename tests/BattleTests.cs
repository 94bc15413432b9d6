/*
 * Drives whole battles through the Launch script runner, starting from the title screen as a
 * player would, and then checks both the game's state objects and the echoed screen text. The
 * helpers battle, find, cannons, health and sink build and replay the touch, tap, hit and wait
 * scripts. Most tests first set PersistentData or Random.seed, then call battle, then Play further
 * scripts on the same Launch. Every test ends by asserting that EngineHost counted no exceptions,
 * so an error raised inside a script still fails it.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;
using UnityEngine;

public class BattleTests {
	/// <summary>
	/// fire touches, drags 20 units down, releases and waits 1.5 seconds; the tests use this drag
	/// to aim and fire the selected cannon.
	/// </summary>
	const string fire = "touch began\ntouch moved 0 -20\ntouch ended\nwait 1.5\n", enemyShip = "EnemyManowar", playerShip = "PlayerManowar";

	// a mission's battle, reached as the game does
	static string battle(Launch launch, string more = "", string difficulty = "Normal", int mission = 0) {
		// The mission is a flat index with five missions to a world: mission 23 taps World4 and
		// then Button4 (23 / 5 = 4, 23 % 5 + 1 = 4), and the default 0 taps World0 and Button1.
		return launch.Start("tap StartButton\ntap PlayButton\ntap Button" + difficulty + "\nwait 1\ntap World" + mission / 5 + "\nwait 1\ntap Button"
			+ (mission % 5 + 1) + "\nwait 1\ntap StartButton\nwait 2\n" + more);
	}

	static T find<T>(string name) where T : Component {
		// GameObject.Find returns null when nothing live matches, so a missing object fails here
		// with a NullReferenceException rather than with an assertion.
		return GameObject.Find(name).GetComponent<T>();
	}

	static Cannon[] cannons(string ship) {
		// The player and the enemy keep their cannons on different behaviours, so the ship name
		// decides which one is read.
		return ship == playerShip ? find<PlayerBevaviour>(ship).weapons : find<EnemyBevaviour>(ship).weapons;
	}

	static float health(string ship) {
		return find<HealthController>(ship).curHealth;
	}

	// shots land on one ship until it sinks; then the round's popup
	static string sink(Launch launch, string ship) {
		// The loop is capped at 60 rounds, so a ship that stops taking damage ends it instead of
		// hanging. The enemy is shot at and given 8 seconds per round, while the player ship waits
		// 4 seconds and is then hit directly.
		for (int i = 0; i < 60 && health(ship) > 0; i++) {
			launch.Play(ship == enemyShip ? fire + "hit EnemyManowar\nwait 8" : "wait 4\nhit PlayerManowar");
		}
		return launch.Play("wait 3\nscreen");
	}

	[Fact]
	public void BattleStartTakesShipsAndCannonsFromTheBalanceAndTheClockRunsOnlyWhilePlaying() {
		Launch launch = Launch.Later();
		PersistentData.setHardAvailable();
		PersistentData.SetCannonTypeForSlot(GunTypes.cannon_03, 1);
		// Hard must be made available before it can be picked; cannon_03 in slot 1 shows up as the
		// player's second cannon below.
		string start = battle(launch, "screen", "Hard");
		HealthController player = find<HealthController>(playerShip), enemy = find<HealthController>(enemyShip);
		// Expected Hard values: the player has 1000 health and 20 armor, the enemy 560 and 13.
		Assert.Equal(new float[] { 1000, 1000, 20, 560, 560, 13 }, new[] { player.curHealth, player.maxHealth, player.armor, enemy.curHealth, enemy.maxHealth, enemy.armor });
		// The third player slot is inactive and maps to null, which matches the disabled third
		// CannonButton.
		Assert.Equal(new[] { "cannon_01", "cannon_03", null }, cannons(playerShip).Select(c => c.isActive ? c.spawner.cannonTypeName : null));
		Assert.Equal(new[] { "cannon_05", "cannon_03", "cannon_07" }, cannons(enemyShip).Select(c => c.spawner.cannonTypeName));
		Assert.True(start.Contains("PlayerHealthBar/Label: 1000") && start.Contains("EnemyHealthBar/Label: 560"));
		Assert.Equal(new[] { true, true, false }, new[] { 1, 2, 3 }.Select(i => find<UIButtonMessage>("CannonButton" + i).enabled));
		// t is read before pausing. One second is played and then 3 seconds pass under the pause
		// menu; those 3 must not count, so the difference stays near 1.
		float t = GameManager.instance.statistic.roundTime;
		Assert.Contains("popup: popupPauseMenu", launch.Play("wait 1\ntap PauseButton\nwait 3\nscreen"));
		Assert.InRange(GameManager.instance.statistic.roundTime - t, 0.95f, 1.05f);
		launch.Play("tap ResumeButton\nwait 1");
		Assert.InRange(GameManager.instance.statistic.roundTime - t, 2.05f, 2.25f);
		Assert.Equal(0, EngineHost.exceptions);
	}

	[Fact]
	public void ACannonButtonWalksAndMovesTheCameraThenTheDragAimsFiresAndReloads() {
		Launch launch = Launch.Later();
		battle(launch, "tap CannonButton2\nwait 2\n" + fire);
		Assert.True(Vector3.Distance(GameObject.Find("PlayerManowar/Paths/way1_2/wp2").transform.position, GameObject.Find("PlayerManowar/Character").transform.position) < 0.3f);
		Assert.Equal(GameObject.Find("PlayerManowar/CameraPoints/cam01").transform.position, Camera.main.transform.position);
		Bullet ball = Object.FindObjectsOfType<Bullet>().Single(b => b.isPlayerBullet);
		Assert.True(ball.parentGunInfo.cannonType == GunTypes.cannon_02 && GameManager.instance.statistic.shotCount == 1);
		// The expected launch force is 71 / 5.2 ≈ 13.654, compared to three decimal places against
		// the single force recorded on the ball.
		Assert.Equal(71 / 5.2f, ball.GetComponent<Rigidbody>().forces.Single().force.magnitude, 3);
		CannonButtonHUD button = find<CannonButtonHUD>("CannonButton2");
		UISprite indicator = find<UISprite>("CannonButton2/Indicator");
		// Right after the shot the button is in ReloadState with its indicator shown. After 4
		// seconds the indicator sprite is no longer the first reload image, and after 6 the cannon
		// is ready and the indicator hidden.
		Assert.True(button.currentState == CannonState.ReloadState && indicator.enabled && !cannons(playerShip)[1].isReady());
		launch.Play("wait 4");
		Assert.NotEqual("GUI_gameplay_idicator_reload_00", indicator.spriteName);
		launch.Play("wait 2");
		Assert.True(button.currentState == CannonState.NormalState && !indicator.enabled && cannons(playerShip)[1].isReady());
		Assert.Equal(0, EngineHost.exceptions);
	}

	[Fact]
	public void HitsDamageHullsByArmorCritsDoubleCannonsNearbyDieWithSmokeWaterAndGroundExplode() {
		Launch launch = Launch.Later();
		// A fixed seed makes the sequence of crits repeatable; the test still requires crits on
		// some shots but not on all of them.
		Random.seed = 3;
		PersistentData.setHardAvailable();
		battle(launch, "tap CannonButton1\nwait 2", "Hard");
		Cannon[] enemyCannons = cannons(enemyShip);
		UILabel label = GameGuiEventsHandler.instance._enemyDmgLabel;
		int crits = 0, shots = 0;
		// Shoots until the enemy hull is at 60 or less, or until 40 shots have been fired.
		for (; shots < 40 && health(enemyShip) > 60; shots++) {
			float before = health(enemyShip);
			launch.Play(fire + "hit EnemyManowar/Cannon1Dummy\nwait 2.8");
			// A label that starts with "Critical" marks a doubled hit, so times is 2 there and 1
			// otherwise.
			int dmg = (int)(before - health(enemyShip)), times = label.text.StartsWith("Critical") ? 2 : 1;
			crits += times - 1;
			Assert.Equal((times == 2 ? "Critical! -" : "-") + dmg, label.text);
			// Base damage of 18 to 25 is cut by armor 13 out of 183: 18 × (1 − 13/183) ≈ 16.72 and
			// 25 × (1 − 13/183) ≈ 23.22, each truncated. A normal hit therefore lies in 16..23 and
			// a crit in 32..46.
			Assert.InRange(dmg, times * (int)(18 * (1 - 13 / 183f)), times * (int)(25 * (1 - 13 / 183f)));
		}
		// Hits aimed at Cannon1Dummy are expected to kill enemy cannon 0 and light its smoke,
		// while cannon 1 stays at full health and only one broken cannon is counted.
		Assert.True(crits > 0 && crits < shots && enemyCannons[0].isDead && enemyCannons[0].smokeParticle.activeSelf);
		Assert.True(enemyCannons[1].health.curHealth == enemyCannons[1].health.maxHealth && GameManager.instance.statistic.brockenCannons == 1);

		CannonHealthController cannon1 = cannons(playerShip)[0].health;
		// A direct hit on the player's first cannon dummy reports one to nine bullets and damages
		// both hull and cannon; the HUD label shows the cannon's health rounded up.
		Assert.Matches("[1-9] bullet\\(s\\) hit", launch.Play("hit PlayerManowar/Cannon1Dummy"));
		Assert.True(health(playerShip) < 1000 && cannon1.curHealth < cannon1.maxHealth && GameObject.Find("playerDmgLabel") != null);
		Assert.Equal(((int)System.Math.Ceiling(cannon1.curHealth)).ToString(), find<UILabel>("CannonButton1/Health/Label").text);
		// Misses into the water, and after a 6-second reload into the ground, leave their
		// explosion clones and no player bullet.
		launch.Play(fire + "hit Water");
		Assert.NotNull(GameObject.Find("waterExplode(Clone)"));
		launch.Play("wait 6\n" + fire + "hit Ground");
		Assert.True(GameObject.Find("groundExplode(Clone)") != null && !Object.FindObjectsOfType<Bullet>().Any(b => b.isPlayerBullet));
		Assert.Equal(0, EngineHost.exceptions);
	}

	[Fact]
	public void TheRepairButtonRepairsADeadCannonAfterTheRepairTime() {
		Launch launch = Launch.Later();
		battle(launch);
		Cannon cannon = cannons(playerShip)[0];
		// Up to 15 enemy hits, 8 seconds apart, on the first player cannon until it dies.
		for (int i = 0; i < 15 && !cannon.isDead; i++) {
			launch.Play("wait 8\nhit PlayerManowar/Cannon1Dummy");
		}
		Assert.True(cannon.isDead && cannon.smokeParticle.activeSelf);
		// The repair button is not on screen until the dead cannon's own button has been tapped.
		Assert.Contains("no active object RepairButton", launch.Play("tap RepairButton"));
		launch.Play("tap CannonButton1\nwait 1.5\ntap RepairButton\nwait 1.5");
		CannonButtonHUD button = find<CannonButtonHUD>("CannonButton1");
		// 1.5 seconds after the repair tap the cannon is still at 0 and in RepairState; 0.6
		// seconds later it is back at 240 with its smoke off, so the repair finishes between 1.5
		// and 2.1 seconds after the tap.
		Assert.True(button.currentState == CannonState.RepairState && cannon.health.curHealth == 0 && GameObject.Find("RepairButton") == null);
		launch.Play("wait 0.6");
		Assert.Equal("240", find<UILabel>("CannonButton1/Health/Label").text);
		Assert.True(button.currentState == CannonState.NormalState && cannon.health.curHealth == 240 && !cannon.isDead && !cannon.smokeParticle.activeSelf);
		Assert.Equal(0, EngineHost.exceptions);
	}

	[Fact]
	public void TheEnemyWalksBetweenItsCannonsAndFiresEachReadyOneWithARandomForce() {
		Launch launch = Launch.Later();
		Random.seed = 11;
		battle(launch);
		var shots = new Dictionary<Bullet, (GunTypes type, float force)>();
		var positions = new HashSet<int>();
		// Samples once a second for 30 seconds. Bullets are keyed by object, so a ball seen in
		// several samples counts as one shot.
		for (int i = 0; i < 30; i++) {
			launch.Play("wait 1");
			positions.Add(find<PathNavigator2>(enemyShip).currentPlayerPosition);
			foreach (Bullet b in Object.FindObjectsOfType<Bullet>()) {
				shots[b] = (b.parentGunInfo.cannonType, b.GetComponent<Rigidbody>().forces.Single().force.magnitude);
			}
		}
		// The enemy must visit positions 0, 1 and 2 and fire exactly the types cannon_01,
		// cannon_02 and cannon_04.
		Assert.Equal(new[] { 0, 1, 2 }, positions.OrderBy(p => p));
		Assert.Equal(new[] { GunTypes.cannon_01, GunTypes.cannon_02, GunTypes.cannon_04 }, shots.Values.Select(s => s.type).Distinct().OrderBy(t => t));
		Assert.Subset(new HashSet<string>(find<Animation>("EnemyManowar/Character").played), new HashSet<string> { "walk", "charge" });
		// Every recorded force must lie between 13 and 24, and at least two must differ; this is
		// how the randomness of the force is checked.
		Assert.All(shots.Values, s => Assert.InRange(s.force, 13f, 24f));
		Assert.True(shots.Count >= 6 && shots.Values.Select(s => s.force).Distinct().Count() > 1);
		Assert.Equal(0, EngineHost.exceptions);
	}

	[Fact]
	public void ShotParachutesAndBonusCharactersGiveRandomBonusesAndEachTakesEffect() {
		Launch launch = Launch.Later();
		Random.seed = 5;
		battle(launch, "tap CannonButton1\nwait 2");
		Cannon cannon = cannons(playerShip)[0];
		UILabel label = GameGuiEventsHandler.instance._enemyDmgLabel;
		var applied = new HashSet<BonusType>();
		int fish = 0;
		// Up to 60 attempts to collect all seven bonus types, from parachutes and from the bonus
		// character, which is hit under the name fish.
		for (int i = 0; i < 60 && applied.Count < 7; i++) {
			// Waits in half-second steps until the cannon is ready and there is a target: either
			// the character spawner is in action or a parachute clone exists.
			while (!cannon.isReady() || (!CharacterSpawner.isInAction && GameObject.Find("parashut(Clone)") == null)) {
				launch.Play("wait 0.5");
			}
			bool atFish = CharacterSpawner.isInAction;
			// The bonus name is taken from the "Add bonus - Name" log line; a shot that ends in
			// the water instead gives an empty match.
			string got = Regex.Match(launch.Play(fire + "hit " + (atFish ? "fish" : "parashut") + "\nhit Water"), "Add bonus - (\\w+)").Groups[1].Value;
			if (got == "") {
				continue; // it got away
			}
			fish += atFish ? 1 : 0;
			Assert.Equal(StringsManager.instance.getString(got), find<UILabel>("BonusButton1/label").text);
			BonusType bonus = System.Enum.Parse<BonusType>(got);
			// A bonus type that was already applied is only checked for its HUD label and is not
			// applied again.
			if (!applied.Add(bonus)) {
				continue;
			}
			float hp = health(enemyShip);
			launch.Play("wait 3");
			if (bonus == BonusType.ReloadBonus) {
				launch.Play(fire + "hit Water\ntap BonusButton1");
				Assert.True(cannon.isReady());
			} else if (bonus == BonusType.DoubleBonus) {
				launch.Play("tap BonusButton1\n" + fire);
				Assert.Equal(2, Object.FindObjectsOfType<Bullet>().Count(b => b.isPlayerBullet));
				launch.Play("hit Water");
			} else if (bonus <= BonusType.FireBonus) {
				launch.Play("tap BonusButton1\n" + fire + "hit EnemyManowar");
				bool crit = label.text.StartsWith("Critical");
				Assert.InRange(hp - health(enemyShip), 24, crit ? 80 : 36);
				Assert.True(crit || label.color.r == (bonus == BonusType.IceBonus ? 0.4f : 1f));
				Assert.True(bonus == BonusType.FireBonus || (cannons(enemyShip)[1].isDead && GameObject.Find("ice(Clone)") != null));
			} else {
				launch.Play("tap BonusButton1\nwait 2");
				// The remaining bonuses take a share of the enemy's 400 health: lightning 12% =
				// 48, firefall 18% = 72, and any other 15% = 60. The label shows the amount
				// truncated, for example "-48".
				float part = bonus == BonusType.LightingBonus ? 0.12f : bonus == BonusType.FirefallBonus ? 0.18f : 0.15f;
				Assert.Equal(400 * part, hp - health(enemyShip), 2);
				Assert.Equal("-" + (int)(400 * part), label.text);
			}
		}
		Assert.True(applied.Count == 7 && fish > 0);
		Assert.Equal(0, EngineHost.exceptions);

		// two bonuses used within the second before the first leaves the HUD: both leave it
		battle(launch);
		BonusManager.instance.addRandomBonus();
		BonusManager.instance.addRandomBonus();
		launch.Play("tap BonusButton1\ntap BonusButton2\nwait 2");
		Assert.Null(GameObject.Find("BonusButton1"));
		Assert.Equal(0, EngineHost.exceptions);
	}

	[Fact]
	public void SpecialCannonsDealTheirExtraDamageWithTheirEffects() {
		// Two loadouts, so each special cannon gets its own slot; each loadout runs in a new
		// Launch.
		foreach (GunTypes[] guns in new[] { new[] { GunTypes.cannon_26, GunTypes.cannon_36, GunTypes.cannon_43 }, new[] { GunTypes.cannon_35, GunTypes.cannon_37 } }) {
			Launch launch = Launch.Later();
			for (int slot = 0; slot < guns.Length; slot++) {
				PersistentData.SetCannonTypeForSlot(guns[slot], slot);
			}
			battle(launch);
			for (int slot = 0; slot < guns.Length; slot++) {
				float hp = health(enemyShip);
				launch.Play("tap CannonButton" + (slot + 1) + "\nwait 2\n" + fire + "hit EnemyManowar");
				GunTypes gun = guns[slot];
				// Each cannon leaves a named effect. cannon_26 and cannon_35 spawn android
				// objects; the others spawn "afterShot" plus the digits after the seven-character
				// "cannon_" prefix, so cannon_36 gives afterShot36.
				Assert.NotNull(GameObject.Find(gun == GunTypes.cannon_26 ? "androidsBlue" : gun == GunTypes.cannon_35 ? "androidsRed" : "afterShot" + gun.ToString().Substring(7)));
				// The enemy loses exactly the cannon's Balance damage, with no armor cut and never
				// going below 0.
				Assert.Equal(System.Math.Max(0, hp - Balance.instance.cannons[gun].damage), health(enemyShip));
			}
			Assert.Equal(0, EngineHost.exceptions);
		}
	}

	[Fact]
	public void ThePauseMenuResumesReplaysAndLeavesForTheMenuTheShopOrMoreGames() {
		Launch launch = Launch.Later();
		battle(launch, "tap CannonButton1\nwait 2\n" + fire + "hit EnemyManowar\ntap PauseButton");
		// MoreButton opens the store link while the pause popup stays up and the game stays
		// paused.
		string more = launch.Play("tap MoreButton\nscreen");
		Assert.Contains("OpenURL: https://play.google.com/store/apps/developer?id=Sample+Studio", more);
		Assert.True(more.Contains("popup: popupPauseMenu") && GameplayManager.isPaused);
		Assert.True(!launch.Play("tap ResumeButton\nscreen").Contains("popup:") && !GameplayManager.isPaused);
		// Replay restarts the round, so the enemy is back at 400 health and the shot count is 0.
		Assert.Contains("EnemyHealthBar/Label: 400", launch.Play("tap PauseButton\ntap ReplayButton\nwait 1\nscreen"));
		Assert.True(GameManager.instance.statistic.shotCount == 0 && !GameplayManager.isPaused);
		string menu = launch.Play("tap PauseButton\ntap MenuButton\nwait 2\nscreen");
		Assert.True(menu.Contains("level: MainMenu") && !menu.Contains("guiScreenShop"));
		// With the network offline, MoreButton shows the network popup and not the pause menu;
		// OkButton then closes it.
		string offline = battle(launch, "offline\ntap PauseButton\ntap MoreButton\nscreen");
		Assert.True(offline.Contains("popup: popupNetworkAvailable") && !offline.Contains("popup: popupPauseMenu"));
		Assert.Contains("guiScreenShop/", launch.Play("tap OkButton\ntap PauseButton\ntap ShopButton\nwait 2\nscreen"));
		Assert.Equal(0, EngineHost.exceptions);
	}

	[Fact]
	public void AWinShowsStarsPointsAndRewardSavesProgressOpensTheNextMissionAndOffersReplayNextShop() {
		Launch launch = Launch.Later();
		PersistentData.SetCannonTypeForSlot(GunTypes.cannon_40, 1);
		battle(launch, "tap CannonButton2\nwait 2");
		string won = sink(launch, enemyShip);
		RoundStats stats = GameManager.instance.statistic;
		// Expected points: quick falls by two thirds of a point for each second of the round, from
		// 100 at 0 seconds to 0 at 150 seconds, so a 60-second round gives about 60. Broken
		// cannons give 100/3 each by integer arithmetic, so one broken cannon gives 33. Accuracy
		// is worth 100 here.
		int quick = (int)(100 / 150f * (150 - stats.roundTime)), broken = (int)stats.brockenCannons * 100 / 3;
		foreach (string shown in new[] { "popup: popupMissionComplete", "Victory!", "accuracyPoints: 100", "quickPoints: " + quick, "brockenPoints: " + broken,
			"Total: " + (100 + quick + broken), "moneyLabel: 200" }) {
			Assert.Contains(shown, won);
		}
		Assert.Equal(new[] { "star_on", "star_on", "star_off" }, new[] { "accuracyStar", "quickStar", "brockenStar" }.Select(n => find<UISprite>(n).spriteName));
		Assert.True(PlayerProfile.gold == 200 && PersistentData.GetScores() == 100 + quick + broken);
		LevelResult[] progress = PersistentData.GetPlayerProgressNew("Normal");
		// Mission 0 gets status 2 with stars 1, 1 and 0, and mission 1 opens with status 1.
		Assert.Equal(new[] { 2, 1, 1, 0, 1 }, new[] { progress[0].status, progress[0].accuracyStar, progress[0].quickStar, progress[0].brockenStar, progress[1].status });

		launch.Play("tap ButtonReplay\nwait 1\ntap CannonButton2\nwait 2");
		// A replayed win pays 100 gold, which brings the total to 300.
		Assert.Contains("moneyLabel: 100", sink(launch, enemyShip));
		Assert.Equal(300, PlayerProfile.gold);
		// ButtonNext leads back to the mission map; StartButton there begins the next mission,
		// whose win is used to check ButtonShop.
		Assert.Contains("guiScreenCompany/", launch.Play("tap ButtonNext\nwait 2\nscreen"));
		launch.Play("tap StartButton\nwait 2\ntap CannonButton2\nwait 2");
		sink(launch, enemyShip);
		Assert.Contains("guiScreenShop/", launch.Play("tap ButtonShop\nwait 2\nscreen"));
		Assert.Equal(0, EngineHost.exceptions);
	}

	[Fact]
	public void WinningMissionIndexFourFlagsANewWorldAndTheLastHardMissionMakesExtremeAvailable() {
		// Mission 4 is the fifth mission of world 0, and mission 23 is played on Hard. Each
		// earlier mission is marked won (2) and the target mission open (1).
		foreach ((string difficulty, int mission) in new[] { ("Normal", 4), ("Hard", 23) }) {
			Launch launch = Launch.Later();
			PersistentData.setHardAvailable();
			LevelResult[] progress = PersistentData.GetPlayerProgressNew(difficulty);
			for (int i = 0; i <= mission; i++) {
				progress[i].status = i < mission ? 2 : 1;
			}
			PersistentData.SetPlayerProgressNew(progress, difficulty);
			PersistentData.SetCannonTypeForSlot(GunTypes.cannon_43, 2);
			battle(launch, "tap CannonButton3\nwait 2", difficulty, mission);
			Assert.False(GameplayManager.showNewLocation || PersistentData.getExtremeAvailable());
			Assert.Contains("popup: popupMissionComplete", sink(launch, enemyShip));
			Assert.Equal(mission == 4, GameplayManager.showNewLocation);
			Assert.Equal(mission == 23, PersistentData.getExtremeAvailable() && GameplayManager.showNewDifficulty);
			// Winning mission 4 opens mission 5 with status 1; winning mission 23 marks mission 23
			// itself as won.
			Assert.Equal(mission == 4 ? 1 : 2, PersistentData.GetPlayerProgressNew(difficulty)[mission == 4 ? 5 : 23].status);
			// Only the win on the Hard mission brings up the new-difficulty popup after Next.
			Assert.Equal(mission == 23, launch.Play("tap ButtonNext\nwait 2\nscreen").Contains("popup: popupNewDifficulty"));
			Assert.Equal(0, EngineHost.exceptions);
		}
	}

	[Fact]
	public void ALossShowsTheFailedPopupWithReplayShopAndMenu() {
		Launch launch = Launch.Later();
		battle(launch);
		string lost = sink(launch, playerShip);
		Assert.True(lost.Contains("popup: popupMissionFailed") && lost.Contains("titleLabel: Defeat"));
		// A loss pays no gold and leaves mission 0 open but not won.
		Assert.True(PlayerProfile.gold == 0 && PersistentData.GetPlayerProgressNew("Normal")[0].status == 1);
		// Replay restores the player's 1000 health; the two losses that follow check ShopButton
		// and ButtonMenu.
		Assert.Contains("PlayerHealthBar/Label: 1000", launch.Play("tap ButtonReplay\nwait 1\nscreen"));
		sink(launch, playerShip);
		Assert.Contains("guiScreenShop/", launch.Play("tap ShopButton\nwait 2\nscreen"));
		battle(launch);
		sink(launch, playerShip);
		Assert.Contains("guiScreenCompany/", launch.Play("tap ButtonMenu\nwait 2\nscreen"));
		Assert.Equal(0, EngineHost.exceptions);
	}

	[Fact]
	public void AchievementsCountDuringPlayAndTheNewlyEarnedShowOnceOnTheWinPopup() {
		Launch launch = Launch.Later();
		PersistentData.SetCannonTypeForSlot(GunTypes.cannon_17, 0);
		PersistentData.SetCannonTypeForSlot(GunTypes.cannon_40, 1);
		// cannon_17 is fired into the water and cannon_40 is then selected; the elephant-cannon
		// flag must already be set before the enemy is sunk.
		battle(launch, "tap CannonButton1\nwait 2\n" + fire + "hit Water\ntap CannonButton2\nwait 2");
		Assert.True(AchievmentsManager.instance.elephantCannonShot);
		sink(launch, enemyShip);
		AchievmentsManager achievements = AchievmentsManager.instance;
		Assert.Equal(new[] { 1, 1, 0, (int)GameManager.instance.statistic.brockenCannons },
			new[] { achievements.winCount, achievements.firstLocWinCount, achievements.loseCount, achievements.gunDestroyCount });
		// Newly earned achievements appear only as achievmentIcon1 and achievmentIcon2. After the
		// second win none is shown, although winCount rises to 2.
		Assert.Equal(new[] { "achievment_win1", "achievment_elephantCannonShot" }, new[] { 1, 2 }.Select(i => find<UISprite>("achievmentIcon" + i).spriteName));
		Assert.Null(GameObject.Find("achievmentIcon3"));
		launch.Play("tap ButtonReplay\nwait 1\ntap CannonButton2\nwait 2");
		sink(launch, enemyShip);
		Assert.True(AchievmentsManager.instance.winCount == 2 && GameObject.Find("achievmentIcon1") == null);
		Assert.Equal(0, EngineHost.exceptions);
	}

	[Fact]
	public void BannersFollowTheScreensFullScreenAdsComeAtMostEvery120SecondsAndNoneWhenPaid() {
		// Waits 120 seconds on the difficulty screen before a mission is picked, so that much time
		// has passed before the first battle.
		const string map = "tap StartButton\ntap PlayButton\ntap ButtonNormal\nwait 120\ntap World0\nwait 1\ntap Button1\nwait 1\n";
		const string fullScreen = "showFullScreenBanner failed because of ChartBoostAndroid";
		Launch launch = Launch.Later();
		string first = launch.Start(map);
		Assert.Contains("AdMob: banner at topRight", first);
		// Exactly one full-screen attempt, and the last text before the final wait's echo is the
		// banner's removal.
		Assert.Single(Regex.Matches(first, fullScreen));
		Assert.EndsWith("AdMob: banner removed", first.Substring(0, first.LastIndexOf("> wait")).Trim());
		string again = launch.Play("tap BackButton\nwait 1\ntap Button1\nwait 1");
		// Coming back a few seconds later shows the banner again but makes no second full-screen
		// attempt.
		Assert.True(again.Contains("AdMob: banner at topRight") && !again.Contains(fullScreen));
		Assert.Contains("AdMob: banner removed", launch.Play("tap StartButton\nwait 2"));

		Launch paid = Launch.Later();
		// A recorded purchase turns ads off: the same route logs no ad init, no banner and no
		// full-screen attempt.
		PersistentData.SetPurchaseMaked();
		string none = paid.Start(map + "tap BackButton\nwait 1\ntap Button1\nwait 1\ntap StartButton\nwait 2");
		Assert.Contains("Level started", none);
		Assert.False(none.Contains("AdMob: init") || none.Contains("AdMob: banner at") || none.Contains(fullScreen));
		Assert.Equal(0, EngineHost.exceptions);
	}
}
