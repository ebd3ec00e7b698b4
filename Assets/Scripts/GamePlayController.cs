/*
 * Shows the pause, game-over and complete panels and freezes the race by setting the time scale to
 * 0 and a Paused flag in PlayerPrefs; it also wires the buttons. Resume hides only the pause
 * panel, and every menu button loads the main menu.
 */
using UnityEngine;

public class GamePlayController : MonoBehaviour {

	public GameObject pausePanel;
	public GameObject gameOverPanel;
	public GameObject gameCompletePanel;
	public TextMesh gameOverText;
	public DialogButton resumeButton;
	// One on each panel.
	public DialogButton[] menuButtons;

	/// <summary>
	/// Start clears any pause left from an earlier scene, since the time scale and the flag outlive
	/// it.
	/// </summary>
	void Start () {
		PlayerPrefs.SetInt ("Paused", 0);
		Time.timeScale = 1;
		resumeButton.TouchDown_Click_Event += ResumeButton_OnClick;
		foreach (DialogButton menuButton in menuButtons)
			menuButton.TouchDown_Click_Event += MenuButton_OnClick;
	}

	// Stops the race behind the panel.
	void ShowPanel (GameObject panel) {
		PlayerPrefs.SetInt ("Paused", 1);
		Time.timeScale = 0;
		panel.SetActive (true);
	}

	public void ShowPause () {
		ShowPanel (pausePanel);
	}

	public void ShowGameOver () {
		ShowPanel (gameOverPanel);
	}

	public void ShowGameComplete () {
		ShowPanel (gameCompletePanel);
	}

	public void SetGameOverStringTimeBased () {
		gameOverText.text = "Time Is Up";
	}

	public void SetGameOverStringPointsBased () {
		gameOverText.text = "Not Enough Points";
	}

	void ResumeButton_OnClick (GameObject sender) {
		PlayerPrefs.SetInt ("Paused", 0);
		Time.timeScale = 1;
		pausePanel.SetActive (false);
	}

	void MenuButton_OnClick (GameObject sender) {
		Application.LoadLevel ("MainMenu");
	}
}
