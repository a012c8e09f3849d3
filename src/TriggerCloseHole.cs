/*
 * When the player steps on it, the trigger calls CloseCell on every listed HoleCell and plays its
 * push animation. The trigger sound plays only on the first entry, because the first exit clears
 * BoolPlaySoundTrigger for good.
 */
using UnityEngine;

public class TriggerCloseHole : MonoBehaviour 
{
	public GameObject[] HoleCell;
	private Animator anim;
	private bool BoolPlaySoundTrigger;
	// Use this for initialization
	void Start () 
	{
		anim=gameObject.GetComponent<Animator>();
		BoolPlaySoundTrigger=true;
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}

	void OnTriggerEnter (Collider other) 
	{
		if (other.gameObject.tag =="Player")
		{
			for(int i=0;i<HoleCell.Length;i++)
			{
				HoleCell[i].GetComponent<HoleCell>().CloseCell();
			}
			anim.SetBool("Push",true);
			if(BoolPlaySoundTrigger)
			{
				SoundMusic.boolsoundtrigger=true;
			}
		}
	}

	void OnTriggerExit (Collider other) 
	{
		if (other.gameObject.tag =="Player")
		{
			anim.SetBool("Push",false);
			BoolPlaySoundTrigger=false;
		}
	}
}
