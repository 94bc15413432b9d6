/*
 * Builds the victory screen from the finished round's statistic: a star and a point value for each
 * of the cannons, accuracy and quickness categories, a summed total, up to four earned-achievement
 * icons and the money found. Awake caches every widget by path, hides the Facebook and Twitter
 * buttons when GlobalConfig turns them off, and calls build once. build also writes results: it
 * adds the total to the player's scores and, outside the tutorial, records the level as completed.
 * Next and Shop mark the first tutorial chapter done and leave for the main menu, while Replay
 * restarts the round.
 */
using UnityEngine;

public class popupMissionComplete : popupBase {

	private UISprite _achievmentIcon1, _achievmentIcon2, _achievmentIcon3, _achievmentIcon4;
	private UISprite _accuracyStar, _quickStar, _brockenStar;
	
	private UILabel _achievmentEarnedLabel, _replayButtonLabel, _nextButtonLabel, _shopButtonLabel;
	private UILabel _titleLabel, _rewardLabel, _moneyLabel, _accuracyLabel, _quickLabel, _brockenLabel;
	private UILabel _accuracyPoints, _quickPoints, _brockenPoints, _scoresLabel;
	
	private UISprite _shutter1, _shutter2;
	
	void Awake () {
		init();
		
		_accuracyStar = transform.FindChild("Camera/Anchor/Panel/accuracyStar").GetComponent<UISprite>();
		_quickStar = transform.FindChild("Camera/Anchor/Panel/quickStar").GetComponent<UISprite>();
		_brockenStar = transform.FindChild("Camera/Anchor/Panel/brockenStar").GetComponent<UISprite>();
		
		_achievmentEarnedLabel = transform.FindChild("Camera/Anchor/Panel/achievmentLabel").GetComponent<UILabel>();
		makeRelativeSize(_achievmentEarnedLabel);
		
		_replayButtonLabel = transform.FindChild("Camera/Anchor/Panel/ButtonReplay/label").GetComponent<UILabel>();
		makeRelativeSize(_replayButtonLabel);
		
		_nextButtonLabel = transform.FindChild("Camera/Anchor/Panel/ButtonNext/label").GetComponent<UILabel>();
		makeRelativeSize(_nextButtonLabel);
		
		_shopButtonLabel = transform.FindChild("Camera/Anchor/Panel/ButtonShop/label").GetComponent<UILabel>();
		makeRelativeSize(_shopButtonLabel);

		_shutter1 = transform.FindChild("Camera/Anchor/Panel/shutter1").GetComponent<UISprite>();
		_shutter2 = transform.FindChild("Camera/Anchor/Panel/shutter2").GetComponent<UISprite>();
		
		_titleLabel = transform.FindChild("Camera/Anchor/Panel/titleLabel").GetComponent<UILabel>();
		makeRelativeSize(_titleLabel);
		
		_rewardLabel = transform.FindChild("Camera/Anchor/Panel/rewardLabel").GetComponent<UILabel>();
		makeRelativeSize(_rewardLabel);
		
		_moneyLabel = transform.FindChild("Camera/Anchor/Panel/moneyLabel").GetComponent<UILabel>();
		makeRelativeSize(_moneyLabel);
		
		_accuracyLabel = transform.FindChild("Camera/Anchor/Panel/accuracyLabel").GetComponent<UILabel>();
		makeRelativeSize(_accuracyLabel);
		
		_quickLabel = transform.FindChild("Camera/Anchor/Panel/quickLabel").GetComponent<UILabel>();
		makeRelativeSize(_quickLabel);
		
		_brockenLabel = transform.FindChild("Camera/Anchor/Panel/brockenLabel").GetComponent<UILabel>();
		makeRelativeSize(_brockenLabel);
		
		_accuracyPoints = transform.FindChild("Camera/Anchor/Panel/accuracyPoints").GetComponent<UILabel>();
		makeRelativeSize(_accuracyPoints);
		
		_quickPoints = transform.FindChild("Camera/Anchor/Panel/quickPoints").GetComponent<UILabel>();
		makeRelativeSize(_quickPoints);
		
		_brockenPoints = transform.FindChild("Camera/Anchor/Panel/brockenPoints").GetComponent<UILabel>();
		makeRelativeSize(_brockenPoints);
		
		_scoresLabel = transform.FindChild("Camera/Anchor/Panel/scoresLabel").GetComponent<UILabel>();
		makeRelativeSize(_scoresLabel);
		
		_achievmentIcon1 = transform.FindChild("Camera/Anchor/Panel/achievmentIcon1").GetComponent<UISprite>();
		_achievmentIcon2 = transform.FindChild("Camera/Anchor/Panel/achievmentIcon2").GetComponent<UISprite>();
		_achievmentIcon3 = transform.FindChild("Camera/Anchor/Panel/achievmentIcon3").GetComponent<UISprite>();
		_achievmentIcon4 = transform.FindChild("Camera/Anchor/Panel/achievmentIcon4").GetComponent<UISprite>();
		
		// When a config flag is false, that social button is switched off along with its children;
		// otherwise it keeps its scene state.
		if (!GlobalConfig.instance.useFacebook) {
			transform.FindChild("Camera/Anchor/Panel/FacebookButton").gameObject.SetActiveRecursively(false);
		}
		
		if (!GlobalConfig.instance.useTwitter) {
			transform.FindChild("Camera/Anchor/Panel/TwitterButton").gameObject.SetActiveRecursively(false);
		}		
		
		build();
	}
	
