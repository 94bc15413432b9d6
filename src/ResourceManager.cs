/*
 * Builds 3D menu previews: the saved manowar on the main menu pad and on the inventory pad, and an
 * enemy in the kletka spot. Each is loaded from Resources and instantiated at a scene transform.
 * The two manowar placers destroy a shown model only when the saved type differs or a rebuild is
 * forced. They then start a coroutine that waits two frames and instantiates only if the slot is
 * empty, so an unchanged model is kept. Each new manowar's ManowarSlotsScript is handed to
 * MainMenu, and helper methods map cannon categories to background names and cannon names to
 * GunTypes.
 */
using UnityEngine;
using System.Collections;

public class ResourceManager : MonoBehaviour {
	/// <summary>
	/// Set in Awake, so InitManowars and other callers need this object to have woken first.
	/// </summary>
	public static ResourceManager I;
	public Transform kletka_transform;
	public Transform manowar_inventory_pad_transform;
	public Transform manowar_mainmenu_pad_transform;
	GameObject enemy_in_kletka;
	GameObject manowar_on_inventory_pad;
	GameObject manowar_on_mainmenu_pad;
	public ManowarTypes manowar_on_inventory_pad_name;
	public ManowarTypes manowar_on_mainmenu_pad_name;
	public float initial_manowar_angle_mainmenu;
	public float initial_manowar_angle_inventory;
	public float manowar_scale_mainmenu = 1f;
	public float manowar_scale_inventory = 0.75f;
	public float enemy_scale_in_kletka = 1f;

