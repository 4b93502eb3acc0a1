using UnityEngine;

/// <summary>
/// Central audio player reached through the static Instance set in Awake. Each effect method
/// returns silently when EnableSound is false; otherwise it puts its clip on a source and plays it.
/// Four effects share soundAS1, so a new one cuts off the last. Diamonds and explosions have their
/// own sources. Music is controlled separately and is not gated by EnableSound.
/// </summary>
public class SoundManager : MonoBehaviour {

	private static SoundManager instance;
	/// <summary>
	/// Defaults to false, so effects stay silent until something sets EnableSound.
	/// </summary>
	private bool enableSound;

	[SerializeField]
	private AudioSource gameMusicAS, soundAS1, soundAS2, soundAS3;

	[SerializeField]
	private AudioClip buttonClickClip, itemUnlockClip, playerCollideClip, diamondCollectClip, shieldUpClip,
	obstacleExplosionClip;

	void Awake() {
		instance = this;
	}

	public static SoundManager Instance {
		get {
			return instance;
		}
	}

	public bool EnableSound
	{
		get { return enableSound; }
		set{ enableSound = value; }
	}

	public void PlayButtonClickSound() {
		if (!enableSound)
			return;
		soundAS1.clip = buttonClickClip;
		soundAS1.Play ();
	}

	public void PlayItemUnlockSound() {
		if (!enableSound)
			return;
		soundAS1.clip = itemUnlockClip;
		soundAS1.Play ();
	}

	public void PlayCollideSound() {
		if (!enableSound)
			return;
		soundAS1.clip = playerCollideClip;
		soundAS1.Play ();
	}

	public void PlayDiamondCollectSound() {
		if (!enableSound)
			return;
		soundAS2.clip = diamondCollectClip;
		soundAS2.Play ();
	}

	public void PlayShieldPowerUpSound() {
		if (!enableSound)
			return;
		soundAS1.clip = shieldUpClip;
		soundAS1.Play ();
	}

	public void PlayObstacleExplosionSound() {
		if (!enableSound)
			return;
		soundAS3.clip = obstacleExplosionClip;
		soundAS3.Play ();
	}

	public void EnableGameMusic(bool flag) {
		if (flag) {
			gameMusicAS.Play ();
		} else {
			gameMusicAS.Pause ();
		}
	}
}