	private void build() {
		_achievmentEarnedLabel.text = StringsManager.instance.getString("AchievmentEarned");
		_rewardLabel.text = StringsManager.instance.getString("Found");
		_titleLabel.text = StringsManager.instance.getString("Victory");
		_replayButtonLabel.text = "Retry";
		_nextButtonLabel.text = StringsManager.instance.getString("Next");
		_shopButtonLabel.text = StringsManager.instance.getString("Shop");
		
		_accuracyLabel.text = StringsManager.instance.getString("Accuracy");
		_quickLabel.text = StringsManager.instance.getString("Quickness");
		_brockenLabel.text = StringsManager.instance.getString("BrockenCannons");
		
		// Each category below follows the same pattern. Its flag starts true and is cleared, with
		// the star sprite set to star_off, only when the stat says the star was not earned. Its
		// points are added to scoresResult whatever the star state.
		RoundStats currentStat = GameManager.instance.statistic;
		
		// Worked example: 120 cannon points, 80 accuracy points and 50 quickness points give a
		// scoresResult of 250. That value is shown after the Total string and passed to
		// adjustScores and LevelResult.
		int scoresResult = 0;
		bool lvlBrocken = true;
		if (!currentStat.cannonsStarEarned) {
			lvlBrocken = false;
			_brockenStar.spriteName = "star_off";
		}
		int lvlBrockenPoints = currentStat.cannonsPoints;
		
		scoresResult += lvlBrockenPoints;
		_brockenPoints.text = lvlBrockenPoints.ToString();
		
		bool lvlAccuracy = true;
		if (!currentStat.accuracyStarEarned) {
			_accuracyStar.spriteName = "star_off";
			lvlAccuracy = false;	
		}
		
		int lvlAccuracyPoints = currentStat.accuracyPoints;
		scoresResult += lvlAccuracyPoints;
		_accuracyPoints.text = lvlAccuracyPoints.ToString();
		
		bool lvlQuick = true;
		if (!currentStat.quicknessStartEarned) {
			_quickStar.spriteName = "star_off";
			lvlQuick = false;			
		}
		int lvlQuickPoints = currentStat.quicknessPoints;
		scoresResult += lvlQuickPoints;
		_quickPoints.text = lvlQuickPoints.ToString();
		
		// Runs once per build, and build is called only from Awake, so each popup instance adds
		// the round's total once.
		PlayerProfile.adjustScores(scoresResult);

	      var earned = AchievmentsManager.instance.getEarned();

        // There are four icon slots. With more than four achievements only the first four are
        // shown; with fewer, the unused trailing slots are deactivated, so two earned fill icons 1
        // and 2 and hide 3 and 4. Nothing here activates a slot, so shown slots keep their scene
        // state.
        if ( earned.Count > 3 ) {

            _achievmentIcon1.spriteName = AchievmentsManager.instance.getIconName(earned[0]);
            _achievmentIcon2.spriteName = AchievmentsManager.instance.getIconName(earned[1]);
            _achievmentIcon3.spriteName = AchievmentsManager.instance.getIconName(earned[2]);
            _achievmentIcon4.spriteName = AchievmentsManager.instance.getIconName(earned[3]);

        } else if (earned.Count == 3) {

                _achievmentIcon1.spriteName = AchievmentsManager.instance.getIconName(earned[0]);
                _achievmentIcon2.spriteName = AchievmentsManager.instance.getIconName(earned[1]);
                _achievmentIcon3.spriteName = AchievmentsManager.instance.getIconName(earned[2]);
                _achievmentIcon4.gameObject.active = false;

        } else if (earned.Count == 2) {

            _achievmentIcon1.spriteName = AchievmentsManager.instance.getIconName(earned[0]);
            _achievmentIcon2.spriteName = AchievmentsManager.instance.getIconName(earned[1]);
            _achievmentIcon3.gameObject.active = false;
            _achievmentIcon4.gameObject.active = false;

        } else if (earned.Count == 1) {

            _achievmentIcon1.spriteName = AchievmentsManager.instance.getIconName(earned[0]);
            _achievmentIcon2.gameObject.active = false;
            _achievmentIcon3.gameObject.active = false;
            _achievmentIcon4.gameObject.active = false;

        } else if (earned.Count == 0) {

            _achievmentIcon1.gameObject.active = false;
            _achievmentIcon2.gameObject.active = false;
            _achievmentIcon3.gameObject.active = false;
            _achievmentIcon4.gameObject.active = false;

        }
		
		// The Total string is joined directly to the number, with no separator added here.
		_scoresLabel.text = StringsManager.instance.getString("Total") + scoresResult.ToString();
		
		// Progress is saved only outside the tutorial, for the mission index held in
		// currentMission. The LevelResult arguments go in accuracy, quickness, cannons order,
		// unlike the order in which they were computed above.
		if (!TutorialManager.instance.enabledNow) {
			int lvlIndex = PlayerProfile.getPlayerProgress().currentMission;
			PlayerProfile.completeLevel(lvlIndex, new LevelResult(lvlAccuracy, lvlQuick, lvlBrocken, scoresResult));
		}
		
        // In the tutorial, the money shown is the tutorial bonus until the first chapter is
        // completed and 0 afterwards. Otherwise it is PlayerProfile.bonus_money, read after
        // completeLevel has run.
        if (TutorialManager.instance.enabledNow) {
            if (!TutorialManager.instance.firstTutorialChapterCompleted) {
                _moneyLabel.text = Balance.instance.tutorialBonus.ToString();
            }
            else {
                _moneyLabel.text = "0";
            }
        }
        else {
            _moneyLabel.text = PlayerProfile.bonus_money.ToString();
        }
		
	}
	
