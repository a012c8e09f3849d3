/*
 * Plays the game's sound effects in response to static flags that other scripts raise. Each frame
 * it applies the stored volume and mute preferences to the music. When sound is on, it plays every
 * raised clip at the main camera and lowers that flag.
 */
using UnityEngine;

public class SoundMusic : MonoBehaviour 
{
	public static bool boolsoundbanana;
	public AudioSource Music;
	public AudioClip FXbanana;
	public static bool boolsoundfall;
	public AudioClip FXfall;
	public static bool boolsoundriver;
	public AudioClip FXriver;
	public static bool boolsoundpoint;
	public AudioClip FXpoint;
	public static bool boolsoundenemy;
	public AudioClip FXenemy;
	public static bool boolsoundbrokencell;
	public AudioClip FXbrokencell;
	public static bool boolsoundpasslevel;
	public AudioClip FXPassLevel;
	public static bool boolsoundtrigger;
	public AudioClip FXTrigger;
	private bool OnnOff;

	/// <summary>
	/// Static flags survive scene loads, so any left over from the previous level are cleared.
	/// </summary>
	void Awake()
	{
		boolsoundbanana=false;
		boolsoundfall=false;
		boolsoundriver=false;
		boolsoundpoint=false;
		boolsoundenemy=false;
		boolsoundbrokencell=false;
		boolsoundpasslevel=false;
		boolsoundtrigger=false;
	}
	void Start () 
	{
	
	}
	
	void Update () 
	{
		// Volumen and Mute are written by UIManagerScript. A missing Mute key reads as 0, which
		// leaves sound on.
		Music.volume=PlayerPrefs.GetFloat("Volumen");
		if(PlayerPrefs.GetInt("Mute")==1)
		{
			Music.mute=true;
			OnnOff=false;
		}else
		{
			Music.mute=false;
			OnnOff=true;
		}

		// While muted, raised flags are not cleared, so they stay raised until sound is turned
		// back on.
		if(OnnOff)
		{
			if(boolsoundbanana)
			{
				AudioSource.PlayClipAtPoint(FXbanana,Camera.main.transform.position);
				boolsoundbanana=false;
			}

			if(boolsoundbrokencell)
			{
				AudioSource.PlayClipAtPoint(FXbrokencell,Camera.main.transform.position);
				boolsoundbrokencell=false;
			}

			if(boolsoundenemy)
			{
				AudioSource.PlayClipAtPoint(FXenemy,Camera.main.transform.position);
				boolsoundenemy=false;
			}

			if(boolsoundfall)
			{
				AudioSource.PlayClipAtPoint(FXfall,Camera.main.transform.position);
				boolsoundfall=false;
			}

			if(boolsoundpoint)
			{
				AudioSource.PlayClipAtPoint(FXpoint,Camera.main.transform.position);
				boolsoundpoint=false;
			}

			if(boolsoundriver)
			{
				AudioSource.PlayClipAtPoint(FXriver,Camera.main.transform.position);
				boolsoundriver=false;
			}

			if(boolsoundpasslevel)
			{
				AudioSource.PlayClipAtPoint(FXPassLevel,Camera.main.transform.position);
				boolsoundpasslevel=false;
			}

			if(boolsoundtrigger)
			{
				AudioSource.PlayClipAtPoint(FXTrigger,Camera.main.transform.position);
				boolsoundtrigger=false;
			}
		}
	}
}
