using UnityEngine;

/// <summary>
/// A one-finger tap sets the flag for its side of the screen's centre; PlayerControl consumes it.
/// </summary>
public class MobileInputs : MonoBehaviour 
{
	public static bool MoveUp;
	public static bool MoveDown;
	public static bool MoveLeft;
	public static bool MoveRight;
	public static float timecount;
	public float timetonexttouch=0.3f;

	void Update () 
	{
		if(Input.touchCount==1 && Time.realtimeSinceStartup>timecount)
		{
			// The larger of the horizontal and vertical offsets picks the axis, its sign the side.
			Vector2 offset=Input.GetTouch(0).position-new Vector2(Screen.width/2f,Screen.height/2f);
			if(Mathf.Abs(offset.x)>Mathf.Abs(offset.y))
			{
				if(offset.x>0)
				{
					MoveRight=true;
				}else
				{
					MoveLeft=true;
				}
			}else if(offset.y>0)
			{
				MoveUp=true;
			}else
			{
				MoveDown=true;
			}
			// One tap gives one step: a finger held down gives no more until the delay passes.
			timecount=Time.realtimeSinceStartup+timetonexttouch;
		}
	}
}
