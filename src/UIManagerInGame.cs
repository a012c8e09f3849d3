/*
 * Button handlers for the in-level UI. Next advances the story and shows the mission panel;
 * StartMission hides that panel, shows the tutorial and starts the TimerUpdate countdown.
 */
using UnityEngine;

public class UIManagerInGame : MonoBehaviour 
{
		public Animator Story;
		public Animator Mission;
		public GameObject Tutorial;
	// Use this for initialization
	void Start () 
	{
		
	}
	
	// Update is called once per frame
	void Update () 
	{
		
	}
	
	public void Restart()
	{
		Application.LoadLevel(Application.loadedLevel);
	}
	
	public void GobackMenu()
	{
		Application.LoadLevel("Menu");
	}

	public void Next()
	{
		Story.SetBool("Next",true);
		Mission.SetBool("Start",true);
	}

	public void StartMission()
	{
		Mission.SetBool("Start",false);
		Tutorial.SetActive(true);
		TimerUpdate.keepcounting=true;
	}
}
