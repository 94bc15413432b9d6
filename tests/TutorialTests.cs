/*
 * Plays the tutorial battle and the armory chapter with touches, hits and taps, and checks
 * TutorialManager's stage after each step. Touches aim and fire, and a following hit command
 * decides what the shot strikes. The first test plays the battle chapter to its win. The second
 * skips it and buys in the armory. The third shows that a mission after the skip plays without the
 * tutorial.
 */
using System.Linq;
using Xunit;
using UnityEngine;

public class TutorialTests {
	/// <summary>
	/// Drags 20 down from the touch point and releases to fire, then waits 1.5 seconds before the
	/// hit command.
	/// </summary>
	const string shot = "touch began\ntouch moved 0 -20\ntouch ended\nwait 1.5\n";
	/// <summary>
	/// Closes the language popup and the tutorial popup, then skips the battle chapter.
	/// </summary>
	const string skip = "tap OkButton\nwait 2\ntap OkButton\nwait 1\ntap SkipButton\nwait 2\n";

	/// <summary>
	/// Read on each use, because a Start resets the statics and a new instance takes the place of
	/// the old one.
	/// </summary>
	static TutorialManager tutorial {
		get { return TutorialManager.instance; }
	}

	[Fact]
	public void TutorialBattleGoesFromTheFirstShotThroughRepairAndBonusToTheTutorialWinPopup() {
		Launch launch = new Launch();
		launch.Start("tap OkButton\nwait 2");
		// Once the language popup closes, the tutorial popup pauses the game.
		Assert.True(GameplayManager.isPaused);
		string first = launch.Play("tap OkButton\nwait 3\nscreen");
		Assert.Equal(TutorialStage.SHOT_STAGE, tutorial.currentStage);
		Assert.Equal(0, PlayerBevaviour.currentWeapon);
		Assert.Contains("hintMessage: Drag your finger to aim", first);

		// A miss on the water keeps the shot stage.
		launch.Play(shot + "hit Water\nwait 1");
		Assert.Equal(TutorialStage.SHOT_STAGE, tutorial.currentStage);
		string second = launch.Play(shot + "hit EnemyManowar\nwait 1\nscreen");
		// The enemy hit knocks the second cannon to 0 health and asks for its button, with the
		// left arrow shown.
		Assert.Equal(TutorialStage.CANNON_SELECT_STAGE2, tutorial.currentStage);
		Assert.Contains("CannonButton2/Health/Label: 0", second);
		Assert.Contains("hintMessage: Your second cannon is hit! Tap its button.", second);
		Assert.NotNull(GameObject.Find("arrowLeft"));

		string repair = launch.Play("tap CannonButton2\nwait 3\nscreen");
		Assert.Equal(TutorialStage.REPAIR_STAGE, tutorial.currentStage);
		Assert.Contains("hintMessage: Tap the repair button", repair);
		Assert.NotNull(GameObject.Find("arrowBottom"));
		// Twelve seconds of repair bring the cannon to 358 and move the tutorial to the parachute
		// stage.
		string parachute = launch.Play("tap RepairButton\nwait 12\nscreen");
		Assert.Equal(TutorialStage.BONUS_CHARACTER_STAGE, tutorial.currentStage);
		Assert.Contains("CannonButton2/Health/Label: 358", parachute);
		Assert.Contains("hintMessage: Shoot the parachute", parachute);

		string bonus = launch.Play(shot + "hit parashut\nwait 1\nscreen");
		Assert.Equal(TutorialStage.USE_BONUS_STAGE, tutorial.currentStage);
		Assert.Contains("BonusButton1/label: Lightning", bonus);
		Assert.Contains("hintMessage: Tap the bonus to use it.", bonus);
		HealthController enemy = GameObject.Find("EnemyManowar").GetComponent<HealthController>();
		float before = enemy.curHealth;
		string hint = launch.Play("tap BonusButton1\nwait 3\nscreen");
		Assert.Equal(TutorialStage.AFTER_BONUS_STAGE, tutorial.currentStage);
		// The lightning takes 40% of the enemy's max health, compared to one decimal place: a max
		// of 1000 would drop curHealth by 400.
		Assert.Equal(before - enemy.maxHealth * 0.4f, enemy.curHealth, 1);
		Assert.Contains("popup: popupTutorialBattle", hint);
		Assert.DoesNotContain("hintMessage", hint);
		Assert.True(GameplayManager.isPaused);
		// OK on the tutorial battle popup resumes the game.
		launch.Play("tap OkButton\nwait 1");
		Assert.False(GameplayManager.isPaused);

		// Twelve hits, ten seconds apart, finish the enemy, and the win pays exactly tutorialBonus
		// gold.
		string win = launch.Play(string.Concat(Enumerable.Repeat(shot + "hit EnemyManowar\nwait 10\n", 12)) + "screen");
		Assert.Contains("popup: popupMissionCompleteTutorial", win);
		Assert.Equal(Balance.instance.tutorialBonus, PlayerProfile.gold);
		Assert.Contains("level: MainMenu", launch.Play("tap OkButton\nwait 2\nscreen"));
		// Only the first chapter is complete when the battle ends.
		Assert.True(tutorial.firstTutorialChapterCompleted);
		Assert.False(tutorial.secondTutorialChapterCompleted);
		Assert.Equal(0, EngineHost.exceptions);
	}

