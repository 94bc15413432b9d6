/*
 * Plays the game's sound effects as one-shots on a single AudioSource, which is taken from the
 * object or added at Awake. Awake also publishes the component as the static I. Each public method
 * picks a clip and hands it to play: a fixed field, or an array entry chosen by index, by random
 * draw or by the cannon's category from Balance. play drops null clips and does nothing while
 * effects are off in SettingsManager. A null array or an out-of-range index gives silence rather
 * than an error.
 */
using UnityEngine;

// Sound effects of the game, played on this object's AudioSource while effects are on.
// Clips are set on the scene object (the art is missing: null clips play nothing).
public class SoundFactory : MonoBehaviour {
	public static SoundFactory I;

	public AudioClip buttonSound, moneySound, installSound, winSound;
	public AudioClip lightingSound, firefallSound, beesSound, freezeSound;
	public AudioClip getBonusSound, useBonusSound, reloadSound, waterSound;

	// explosions by index (0 hit, 3 manowar destroyed); asked at random, any of them
	public AudioClip[] explodeSounds;
	public AudioClip[] groundExplodeSounds;

	// by cannon category, the balance's CannonParams.gunType (1 gaub, 2 mortira, 3 speed)
	public AudioClip[] shotSounds;
	public AudioClip[] bulletSounds;
	// 6-shot (advanced) cannons, by category too
	public AudioClip[] advancedShotSounds;
	public AudioClip[] advancedExplodeSounds;
	public AudioClip[] advancedGroundSounds;
	public AudioClip[] advancedWaterSounds;

	private AudioSource _source;

	void Awake() {
		I = this;
		_source = GetComponent<AudioSource>();
		if (_source == null) {
			_source = gameObject.AddComponent<AudioSource>();
		}
	}

	public void PlayButtonSound() { play(buttonSound); }
	public void playMoneySound() { play(moneySound); }
	public void playInstallSound() { play(installSound); }
	public void playWinSound() { play(winSound); }
	public void playLightingSound() { play(lightingSound); }
	public void playFirefallSound() { play(firefallSound); }
	public void playGetBonusSound() { play(getBonusSound); }
	public void playUseBonusSound() { play(useBonusSound); }
	public void playFreezeSound() { play(freezeSound); }
	public void playReloadSound() { play(reloadSound); }
	public void playWaterSound() { play(waterSound); }
	public void playBeesSound(float volume) { play(beesSound, volume); }

	public void playExplodeSound(float volume, bool random, int index) {
		if (random && explodeSounds != null && explodeSounds.Length > 0) {
			// Random.Range with int bounds excludes the maximum, so with 4 clips the index is 0 to
			// 3. The caller's index is then not used.
			index = Random.Range(0, explodeSounds.Length);
		}
		play(pick(explodeSounds, index), volume);
	}

	public void playGroundExplodeSound(int index) { play(pick(groundExplodeSounds, index)); }

	public void playAdvancedGroundSound(GunTypes gun, float volume) { play(pick(advancedGroundSounds, category(gun)), volume); }
	public void playAdvancedWaterSound(GunTypes gun) { play(pick(advancedWaterSounds, category(gun))); }
	public void playAdvancedExplodeSound(GunTypes gun, float volume) { play(pick(advancedExplodeSounds, category(gun)), volume); }
	public void playAdvancedShotSound(GunTypes gun, float volume) { play(pick(advancedShotSounds, category(gun)), volume); }
	public void playShotSound(GunTypes gun, int gunCategory, float volume) { play(pick(shotSounds, gunCategory), volume); }
	public void playBulletSound(GunTypes gun, float volume) { play(pick(bulletSounds, category(gun)), volume); }

	private static int category(GunTypes gun) {
		// The cannon's gunType is used directly as the array index, so gunType 1 selects the
		// second clip.
		return Balance.instance.cannons[gun].gunType;
	}

	private static AudioClip pick(AudioClip[] clips, int index) {
		if (clips == null || index < 0 || index >= clips.Length) {
			return null;
		}
		return clips[index];
	}

	private void play(AudioClip clip, float volume = 1f) {
		if (clip == null || !SettingsManager.instance.effectsEnabled) {
			return;
		}
		// PlayOneShot lets several effects overlap on the same source, each scaled by its volume.
		_source.PlayOneShot(clip, volume);
	}
}
