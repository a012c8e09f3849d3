/*
 * TurnCell starts a rotation about the z axis that runs at DegreesPerSecond until
 * rotationDegreesAmount is covered. At the defaults, 180 degrees takes about 4 s.
 */
using UnityEngine;

public class TurnCellScript : MonoBehaviour
{
	private float totalRotation = 0;
	private bool rotate;
	public float DegreesPerSecond = 45f;
		public float rotationDegreesAmount = 180f;
	
	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (Mathf.Abs (totalRotation) < Mathf.Abs (rotationDegreesAmount) && rotate) {
			float currentZRotation = transform.rotation.eulerAngles.z;
			transform.rotation = Quaternion.AngleAxis (currentZRotation + Time.deltaTime * DegreesPerSecond, Vector3.forward);
			totalRotation += Time.deltaTime * DegreesPerSecond;
		} else {
			totalRotation = 0f;
			rotate = false;
		}
	}

	public void TurnCell() 
	{
		rotate = true;
	}

}
