/*
 * Drives the player body. Each physics step spins the rigidbody at a fixed angular velocity, and
 * each tap sets an upward velocity. A collision with an obstacle ends the run unless the shield is
 * up. The static GameController.isGameOver flag is shared by Update, FixedUpdate and the collision
 * handler. DoGameOver sets it, hides both halves, spawns blasts and saves a new best score; after
 * a delay it either offers a continue or shows game over and destroys the player.
 * ResetPlayerProperties undoes that state for a continued run and grants three seconds of shield.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PlayerController : MonoBehaviour {

	private bool activeShield;

	private Rigidbody2D myRigidbody;
	/// <summary>
	/// Assigned in Awake, so Instance is null until this object's Awake runs, and a later
	/// PlayerController replaces it.
	/// </summary>
	private static PlayerController instance;

	[SerializeField]
	private Transform playerLeft, playerRight;

	[SerializeField]
	private Sprite[] playerSymbolSprites;

	[SerializeField]
	private GameObject[] shieldObjs;

	[SerializeField]
	private GameObject[] blastEffectPrefs;

	public float impulse;

	void Awake() {
		instance = this;
		myRigidbody = GetComponent<Rigidbody2D> ();
	}
	void Start () {
		Init ();
	}

	public static PlayerController Instance {
		get {
			return instance;
		}
	}

	public bool ActiveShield
	{
		get { return activeShield; }
	}

	void Init() {
		Camera.main.transform.GetComponent<CameraFollow> ().FollowPlayer (this.transform);
		// SelectedPlayerIndex indexes both this array and blastEffectPrefs, so both need an entry
		// for every selectable symbol.
		playerLeft.GetComponent<SpriteRenderer> ().sprite = playerSymbolSprites [GameManager.Instance.SelectedPlayerIndex];
		playerRight.GetComponent<SpriteRenderer> ().sprite = playerSymbolSprites [GameManager.Instance.SelectedPlayerIndex];
	}

	void FixedUpdate() {
		if (GameController.isGameOver) {
			// Zeroing both stops the spin and any drift while the game-over panels are shown.
			myRigidbody.angularVelocity = 0f;
			myRigidbody.velocity = Vector2.zero;
			return;
		} else {
			myRigidbody.angularVelocity = 50f;
		}
	}

	void Update () {
		if (GameController.isGameOver) {
			return;
		}
		if (Input.GetMouseButtonDown (0)) {
			ForceUp ();
		}
	}

	void ForceUp() {
		// Assigns rather than adds, so every tap gives the same upward speed of 4 however fast the
		// body was falling.
		myRigidbody.velocity = Vector3.up * 4f;
	}

	void OnCollisionEnter2D(Collision2D other) 
	{
		// The game-over check stops a second obstacle hit from running DoGameOver again.
		if (other.gameObject.CompareTag ("Obstacle") && !GameController.isGameOver) {
			if (activeShield) {
				SoundManager.Instance.PlayObstacleExplosionSound ();
				Destroy (other.gameObject);
			} else {
				DoGameOver ();
			}
		}
	}

	void DoGameOver()
	{
		SoundManager.Instance.PlayCollideSound ();

		GameController.isGameOver = true;
		// Kinematic keeps gravity and collisions from moving the body while it is hidden.
		myRigidbody.isKinematic = true;
		playerLeft.GetComponent<SpriteRenderer> ().enabled = false;
		playerLeft.GetComponent<Collider2D> ().enabled = false;
		playerRight.GetComponent<SpriteRenderer> ().enabled = false;
		playerRight.GetComponent<Collider2D> ().enabled = false;

		SpawnBlastEffects ();
		// Runs before ShowGameOver, so when this run beats the old best, the best read there
		// already equals the current score and its half-best test passes for any positive score.
		if (GameManager.Instance.CurrentScore > DataStorage.RetrieveBestScore ()) {
			DataStorage.StoreBestScore (GameManager.Instance.CurrentScore);
			GPGController.Instance.PostBestScoreOnLeaderBoard ();
		}
		StartCoroutine (ShowGameOver ());
	}

	void SpawnBlastEffects() {
		GameObject blastEffect1 = Instantiate (blastEffectPrefs [GameManager.Instance.SelectedPlayerIndex], playerLeft.position, playerLeft.rotation);
		Destroy (blastEffect1, 0.6f);
		GameObject blastEffect2 = Instantiate (blastEffectPrefs [GameManager.Instance.SelectedPlayerIndex], playerRight.position, playerRight.rotation);
		Destroy (blastEffect2, 0.6f);
	}

	IEnumerator ShowGameOver()
	{
		yield return new WaitForSeconds (1.2f);
		// A continue is offered once per run, only for a positive score above half the best, and
		// only with a rewarded video loaded; e.g. best 10 and score 6 passes, score 4 does not.
		if (!GameManager.Instance.IsGameContinued && GameManager.Instance.CurrentScore > 0 && GameManager.Instance.CurrentScore > DataStorage.RetrieveBestScore () / 2 &&
			AdMobAdsController.Instance.IsAdmobRewardedVideoLoaded()) {
			Camera.main.SendMessage ("ActivateContinueGamePanel", true, SendMessageOptions.DontRequireReceiver);
		} 
		else {
			Camera.main.SendMessage ("ActivateGameHUDPanel", false, SendMessageOptions.DontRequireReceiver);
			Camera.main.SendMessage ("ActivateGameOverPanel", true, SendMessageOptions.DontRequireReceiver);
			// Only the no-continue path destroys the player, leaving it alive for
			// ResetPlayerProperties.
			Destroy (this.gameObject);
		}

	}

	public void ResetPlayerProperties() {
		Vector3 temp = transform.position;
		// Moves the player up 6 units before physics resumes.
		temp.y += 6f;
		transform.position = temp;
		GameController.isGameOver = false;
		myRigidbody.isKinematic = false;

		playerLeft.GetComponent<SpriteRenderer> ().enabled = true;
		playerLeft.GetComponent<Collider2D> ().enabled = true;
		playerRight.GetComponent<SpriteRenderer> ().enabled = true;
		playerRight.GetComponent<Collider2D> ().enabled = true;
		StartCoroutine (ActivateShieldPowerUp (3f));
	}

	void OnTriggerEnter2D(Collider2D other) {
		if (other.CompareTag ("Score")) {
			GameHUDController.Instance.UpdateCurrentScore ();
			Destroy (other.gameObject);
		}
	}

	/// <summary>
	/// Each call sets and later clears the flag on its own, so if calls overlap, the first to
	/// finish turns the shield off.
	/// </summary>
	public IEnumerator ActivateShieldPowerUp(float shieldTime)
	{
		for (int i = 0; i < shieldObjs.Length; i++) {
			shieldObjs [i].SetActive (true);
		}
		activeShield = true;
		SoundManager.Instance.PlayShieldPowerUpSound ();
		yield return new WaitForSeconds (shieldTime);
		for (int i = 0; i < shieldObjs.Length; i++) {
			shieldObjs [i].SetActive (false);
		}
		activeShield = false;
	}
}
