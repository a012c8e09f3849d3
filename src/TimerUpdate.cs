using UnityEngine;
using UnityEngine.UI;

public class TimerUpdate : MonoBehaviour 
{
	private float counter;
	private Text text;
	public static bool keepcounting;
	// Use this for initialization
	void Start () 
	{
		keepcounting=false;
		text =  GetComponent<Text>();
		// The label's starting text must be a number, or float.Parse throws.
		counter=float.Parse(text.text);

	}
	
	// Update is called once per frame
	void Update () 
	{
		if(keepcounting)
		{
			// Counts down in seconds, shown truncated toward zero.
			text.text = (((int)(counter-= Time.deltaTime)).ToString());
		}
	}
}
