/*
 * Spawns explosion effects and tints them by ship type. Awake publishes the component as the
 * static I. Start and each ship explosion call configureParticles, which sets _Color on four
 * shared materials: two from the player's ship in PlayerProfile.inventory and two from the enemy's
 * type in EnemyBevaviour.helper. The spawn methods then instantiate the matching prefab at the
 * given position and rotation, so prefabs that render with those materials show the current
 * colors.
 */
using UnityEngine;

public class ExplodeManager : MonoBehaviour 
{
	/// <summary>
	/// Inspector colors, one for each ship type, read by getColorForMaterial.
	/// </summary>
	public Color PigManowarExplode;
	public Color FoxManowarExplode;
	public Color WolfManowarExplode;
	public Color BearManowarExplode;
	public Color TrollManowarExplode;
	public Color TwitchManowarExplode;
	public Color manowar07;
	public Color manowar08;
	public Color manowar09;
	public Color manowar10;
	public Color manowar11;
	public Color manowar12;
	public Color manowar13;
	public Color manowar14;
	public Color manowar15;
	public Color manowar16;
	public Color manowar17;
	public Color manowar18;
	public Color manowar19;
	public Color manowar20;
	public Color manowar21;

	public GameObject ManowarExplode;
	public GameObject ManowarExplodeLittle;
	public GameObject ManowarExplodeEnemy;
	public GameObject ManowarExplodeLittleEnemy;

	public GameObject WaterExplode;
	public GameObject WaterExplodeLitte;
	public GameObject GroundExplode;
	public GameObject GroundExplodeLittle;
	public GameObject ManowarDeadExplode;

	public Material explodeMaterial;
	public Material explodeDetailsMaterial;
	public Material explodeMaterialEnemy;
	public Material explodeDetailsMaterialEnemy;

	/// <summary>
	/// Set in Awake; if several ExplodeManagers wake, the last one to wake is kept.
	/// </summary>
	public static ExplodeManager I;

	void Awake()
	{
	    I = this;
	}
	
	public ExplodeManager() { }

	// Use this for initialization
	void Start () 
	{
		configureParticles();
	}

	/// <summary>
	/// Materials are assets shared by everything that renders with them, so each SetColor changes
	/// all their users at once. PlayerProfile.inventory must be loaded and EnemyBevaviour.helper
	/// set before this runs.
	/// </summary>
	void configureParticles() {
		
		explodeMaterial.SetColor("_Color",getColorForMaterial(PlayerProfile.inventory.manowar));
		explodeDetailsMaterial.SetColor("_Color",getColorForMaterial(PlayerProfile.inventory.manowar));
		
		explodeMaterialEnemy.SetColor("_Color",getColorForMaterial(EnemyBevaviour.helper.manowarType));
		explodeDetailsMaterialEnemy.SetColor("_Color",getColorForMaterial(EnemyBevaviour.helper.manowarType));
	}

	/// <summary>
	/// Maps each ship type to its inspector color through an if chain; a type that is not listed
	/// falls through to black.
	/// </summary>
	private Color getColorForMaterial(ManowarTypes manowarType) {
		if(manowarType == ManowarTypes.manowarPig) {
			return PigManowarExplode;
		} else if(manowarType == ManowarTypes.manowarFox) {
			return FoxManowarExplode;
		} else if(manowarType == ManowarTypes.manowarWolf) {
			return WolfManowarExplode;
		} else if(manowarType == ManowarTypes.manowarBear) {
			return BearManowarExplode;
		} else if(manowarType == ManowarTypes.manowarTroll) {
			return TrollManowarExplode;
		} else if(manowarType == ManowarTypes.manowarTwitch) {
			return TwitchManowarExplode;
		} else if(manowarType == ManowarTypes.manowar07) {
			return manowar07;
		} else if(manowarType == ManowarTypes.manowar08) {
			return manowar08;
		} else if(manowarType == ManowarTypes.manowar09) {
			return manowar09;
		} else if(manowarType == ManowarTypes.manowar10) {
			return manowar10;
		} else if(manowarType == ManowarTypes.manowar11) {
			return manowar11;
		} else if(manowarType == ManowarTypes.manowar12) {
			return manowar12;
		} else if(manowarType == ManowarTypes.manowar13) {
			return manowar13;
		} else if(manowarType == ManowarTypes.manowar14) {
			return manowar14;
		} else if(manowarType == ManowarTypes.manowar15) {
			return manowar15;
		} else if(manowarType == ManowarTypes.manowar16) {
			return manowar16;
		} else if(manowarType == ManowarTypes.manowar17) {
			return manowar17;
		} else if(manowarType == ManowarTypes.manowar18) {
			return manowar18;
		} else if(manowarType == ManowarTypes.manowar19) {
			return manowar19;
		} else if(manowarType == ManowarTypes.manowar20) {
			return manowar20;
		} else if(manowarType == ManowarTypes.manowar21) {
			return manowar21;
		}
		
		return Color.black;
	}
	
	/// <summary>
	/// Spawns plain effects with no recoloring; each call creates a new object that this class does
	/// not track.
	/// </summary>
	public void instantiateWaterExplode(Vector3 pos, Quaternion rot) {
		Instantiate(WaterExplode, pos, rot);
	}
	
	public void instantiateWaterLittleExplode(Vector3 pos, Quaternion rot) {
		Instantiate(WaterExplodeLitte, pos, rot);
	}
	
	public void instantiateGroundExplode(Vector3 pos, Quaternion rot) {
		Instantiate(GroundExplode, pos, rot);
	}
	
	public void instantiateGroundLittleExplode(Vector3 pos, Quaternion rot) {
		Instantiate(GroundExplodeLittle, pos, rot);
	}

	public void instantiateManowarDeadExplode(Vector3 pos, Quaternion rot) {
		Instantiate(ManowarDeadExplode, pos, rot);
	}
	
	/// <summary>
	/// The prefab is picked only by isEnemy; the materials are tinted again first, so the effect
	/// matches the current player ship and enemy.
	/// </summary>
	public void instantiateLittleExplode(ManowarTypes type, bool isEnemy, Vector3 pos, Quaternion rot) {
		configureParticles();
		if(isEnemy) {
			Instantiate(ManowarExplodeLittleEnemy, pos, rot);
		} else {
			Instantiate(ManowarExplodeLittle, pos, rot);
		}

	}
	
	/// <summary>
	/// Same as instantiateLittleExplode, but with the full-size prefabs.
	/// </summary>
	public void instantiateExplode(ManowarTypes type, bool isEnemy, Vector3 pos, Quaternion rot) {
		
		configureParticles();
		
		if(isEnemy) {
			Instantiate(ManowarExplodeEnemy, pos, rot);
		} else {
			Instantiate(ManowarExplode, pos, rot);
		}
	}
}
