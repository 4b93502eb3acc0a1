/*
 * Runs the shop dialog. On each enable it reloads diamonds and shield count from DataStorage,
 * slides the dialog in with DOTween, and updates the symbol locks and toggles. On disable it
 * restores the stored position, so the next enable animates in again. Buying costs 50 diamonds per
 * symbol and 30 per shield. Each purchase writes the new balance and items to storage at once and
 * logs an analytics event.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class ShopPanelController : MonoBehaviour {
	/// <summary>
	/// Captured in Awake, before any tween has moved the dialog, so OnDisable can return it to its
	/// starting spot.
	/// </summary>
	private Vector2 initialDialogPos;
	[SerializeField]
	private RectTransform dialog;

	[SerializeField]
	private Text diamondsText, shieldsText;

	[SerializeField]
	private Toggle[] playerSymbolToggles;

	[SerializeField]
	private GameObject[] playerLockedSymbolObjs;

	void Awake() {
		initialDialogPos = dialog.anchoredPosition;
	}

	void OnEnable() {
		Init ();
		UpdatePlayerSymbolPurchased ();
	}

	void Init() {
		GameManager.Instance.Diamonds = DataStorage.RetrieveDiamonds ();
		diamondsText.text = GameManager.Instance.Diamonds.ToString();
		shieldsText.text = DataStorage.RetrieveShieldsPurchased().ToString ();
		// Tweens the anchored y to 0 over 0.5 seconds with an overshooting ease.
		dialog.DOAnchorPosY (0f, 0.5f).SetEase (Ease.OutBack);
	}

	void UpdatePlayerSymbolPurchased() {
		for (int i = 0; i < playerLockedSymbolObjs.Length; i++) {
			// A stored 1 marks a purchased symbol; other lock objects keep whatever state the
			// scene gave them.
			if (DataStorage.RetrievePlayerPurchasedSymbol (i) == 1) {
				playerLockedSymbolObjs [i].SetActive (false);
			}
		}

		for (int i = 0; i < playerSymbolToggles.Length; i++) {
			if (i == GameManager.Instance.SelectedPlayerIndex) {
				playerSymbolToggles [i].isOn = true;
			}
		}
	}

	public void OnBackButtonClick() {
		SoundManager.Instance.PlayButtonClickSound ();
		Camera.main.SendMessage ("ActivateShopPanel", false, SendMessageOptions.DontRequireReceiver);
		if (GameManager.Instance.FromMainMenu) {
			Camera.main.SendMessage ("ActivateMainMenuPanel", true, SendMessageOptions.DontRequireReceiver);
		} else {
			Camera.main.SendMessage ("ActivateGameOverPanel", true, SendMessageOptions.DontRequireReceiver);
		}
	}

	public void OnPlayerSymbolToggleClick(int symbolIndex) {
		if (DataStorage.RetrievePlayerPurchasedSymbol (symbolIndex) == 0) {
			if (GameManager.Instance.Diamonds < 50) {
				Debug.Log ("Not Enough Diamonds!");
				SoundManager.Instance.PlayButtonClickSound ();
				// On a failed purchase, turns the previous selection's toggle back on so the UI
				// shows the symbol still in use.
				playerSymbolToggles [GameManager.Instance.SelectedPlayerIndex].isOn = true;
				return;
			}
			SoundManager.Instance.PlayItemUnlockSound ();
			GameManager.Instance.Diamonds -= 50;
			DataStorage.StoreDiamonds (GameManager.Instance.Diamonds);
			diamondsText.text = GameManager.Instance.Diamonds.ToString();

			// A purchase also selects the new symbol and saves that choice.
			GameManager.Instance.SelectedPlayerIndex = symbolIndex;
			DataStorage.StoreSelectedPlayerIndex (symbolIndex);
			playerLockedSymbolObjs [symbolIndex].SetActive (false);
			DataStorage.StorePlayerPurchasedSymbol (symbolIndex, 1);
			Firebase.Analytics.FirebaseAnalytics.LogEvent ("PlayerUnlocked");
		} else {
			SoundManager.Instance.PlayButtonClickSound ();
			// Selection follows whichever toggle is on; if several are on, the highest index wins.
			for (int i = 0; i < playerSymbolToggles.Length; i++) {
				if (playerSymbolToggles [i].isOn) {
					GameManager.Instance.SelectedPlayerIndex = i;
					DataStorage.StoreSelectedPlayerIndex (i);
				}
			}
		}
	}

	public void OnPurchaseShieldButtonClick() {
		if (GameManager.Instance.Diamonds < 30) {
			SoundManager.Instance.PlayButtonClickSound ();
			Debug.Log ("Not Enough Diamonds!");
			return;
		}
		SoundManager.Instance.PlayItemUnlockSound ();
		GameManager.Instance.Diamonds -= 30;
		DataStorage.StoreDiamonds (GameManager.Instance.Diamonds);
		diamondsText.text = GameManager.Instance.Diamonds.ToString();

		// Adds one to the stored count rather than the label, so the displayed value always comes
		// from storage.
		int shield = DataStorage.RetrieveShieldsPurchased () + 1;
		DataStorage.StoreShieldsPurchased (shield);
		shieldsText.text = shield.ToString();
		Firebase.Analytics.FirebaseAnalytics.LogEvent ("PurchaseShield");
	}

	void OnDisable() {
		dialog.anchoredPosition = initialDialogPos;
	}
}
