using UnityEngine;

/// <summary>
/// Cycles through three visual themes, swapping the background sprite and every asteroid sprite.
/// Each asteroid renderer at index i takes sprite i from the active theme's array. Every theme
/// array therefore needs at least as many sprites as the longer renderer array.
/// </summary>
public class ThemeManager : MonoBehaviour {
	private static ThemeManager instance;

	[SerializeField]
	[Header("Game Background")]
	private SpriteRenderer backgroundRenderer;

	[SerializeField]
	private Sprite[] backgroundSprites;

	[SerializeField]
	[Header("Asteroids")]
	private SpriteRenderer[] asteroidsRenderers;

	[SerializeField]
	private SpriteRenderer[] startUpAsteroidsRenderers;

	[SerializeField]
	private Sprite[] theme1AsteroidsSprites;

	[SerializeField]
	private Sprite[] theme2AsteroidsSprites;

	[SerializeField]
	private Sprite[] theme3AsteroidsSprites;

	/// <summary>
	/// Starts at 0, so the first ChangeGameTheme call shows theme index 1.
	/// </summary>
	[HideInInspector]
	public int selectedTheme;

	void Awake() {
		instance = this;
	}

	public static ThemeManager Instance {
		get {
			return instance;
		}
	}

	public void ChangeGameTheme() {
		selectedTheme++;
		// Wraps the counter: from 2, the increment gives 3 and the modulo gives 0, returning to
		// the first theme.
		selectedTheme %= 3;
		backgroundRenderer.sprite = backgroundSprites [selectedTheme];
		switch (selectedTheme) {
		case 0:
			for (int i = 0; i < asteroidsRenderers.Length; i++) {
				asteroidsRenderers [i].sprite = theme1AsteroidsSprites [i];
			}
			for (int i = 0; i < startUpAsteroidsRenderers.Length; i++) {
				startUpAsteroidsRenderers [i].sprite = theme1AsteroidsSprites [i];
			}
			break;

		case 1:
			for (int i = 0; i < asteroidsRenderers.Length; i++) {
				asteroidsRenderers [i].sprite = theme2AsteroidsSprites [i];
			}
			for (int i = 0; i < startUpAsteroidsRenderers.Length; i++) {
				startUpAsteroidsRenderers [i].sprite = theme2AsteroidsSprites [i];
			}
			break;

		case 2:
			for (int i = 0; i < asteroidsRenderers.Length; i++) {
				asteroidsRenderers [i].sprite = theme3AsteroidsSprites [i];
			}
			for (int i = 0; i < startUpAsteroidsRenderers.Length; i++) {
				startUpAsteroidsRenderers [i].sprite = theme3AsteroidsSprites [i];
			}
			break;

		// With a non-negative selectedTheme, the modulo keeps the value in 0–2, so this branch
		// does nothing.
		default:
			break;
		}
	}
}
