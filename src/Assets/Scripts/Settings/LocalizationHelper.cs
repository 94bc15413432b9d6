/*
 * Swaps the textures on two renderers for the set that belongs to a locale. onSwitchLocale saves
 * the locale, then loads Localization/<locale>/<texture name> from Resources for each renderer
 * that is assigned. Start applies StringsManager's current locale.
 */
using UnityEngine;

public class LocalizationHelper : MonoBehaviour {

	string main_menu_tx_name="Gui_menu_buttons";
	string other_tx_name="Gui_other_button";

	public Renderer main_menu_rend;
	public Renderer other_button_rend;

	public static LocalizationHelper I;

	void Awake(){
		I=this;
	}

	void Start()
	{
		onSwitchLocale(StringsManager.instance.currentLocale);
	}

	public void onSwitchLocale(string localeName){
		PersistentData.setLanguage (localeName);
		if (main_menu_rend) {
			// If no asset exists at that path, Resources.Load returns null and the material is
			// left with no main texture.
			Texture2D tx=(Texture2D)Resources.Load("Localization/"+localeName+"/"+main_menu_tx_name);
			main_menu_rend.material.mainTexture=tx;
		}

		if (other_button_rend) {
			Texture2D tx=(Texture2D)Resources.Load("Localization/"+localeName+"/"+other_tx_name);
			other_button_rend.material.mainTexture=tx;
		}
	}
}
