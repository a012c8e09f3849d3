/*
 * Main-menu button handlers. Each dialog hides the Start and Resume buttons and shows its panel,
 * and the matching close handler reverses both. New games and resumed games both go through the
 * CurrentLevel preference.
 */
using UnityEngine;

public class UIManagerScript : MonoBehaviour 
{
	public Animator startButton;
	public Animator ResumeButton;
	public Animator dialog;
	public Animator contentPanel;
	public Animator gearImage;
	public Animator dialog_credits;
	public Animator dialog_newgame;
	// Use this for initialization
	void Start () 
	{
		
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Escape quits from the menu.
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			Application.Quit();
		}
	}

	/// <summary>
	/// Confirming a new game loads Tutorial and stores CurrentLevel 2, the same value NextLevel
	/// stores when leaving build index 1.
	/// </summary>
	public void Yes()
	{
		Application.LoadLevel("Tutorial");
		PlayerPrefs.SetInt("CurrentLevel",2);
	}

	public void ResumeGame()
	{
		// Loads by build index. If CurrentLevel was never stored, GetInt returns 0.
		Application.LoadLevel(PlayerPrefs.GetInt("CurrentLevel"));
	}
	
	public void OpenSettings()
	{
		startButton.SetBool("isHiddenStart", true);
		ResumeButton.SetBool("isHiddenResume", true);
		dialog.SetBool("ishiddendlgsettings", false);
	}

	public void CloseSettings()
	{
		startButton.SetBool("isHiddenStart", false);
		ResumeButton.SetBool("isHiddenResume", false);
		dialog.SetBool("ishiddendlgsettings", true);
	}
	
	// Called by the settings dialog's volume slider and mute control; SoundMusic reads both keys.
	public void SetVolume(float volume)
	{
		PlayerPrefs.SetFloat("Volumen",volume);
	}

	public void SetMute(bool mute)
	{
		// SoundMusic mutes only when this key reads 1.
		PlayerPrefs.SetInt("Mute",mute ? 1 : 0);
	}
	
	public void ToggleMenu()
	{
		// Reads the panel's current state and flips it; the gear rotates while the menu is being
		// opened.
		bool isHidden = contentPanel.GetBool("ishiddenslidingmenu");
		contentPanel.SetBool("ishiddenslidingmenu", !isHidden);
		gearImage.SetBool("rotategear", !isHidden);
	}

	public void OpenCredits()
	{
		startButton.SetBool("isHiddenStart", true);
		ResumeButton.SetBool("isHiddenResume", true);
		dialog_credits.SetBool("ishiddendlgcredtis", false);
	}
	
	public void CloseCredits()
	{
		startButton.SetBool("isHiddenStart", false);
		ResumeButton.SetBool("isHiddenResume", false);
		dialog_credits.SetBool("ishiddendlgcredtis", true);
	}

	public void NewGame()
	{
		startButton.SetBool("isHiddenStart", true);
		ResumeButton.SetBool("isHiddenResume", true);
		dialog_newgame.SetBool("ishiddendlgnewgame", false);
	}

	public void No()
	{
		startButton.SetBool("isHiddenStart", false);
		ResumeButton.SetBool("isHiddenResume", false);
		dialog_newgame.SetBool("ishiddendlgnewgame", true);
	}

}
