using UnityEngine;
using UnityEngine.UI;

public class LoadLevelText : MonoBehaviour 
{
	public static bool loadlevel;
	private Text text;

	void Awake()
	{
		loadlevel=false;
	}

	void Start () 
	{
		text=GetComponent<Text>();
	}
	
	// Shows the text while PlayerControl.NextLevel waits to load
	void Update () 
	{
		text.enabled=loadlevel;
	}
}
