using UnityEngine;

/// <summary>
/// Keeps the direction the camera faces, which PlayerControl reads to turn keys into moves. A
/// two-finger twist turns it one quarter about the vertical axis through pivot.
/// </summary>
public class CameraMove : MonoBehaviour 
{
	public static string CameraDirection;
	public Vector3 pivot;
	private bool turned;
	// In the order a Right twist steps through them
	static string[] directions = {"South","West","North","East"};

	void Awake()
	{
		CameraDirection="South";
	}

	void Update () 
	{
		// Once per gesture: no further turn until both flags are clear again.
		if(!RotateClockwise.Right && !RotateClockwise.Left)
		{
			turned=false;
		}else if(!turned)
		{
			turned=true;
			int step=RotateClockwise.Right ? 1 : 3;
			CameraDirection=directions[(System.Array.IndexOf(directions,CameraDirection)+step)%4];
			transform.RotateAround(pivot,Vector3.up,step==1 ? 90 : -90);
		}
	}
}
