/*
 * Announces a newly opened map. Awake hides the ad banner, caches the labels, hides the social
 * buttons the config turns off, stretches the fade texture on iPhone5 and calls build. build picks
 * the world name from the player's progress and shows the new-map bonus from Balance. The button
 * clears GameplayManager.showNewLocation, restores the banner at the top right and closes the
 * popup.
 */
using UnityEngine;

public class popupNewMap : popupBase {
	
	private UILabel _titleLabel, _messageLabel, _mapNameLabel, _buttonLabel, _bonusLabel, _friendsLabel;
	private string worldName = string.Empty;
	
	void Awake () {
		init();
		
		ADManager.instance.hideBanner();
		
		_titleLabel = transform.FindChild("Camera/Anchor/Panel/titleLabel").GetComponent<UILabel>();
		makeRelativeSize(_titleLabel);
		_messageLabel = transform.FindChild("Camera/Anchor/Panel/messageLabel").GetComponent<UILabel>();
		makeRelativeSize(_messageLabel);
		_mapNameLabel = transform.FindChild("Camera/Anchor/Panel/newMapLabel").GetComponent<UILabel>();
		
		makeRelativeSize(_mapNameLabel);
		_buttonLabel = transform.FindChild("Camera/Anchor/Panel/Button/label").GetComponent<UILabel>();
		makeRelativeSize(_buttonLabel);
		
		_bonusLabel = transform.FindChild("Camera/Anchor/Panel/bonusLabel").GetComponent<UILabel>();
		// The friends label is not passed to makeRelativeSize, unlike the others.
		_friendsLabel = transform.FindChild("Camera/Anchor/Panel/friendsLabel").GetComponent<UILabel>();
		
		makeRelativeSize(_bonusLabel);
		
		if (!GlobalConfig.instance.useFacebook) {
			transform.FindChild("Camera/Anchor/Panel/FacebookButton").gameObject.SetActiveRecursively(false);
		}
		
		if (!GlobalConfig.instance.useTwitter) {
			transform.FindChild("Camera/Anchor/Panel/TwitterButton").gameObject.SetActiveRecursively(false);
		}

        if (SystemManager.platform == BangPlatform.iPhone5) {
			transform.FindChild("Camera/Anchor/Panel/FadeTexture").transform.localScale = new Vector3(1136, 640, transform.FindChild("Camera/Anchor/Panel/FadeTexture").transform.localScale.z);
		}
		
		build();
	}	

	private void build() {
		_buttonLabel.text = StringsManager.instance.getString("Ok");
		_titleLabel.text = StringsManager.instance.getString("NewMap");
		
		// The progress array needs at least 21 entries, or the indexing below throws. Entries 20,
		// 15, 10 and 5 are tested in that order, and the first one with status Open picks the
		// name. For example, with 5 and 10 open but 15 and 20 not, thirdWorldName is used. When
		// none of them is Open, worldName keeps its initial value.
		LevelResult[] lvlResult = PlayerProfile.getPlayerProgress().progress;
		
		if (lvlResult[20].status == (int)MissionStatus.Open) {
			worldName = StringsManager.instance.getString("fifthWorldName");
		}
		else if (lvlResult[15].status == (int)MissionStatus.Open) {
			worldName = StringsManager.instance.getString("fourthWorldName");
		}
		else if (lvlResult[10].status == (int)MissionStatus.Open) {
			worldName = StringsManager.instance.getString("thirdWorldName");
		}
		else if (lvlResult[5].status == (int)MissionStatus.Open) {
			worldName = StringsManager.instance.getString("secondWorldName");
		}
		
		_mapNameLabel.text = worldName;
		_friendsLabel.text = StringsManager.instance.getString("ForFriends");
		
		_bonusLabel.text = Balance.instance.newMapBonus.ToString();
		
	}
	
	void onNewMap() {
		GameplayManager.showNewLocation = false;
		ADManager.instance.showBanner(ADManager.ADShowType.TOP_RIGHT);
		PopupManager.instance.closePopup(gameObject);
	}
	
}
