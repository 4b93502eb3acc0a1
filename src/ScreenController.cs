/*
 * Switches UI panels and gameplay on or off. Other scripts call these methods by name through
 * Camera.main.SendMessage with DontRequireReceiver, so a renamed method makes those calls do
 * nothing without an error.
 */
using UnityEngine;

public class ScreenController : MonoBehaviour {

	[SerializeField]
	private GameObject mainMenuPanel, gameOverPanel, gamePlayPref, gameHUDPanel, shopPanel, blackFlashPanel, 
	continueGamePanel, diamondsRewardDialog;

	public void ActivateMainMenuPanel(bool flag) {
		mainMenuPanel.SetActive (flag);
	}

	public void ActivateGameOverPanel(bool flag) {
		gameOverPanel.SetActive (flag);
	}

	/// <summary>
	/// True creates a new copy of the gameplay prefab on each call. False destroys GameController's
	/// object when one exists.
	/// </summary>
	public void ActivateGamePlay(bool flag) {
		if (flag) {
			Instantiate (gamePlayPref);
		} else {
			if (GameController.Instance != null) {
				Destroy (GameController.Instance.gameObject);
			}
		}
	}

	public void ActivateGameHUDPanel(bool flag) {
		gameHUDPanel.SetActive (flag);
	}

	public void ActivateShopPanel(bool flag) {
		shopPanel.SetActive (flag);
	}

	public void ActivateBlackFlashPanel(bool flag) {
		blackFlashPanel.SetActive (flag);
	}

	public void ActivateContinueGamePanel(bool flag) {
		continueGamePanel.SetActive (flag);
	}

	public void ActivateDiamodsRewardDialog(bool flag) {
		diamondsRewardDialog.SetActive (flag);
	}
}
