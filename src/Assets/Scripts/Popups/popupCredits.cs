/*
 * Credits popup with a scrolling text panel. Awake scales the back label, and Start finds the text
 * and the panel and then fills them.
 */
using UnityEngine;

public class popupCredits : popupBase
{
	UILabel _titleLabel;
	UILabel _backButtonLabel;
	UILabel _creditsLabel;
	UIDraggablePanel _panel;
	UIGrid _grid;
	float _scrollPosition;

	void Awake () {

        init();

		_backButtonLabel = transform.FindChild("Camera/AnchorTopLeft/Panel/BackButton/label").GetComponent<UILabel>();
		makeRelativeSize(_backButtonLabel);
	}
	
	/// <summary>
	/// Needs the lookups done in Start, because _creditsLabel and _panel are null until then.
	/// </summary>
	void build()
	{
		_backButtonLabel.text = StringsManager.instance.getString("Back");
		_creditsLabel.text = StringsManager.instance.getString("CreditsMessage");
		
		_panel.ResetPosition();
	}

	void Start()
	{
		_creditsLabel = transform.FindChild("Camera/ScrollView/CreditsText").GetComponent<UILabel>();
		_panel = transform.FindChild("Camera/ScrollView").GetComponent<UIDraggablePanel>();
		build();
	}

	void startScroll()
	{
		InvokeRepeating("updateScroll", 0f, 0.01f);
	}
	
	/// <summary>
	/// Each call adds 0.005 to the vertical drag amount. At the 0.01 s repeat rate, 200 calls take
	/// it from 0 to 1.
	/// </summary>
	void updateScroll()
	{
		_scrollPosition +=  0.005f;
		_panel.SetDragAmount(0, _scrollPosition,false);
	}
	
	void onBack()
	{
		MainMenuEventHandler.instance.showFBButtonActive();
		ADManager.instance.showBanner(ADManager.ADShowType.TOP_RIGHT);
		PopupManager.instance.closePopup(gameObject);
	}
}