	void Awake () {
		I = this;
	}
	public void PlaceManowarInMenu (bool force_delete = false) {
		ManowarTypes current_manowar = PersistentData.GetManowarName ();
		// Unity's Destroy takes effect at the end of the frame. That is why the coroutine waits
		// before testing for null; by then the destroyed object compares equal to null.
		if (manowar_on_mainmenu_pad != null) {
			if (current_manowar != manowar_on_mainmenu_pad_name || force_delete == true) {
				Destroy (manowar_on_mainmenu_pad);
			}
		}
		// Started even when nothing was destroyed; in that case the coroutine finds the pad
		// occupied and does nothing.
		StartCoroutine (PlaceManowarInMenuCor (current_manowar));
    }
	IEnumerator PlaceManowarInMenuCor(ManowarTypes manowar_name) {
		yield return null;
		yield return null;
		if (manowar_on_mainmenu_pad == null) {
			GameObject man_prefab = LoadManowarPrefab(manowar_name.ToString());
			manowar_on_mainmenu_pad_name = manowar_name;
			// The prefab's scale is multiplied by manowar_scale_mainmenu, and Rotate turns it 270
			// degrees about x and then by the configured angle about y.
			manowar_on_mainmenu_pad = Instantiate(man_prefab, manowar_mainmenu_pad_transform.position, Quaternion.identity) as GameObject;
			manowar_on_mainmenu_pad.transform.localScale *= manowar_scale_mainmenu;
			manowar_on_mainmenu_pad.transform.Rotate(new Vector3(270f, initial_manowar_angle_mainmenu, 0f));
			MainMenu.I.manowar_slots_script = manowar_on_mainmenu_pad.GetComponent<ManowarSlotsScript>();
		}
	}
	public void PlaceManowarInInventory (bool force_delete = false, bool replace = false) {
		ManowarTypes current_manowar = PersistentData.GetManowarName();
		if (manowar_on_inventory_pad != null) {
			if (current_manowar != manowar_on_inventory_pad_name || force_delete == true) {
				Destroy (manowar_on_inventory_pad);
			}
		}
		// With replace set, manowar07 is spawned instead of the saved manowar, but the destroy
		// test still compares against the saved type. If the saved type is already on the pad and
		// nothing is forced, nothing is destroyed; the coroutine then finds the pad occupied, so
		// manowar07 does not appear.
		if (!replace) {
			StartCoroutine (PlaceManowarInInventoryCor (current_manowar));
		}
		else {
			StartCoroutine (PlaceManowarInInventoryCor (ManowarTypes.manowar07));
		}
    }
	IEnumerator PlaceManowarInInventoryCor(ManowarTypes manowar_name) {
		yield return null;
		yield return null;
		if (manowar_on_inventory_pad == null) {
			manowar_on_inventory_pad = Instantiate(LoadManowarPrefab(manowar_name.ToString()), manowar_inventory_pad_transform.position, Quaternion.identity) as GameObject;
			manowar_on_inventory_pad.transform.localScale *= manowar_scale_inventory;
			manowar_on_inventory_pad.transform.Rotate(new Vector3(270f, initial_manowar_angle_inventory, 0f));
			MainMenu.I.manowar_slots_script2 = manowar_on_inventory_pad.GetComponent<ManowarSlotsScript>();
			// The name is recorded only after a model is actually spawned.
			manowar_on_inventory_pad_name = manowar_name;
		}
	}
	/// <summary>
	/// Always replaces the previous enemy. For four types, fixed world positions then override the
	/// kletka transform.
	/// </summary>
	public void PlaceEnemyInKletka (EnemyTypes enemy_type) {
		if (enemy_in_kletka != null) {
			Destroy(enemy_in_kletka);
		}
		enemy_in_kletka = Instantiate(LoadEnemyPrefab(enemy_type.ToString()), kletka_transform.position, Quaternion.identity) as GameObject;
		enemy_in_kletka.transform.localScale *= enemy_scale_in_kletka;
		if (enemy_type == EnemyTypes.fox) {
			enemy_in_kletka.transform.position = new Vector3(-3.390209f, 0.598115f, -0.8400365f);
		}
		if (enemy_type == EnemyTypes.wolf) {
			enemy_in_kletka.transform.position = new Vector3(-3.450006f, 0.598115f, -0.9037244f);
		}
		else if (enemy_type == EnemyTypes.troll) {
			enemy_in_kletka.transform.position = new Vector3(-3.374221f, 0.598115f, -1.066153f);
		}
		else if (enemy_type == EnemyTypes.twitch) {
			enemy_in_kletka.transform.position = new Vector3(-3.517031f, 0.598115f, -1.099717f);
		}
	}
	/// <summary>
	/// For example, "manowar07" loads "Prefabs/manowars/manowar07little"; when no asset is at the
	/// path, null is returned.
	/// </summary>
	public GameObject LoadManowarPrefab (string name) {
		string path = "Prefabs/manowars/" + name + "little";
		GameObject prefab = (GameObject)Resources.Load (path);
		return prefab;
	}
	/// <summary>
	/// For example, "wolf" loads "Prefabs/enemies/wolf/wolf".
	/// </summary>
	public GameObject LoadEnemyPrefab (string name) {
		string path = "Prefabs/enemies/" + name + "/" + name;
		GameObject prefab = (GameObject)Resources.Load (path);
		return prefab;
	}
	/// <summary>
	/// For example, "cannon_01" loads "Prefabs/cannons/cannon_01_little".
	/// </summary>
	public GameObject LoadGunPrefab (string name) {
		string path = "Prefabs/cannons/" + name + "_little";
		GameObject prefab = (GameObject)Resources.Load (path);
		return prefab;
	}
	/// <summary>
	/// Forces both manowar previews to be destroyed and rebuilt from the saved type.
	/// </summary>
	public static void InitManowars () {
		I.PlaceManowarInMenu(true);
		I.PlaceManowarInInventory(true, false);
	}
	
	/// <summary>
	/// type is compared against CannonCategory values cast to int; any value other than speed or
	/// mortira, including unknown ones, gets the gaub background.
	/// </summary>
	public string getCannonPreviewForCategory (int type) {
		if (type == (int)CannonCategory.speed) {
			return "speedBackground";
		}
		else if (type == (int)CannonCategory.mortira) {
			return "mortiraBackground";
		}
		return "gaubBackground";  //gaub by default
	}
	
