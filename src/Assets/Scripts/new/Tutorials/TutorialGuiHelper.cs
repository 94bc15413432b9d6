using UnityEngine;

public class TutorialGuiHelper : guiScreenBase {
	public UISprite _arrowSpriteLeft;
	public UISprite _arrowSpriteBottom;
	public UISprite _arrowSpriteRight;
	public UISprite _arrowSpriteTop;
	public UISprite _hintPopup;
	public UILabel _hintMessage;

	public AnimatedSprite _fingerAnimation;

	public GameObject SkipButton;

	private enum anchors{top=0, left=1, bottomLeft=2, right=3, none};

	private void Awake () {
		makeRelativeSize(_hintMessage);
	}

	public void setStage(TutorialStage stage) {
		Debug.Log (stage.ToString());

		if(stage <= TutorialStage.AFTER_BONUS_STAGE
		   && ! SkipButton.activeSelf) {
			SkipButton.SetActive(true);
		}
		
		switch(stage) {
		case TutorialStage.MAP_DETAILS_STAGE:
			initArrow(new Vector3(-135, 220, -10), new Vector3(0, 0, 0), new Vector3(30, 0, 0));
			_hintPopup.gameObject.active = true;
			_hintMessage.gameObject.active = true;
			_hintMessage.text = StringsManager.instance.getString("TutorialMapDetails");			
			break;

		case TutorialStage.CANNON_SELECT_STAGE:
			initArrow(new Vector3(-275, 35, -10), new Vector3(0, 0, 0), new Vector3(30, 0, 0));
			_hintPopup.gameObject.active = true;
			_hintMessage.gameObject.active = true;
			_hintMessage.text = StringsManager.instance.getString("TutorialSelectCannon1");
			break;
			
		case TutorialStage.SHOT_STAGE:
			_fingerAnimation.gameObject.active = true;
			_fingerAnimation.StartAnimate();
			_hintPopup.gameObject.active = true;
			_hintMessage.gameObject.active = true;
			_hintMessage.text = StringsManager.instance.getString("TutorialShot");
			break;
		
		case TutorialStage.CANNON_SELECT_STAGE2:
			ShowArrow(anchors.left, new Vector3(157f, -95.82342f));
			_fingerAnimation.gameObject.active = false;
			GameplayManager.isPaused = false;
			_hintPopup.gameObject.active = true;
			_hintMessage.gameObject.active = true;
			_hintMessage.text = StringsManager.instance.getString("TutorialSelectCannon2");
			break;
		
		case TutorialStage.REPAIR_STAGE:
			ShowArrow(anchors.bottomLeft, new Vector3(246.7111f, 130));
			_hintPopup.gameObject.active = true;
			_hintMessage.gameObject.active = true;
			_hintMessage.text = StringsManager.instance.getString("TutorialRepair");
			break;
			
		case TutorialStage.BONUS_CHARACTER_STAGE:
			ShowArrow(anchors.none, new Vector3(210, 120));
			_hintPopup.gameObject.active = true;
			_hintMessage.gameObject.active = true;
			_hintMessage.text = StringsManager.instance.getString("TutorialBonusCharacter");
			break;
			
		case TutorialStage.USE_BONUS_STAGE:
			ShowArrow(anchors.right, new Vector3(-100f, -27.40249f));
			_hintPopup.gameObject.active = true;
			_hintMessage.gameObject.active = true;
			_hintMessage.text = StringsManager.instance.getString("TutorialUseBonus");
			break;
			
		case TutorialStage.AFTER_BONUS_STAGE:
			ShowArrow(anchors.none, new Vector3(210, 120));
			break;
			
		case TutorialStage.ARMORY_CATEGORY_STAGE:			
			ShowArrow(anchors.right, new Vector3(-387f, 197.8481f, -20));
			_hintPopup.gameObject.active = true;
			_hintMessage.gameObject.active = true;
			_hintMessage.text = StringsManager.instance.getString("TutorialArmoryCathegory");
			break;
			
		case TutorialStage.ARMORY_STAGE:						
			ShowArrow(anchors.bottomLeft, new Vector3(-372.7504f, 120, -20));
			_hintPopup.gameObject.active = true;
			_hintMessage.gameObject.active = true;
			_hintMessage.text = StringsManager.instance.getString("TutorialArmory");
			break;
			
		case TutorialStage.IN_ARMORY_STAGE:						
			ShowArrow(anchors.right, new Vector3(-537.283f, 85, -20));
			_hintPopup.gameObject.active = true;
			_hintMessage.gameObject.active = true;
			_hintMessage.text = StringsManager.instance.getString("TutorialInArmory");
			break;
			
		case TutorialStage.IN_ARMORY_STAGE2:
			ShowArrow(anchors.bottomLeft, new Vector3(-307.6629f, 110, -20));
			_hintPopup.gameObject.active = true;
			_hintMessage.gameObject.active = true;
			_hintMessage.text = StringsManager.instance.getString("TutorialGoToInventory");
			break;
			
		case TutorialStage.IN_INVENTORY_STAGE:
			initArrow(new Vector3(-100, -275, -10), new Vector3(0, 0, 0), new Vector3(-30, 0, 0));
			_hintPopup.gameObject.active = true;
			_hintMessage.gameObject.active = true;
			_hintMessage.text = StringsManager.instance.getString("TutorialEquip");
			break;

		case TutorialStage.INVENTORY_FROM_START:
			initArrow(new Vector3(-200, -250, -10), new Vector3(0, 0, -90), new Vector3(-40, 0, 0));
			_hintPopup.gameObject.active = true;
			_hintMessage.gameObject.active = true;
			_hintMessage.text = StringsManager.instance.getString("TutorialGoToInventory");
			break;
			
		case TutorialStage.DRAGNDROP_STAGE:
			initArrow(new Vector3(-100, -275, -10), new Vector3(0, 0, 0), new Vector3(-30, 0, 0));
			_hintPopup.gameObject.active = true;
			_hintMessage.gameObject.active = true;
			_hintMessage.text = StringsManager.instance.getString("TutorialEquip");
			break;

		case TutorialStage.LAST_INVENTORY:
			initArrow(new Vector3(-30, 205, -10), new Vector3(0, 0, 180), new Vector3(-30, 0, 0));
			_hintPopup.gameObject.active = true;
			_hintMessage.gameObject.active = true;
			_hintMessage.text = StringsManager.instance.getString("TutorialInInventory");
			break;
			
		case TutorialStage.FINISH_STAGE:
			ShowArrow(anchors.none, new Vector3(-557, 100, -20));
			break;		
		default:
			break;
		}
		
	}

