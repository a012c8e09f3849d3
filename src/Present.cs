using UnityEngine;

public class Present : MonoBehaviour 
{
	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}

	/// <summary>
	/// Hides the present, untags it so it cannot be counted twice during its last frame, then
	/// counts it.
	/// </summary>
	public void PickMeUp()
	{
		KillEverySon(this.gameObject.transform);
		this.gameObject.renderer.enabled=false;
		this.gameObject.tag="Untagged";
		ScoreScript.ContDreams++;
		Destroy(this.gameObject);

	}

	private void KillEverySon(Transform t)
	{
		// Destroy is deferred to frame end, so recursing into a child after destroying it still
		// works.
		foreach (Transform child in t) {
			Destroy(child.gameObject);
			KillEverySon(child);
		}
	}
}