	/// <summary>
	/// Matches "cannon_01" through "cannon_45" exactly and case-sensitively; any other string, null
	/// included, returns GunTypes.empty.
	/// </summary>
	public GunTypes getCannonTypeFromName (string name) {
		if (name == "cannon_01") {
			return GunTypes.cannon_01;
		}
		else if (name == "cannon_02") {
			return GunTypes.cannon_02;
		}
		else if (name == "cannon_03") {
			return GunTypes.cannon_03;
		}
		else if (name == "cannon_04") {
			return GunTypes.cannon_04;
		}
		else if (name == "cannon_05") {
			return GunTypes.cannon_05;
		}
		else if (name == "cannon_06") {
			return GunTypes.cannon_06;
		}
		else if (name == "cannon_07") {
			return GunTypes.cannon_07;
		}
		else if (name == "cannon_08") {
			return GunTypes.cannon_08;
		}
		else if (name == "cannon_09") {
			return GunTypes.cannon_09;
		}
		else if (name == "cannon_10") {
			return GunTypes.cannon_10;
		}
		else if (name == "cannon_11") {
			return GunTypes.cannon_11;
		}
		else if (name == "cannon_12") {
			return GunTypes.cannon_12;
		}
		else if (name == "cannon_13") {
			return GunTypes.cannon_13;
		}
		else if (name == "cannon_14") {
			return GunTypes.cannon_14;
		}
		else if (name == "cannon_15") {
			return GunTypes.cannon_15;
		}
		else if (name == "cannon_16") {
			return GunTypes.cannon_16;
		}
		else if (name == "cannon_17") {
			return GunTypes.cannon_17;
		}
		else if (name == "cannon_18") {
			return GunTypes.cannon_18;
		}
		else if (name == "cannon_19") {
			return GunTypes.cannon_19;
		}
		else if (name == "cannon_20") {
			return GunTypes.cannon_20;
		}
		else if (name == "cannon_21") {
			return GunTypes.cannon_21;
		}
		else if (name == "cannon_22") {
			return GunTypes.cannon_22;
		}
		else if (name == "cannon_23") {
			return GunTypes.cannon_23;
		}
		else if (name == "cannon_24") {
			return GunTypes.cannon_24;
		}
		else if (name == "cannon_25") {
			return GunTypes.cannon_25;
		}
		else if (name == "cannon_26") {
			return GunTypes.cannon_26;
		}
		else if (name == "cannon_27") {
			return GunTypes.cannon_27;
		}
		else if (name == "cannon_28") {
			return GunTypes.cannon_28;
		}
		else if (name == "cannon_29") {
			return GunTypes.cannon_29;
		}
		else if (name == "cannon_30") {
			return GunTypes.cannon_30;
		}
		else if (name == "cannon_31") {
			return GunTypes.cannon_31;
		}
		else if (name == "cannon_32") {
			return GunTypes.cannon_32;
		}
		else if (name == "cannon_33") {
			return GunTypes.cannon_33;
		}
		else if (name == "cannon_34") {
			return GunTypes.cannon_34;
		}
		else if (name == "cannon_35") {
			return GunTypes.cannon_35;
		}
		else if (name == "cannon_36") {
			return GunTypes.cannon_36;
		}
		else if (name == "cannon_37") {
			return GunTypes.cannon_37;
		}
		else if (name == "cannon_38") {
			return GunTypes.cannon_38;
		}
		else if (name == "cannon_39") {
			return GunTypes.cannon_39;
		}
		else if (name == "cannon_40") {
			return GunTypes.cannon_40;
		}
		else if (name == "cannon_41") {
			return GunTypes.cannon_41;
		}
		else if (name == "cannon_42") {
			return GunTypes.cannon_42;
		}
		else if (name == "cannon_43") {
			return GunTypes.cannon_43;
		}
		else if (name == "cannon_44") {
			return GunTypes.cannon_44;
		}
		else if (name == "cannon_45") {
			return GunTypes.cannon_45;
		}
		return GunTypes.empty;
	}
}
