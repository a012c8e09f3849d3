using UnityEngine;

public class HoleCell : MonoBehaviour 
{
	private Animator anim;

	void Start () 
	{
		anim=gameObject.GetComponent<Animator>();
	}

	/// <summary>
	/// Tagged Cell, the closed hole can be walked on.
	/// </summary>
	public void CloseCell()
	{
		gameObject.tag="Cell";
		anim.SetBool("Close",true);
	}
}