	[Fact]
	public void SkipEndsTheBattleChapterWithItsBonusAndTheArmoryChapterBuysCannon03ToTheCompletePopupForGood() {
		Launch launch = new Launch();
		launch.Start(skip);
		Assert.True(tutorial.firstTutorialChapterCompleted);
		Assert.Equal(Balance.instance.tutorialBonus, PlayerProfile.gold);
		// After the skip, leaving and reopening the map sets the armory stage.
		string map = launch.Play("tap BackButton\nwait 1\ntap StartButton\ntap BackButton\nwait 1\nscreen");
		Assert.Equal(TutorialStage.ARMORY_STAGE, tutorial.currentStage);
		Assert.Contains("hintMessage: Go to the armory", map);

		// Tapping category 1 while the howitzers are asked for keeps the category stage.
		string shop = launch.Play("tap ShopButton\nwait 1\ntap cannonsCategory1\nscreen");
		Assert.Equal(TutorialStage.ARMORY_CATEGORY_STAGE, tutorial.currentStage);
		Assert.Contains("hintMessage: Open the howitzers category.", shop);
		string gaub = launch.Play("tap cannonsCategory2\nwait 1\ntap item 1\nscreen");
		Assert.Equal(TutorialStage.IN_ARMORY_STAGE, tutorial.currentStage);
		// Item 1 does not respond; only item 2, the Bronze Howitzer, moves the tutorial on.
		Assert.Contains("item does not respond", gaub);
		Assert.Contains("hintMessage: Select the Bronze Howitzer.", gaub);
		launch.Play("tap item 2\nwait 1");
		Assert.Equal(TutorialStage.IN_ARMORY_STAGE2, tutorial.currentStage);
		string done = launch.Play("tap BuyButton\nwait 1\nscreen");
		Assert.Contains("popup: popupTutorialComplete", done);
		Assert.Contains("messageLabel: Training is over.", done);
		Assert.Equal(GunTypes.cannon_03, PersistentData.GetCannonTypeForSlot2());
		// Buying puts cannon_03 in slot 2, takes its cost out of the bonus, and completes the
		// second chapter.
		Assert.Equal(Balance.instance.tutorialBonus - Balance.instance.cannons[GunTypes.cannon_03].cost, PlayerProfile.gold);
		Assert.True(tutorial.secondTutorialChapterCompleted);
		Assert.Contains("guiScreenMapFull/Camera/AnchorBottomRight/Panel/ShopButton", launch.Play("tap ButtonNext\nwait 1\nscreen"));

		// A new launch shows no hints, and the tutorial stays completed and disabled.
		string later = launch.Start("tap StartButton\ntap PlayButton\ntap ButtonNormal\nwait 1\nscreen");
		Assert.Contains("ShopButton/label: Shop", later);
		Assert.DoesNotContain("hintMessage", later);
		Assert.True(tutorial.isCompleted);
		Assert.False(tutorial.enabledNow);
		Assert.Equal(0, EngineHost.exceptions);
	}

	[Fact]
	public void AMissionBattleAfterTheSkippedTutorialBattlePlaysNormally() {
		Launch launch = new Launch();
		// The briefing's start button is named by its path; six seconds bring up Location1 without
		// tutorial popups.
		string battle = launch.Start(skip + "tap AnchorRightBottom/Panel/StartButton\nwait 6\nscreen");
		Assert.Contains("level: Location1", battle);
		Assert.DoesNotContain("popup: popupTutorial", battle);
		Assert.False(tutorial.enabledNow);
		HealthController enemy = GameObject.Find("EnemyManowar").GetComponent<HealthController>();
		HealthController player = GameObject.Find("PlayerManowar").GetComponent<HealthController>();
		// The player is hit, cannon 1 is chosen and fired at the enemy; both ships lose health,
		// while weapons[1] keeps some.
		launch.Play("hit PlayerManowar\ntap CannonButton1\nwait 3\n" + shot + "hit EnemyManowar\nwait 1");
		Assert.True(enemy.curHealth < enemy.maxHealth);
		Assert.True(player.curHealth < player.maxHealth);
		Assert.True(GameObject.Find("PlayerManowar").GetComponent<PlayerBevaviour>().weapons[1].health.curHealth > 0);
		Assert.Equal(0, EngineHost.exceptions);
	}
}