	private void initArrow(Vector3 pos, Vector3 rot, Vector3 tween){

	}

	private UISprite currentShown;
	private void ShowArrow(anchors anchor, Vector3 position){
		if (currentShown != null){
			currentShown.gameObject.SetActive(false);
		}
		
		if (anchor == anchors.left){
			_arrowSpriteLeft.transform.localPosition = position;
			_arrowSpriteLeft.GetComponent<TweenPosition>().from = position;
			_arrowSpriteLeft.GetComponent<TweenPosition>().to = position + new Vector3(30f, 0f, 0f);
			_arrowSpriteLeft.GetComponent<TweenPosition>().duration = 0.3f;
			_arrowSpriteLeft.GetComponent<TweenPosition>().style = UITweener.Style.PingPong;
			currentShown = _arrowSpriteLeft;
			currentShown.gameObject.SetActive(true);

		} else if (anchor == anchors.bottomLeft){
			_arrowSpriteBottom.transform.localPosition = position;
			_arrowSpriteBottom.GetComponent<TweenPosition>().from = position;
			_arrowSpriteBottom.GetComponent<TweenPosition>().to = position + new Vector3(0f, 30f, 0f);
			_arrowSpriteBottom.GetComponent<TweenPosition>().duration = 0.3f;
			_arrowSpriteBottom.GetComponent<TweenPosition>().style = UITweener.Style.PingPong;
			currentShown = _arrowSpriteBottom;
			currentShown.gameObject.SetActive(true);
	
		} else if (anchor == anchors.right){
			_arrowSpriteRight.transform.localPosition = position;
			_arrowSpriteRight.GetComponent<TweenPosition>().from = position;
			_arrowSpriteRight.GetComponent<TweenPosition>().to = position + new Vector3(-30f, 0f, 0f);
			_arrowSpriteRight.GetComponent<TweenPosition>().duration = 0.3f;
			_arrowSpriteRight.GetComponent<TweenPosition>().style = UITweener.Style.PingPong;
			currentShown = _arrowSpriteRight;		
			currentShown.gameObject.SetActive(true);
			
		} else if (anchor == anchors.top){
			_arrowSpriteTop.transform.localPosition = position;
			_arrowSpriteTop.GetComponent<TweenPosition>().from = position;
			_arrowSpriteTop.GetComponent<TweenPosition>().to = position + new Vector3(-30f, 0f, 0f);
			_arrowSpriteTop.GetComponent<TweenPosition>().duration = 0.3f;
			_arrowSpriteTop.GetComponent<TweenPosition>().style = UITweener.Style.PingPong;
			currentShown = _arrowSpriteTop;		
			currentShown.gameObject.SetActive(true);
		}
	}

	public void setEnabled(bool enabled) {
		_hintPopup.gameObject.active = enabled;
		_hintMessage.gameObject.active = enabled;
		if(_fingerAnimation != null) {
			_fingerAnimation.gameObject.active = enabled;
		}

		GameplayManager.isPaused = enabled;
	}

	public void onSkip() {
		if(! TutorialManager.instance.firstTutorialChapterCompleted) {
			TutorialManager.instance.firstTutorialChapterCompleted = true;
			PlayerProfile.adjustGold(Balance.instance.tutorialBonus);
		}

		if(TutorialManager.instance.secondTutorialChapterCompleted) {
			TutorialManager.instance.enabledNow = false;
		}

		GameplayManager.isGame = false;
		GameGuiEventsHandler.instance.disableControls();
		GameGuiEventsHandler.instance.loadMainMenuBrief( true );
	}
}
