/*
 * Turns a two-finger twist into the static Left and Right flags. It first records the vector
 * between the fingers, once they are farther apart than rotGestureWidth, and then compares each
 * new vector with it.
 */
using UnityEngine;

public class RotateClockwise : MonoBehaviour {

	public bool rotating;
	private Vector2 startVector;
	public float rotGestureWidth;
	public float rotAngleMinimum;
	public static bool Right;
	public static bool Left;
	private float timetonexttouch=0.1f;

	// Use this for initialization
	void Start () 
	{
	
	}

	void Update () 
	{
		if (Input.touchCount == 2) 
		{
			MobileInputs.timecount=Time.realtimeSinceStartup+timetonexttouch;
			if(!rotating)
			{
				startVector = Input.GetTouch(1).position - Input.GetTouch(0).position;
				rotating = (startVector.sqrMagnitude > rotGestureWidth*rotGestureWidth);
			} else {
				Vector2 endVector = Input.GetTouch(1).position - Input.GetTouch(0).position;

				float ang = Vector2.Angle(startVector, endVector);
				// A positive z means the fingers turned counter-clockwise, which sets Left. The
				// flags stay set until the count of touches stops being two.
				Vector3 cross = Vector3.Cross(startVector, endVector);

				if(ang > rotAngleMinimum) {
					if (cross.z > 0) 
					{
						Left=true;
					} 
					else if (cross.z < 0) 
					{
						Right=true;
					}
				}
			}
		} else 
		{
			rotating = false;
			Right=false;
			Left=false;
		}
	}
}
