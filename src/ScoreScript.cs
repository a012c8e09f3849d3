using UnityEngine;
using UnityEngine.UI;

public class ScoreScript : MonoBehaviour 
{
	public Text presentslabel;
	public static int ContDreams;
	/// <summary>
	/// Static count, reset per scene so presents from a previous level don't carry over.
	/// </summary>
	void Awake () 
	{
		ContDreams=0;
	}
	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
		presentslabel.text=ContDreams+"/"+LevelVariables.score.ToString();
	}
}
