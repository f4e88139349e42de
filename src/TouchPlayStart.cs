/*
 * Starts play from the touch-to-play control: plays the footer end animation, closes settings,
 * calls GameManager.StartGame and records the first touch.
 */
using UnityEngine;

public class TouchPlayStart : MonoBehaviour {

	GameManager gameManager;
	Gui guiManager;
	Animator footerAnim;

	void Start () {
		gameManager = FindObjectOfType<GameManager>();
		guiManager = gameManager.GetComponent<Gui>();
		footerAnim = guiManager.gameFooter.GetComponent<Animator>();
	}

	public void loadPlayGame() {
		footerAnim.Play("GameFooterEnd");
		guiManager.SettingsPanelFalse();
		gameManager.StartGame();
		gameManager.firstTouchPlay = true;
	}
}
