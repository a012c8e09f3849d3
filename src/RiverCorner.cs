using UnityEngine;

public class RiverCorner : MonoBehaviour 
{
	/// <summary>
	/// Offset added to the corner tile's position to get the carry target.
	/// </summary>
	public float FlowX;
	public float FlowZ;
	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
}