	void onNext() {

        // Set on every Next press, whether or not the tutorial is enabled.
        TutorialManager.instance.firstTutorialChapterCompleted = true;

        AnalyticsManager.instance.buttonPressedEvent("Win popup. Next");
		// The game flag is cleared and controls are disabled before the brief main-menu load
		// starts and the popup closes.
		GameplayManager.isGame = false;
		GameGuiEventsHandler.instance.disableControls();
		GameGuiEventsHandler.instance.loadMainMenuBrief(true);
		PopupManager.instance.closePopup(gameObject);
	}
	
	void onShop() {

        TutorialManager.instance.firstTutorialChapterCompleted = true;

        AnalyticsManager.instance.buttonPressedEvent("Win popup. Shop");
		// Same exit as onNext, except that showShop is raised first, so it is already set when the
		// main-menu load is called.
		GameplayManager.showShop = true;
		GameplayManager.isGame = false;
		GameGuiEventsHandler.instance.disableControls();
		GameGuiEventsHandler.instance.loadMainMenuBrief(true);
		PopupManager.instance.closePopup(gameObject);
	}
	
	void onReplay() {
		// In the tutorial, a replay also marks the first chapter done and resets the tutorial to
		// INITIAL_STAGE before the round restarts.
		if (TutorialManager.instance.enabledNow) {
            TutorialManager.instance.firstTutorialChapterCompleted = true;
            TutorialManager.instance.setStage(TutorialStage.INITIAL_STAGE);
		}
		
        AnalyticsManager.instance.buttonPressedEvent("Win popup. Replay");

		GameManager.instance.restart();
		PopupManager.instance.closePopup(gameObject);
	}
}
