using UnityEngine;

/// <summary>
/// One per level: what the exit needs and how far apart the floors are, kept in statics for the
/// other scripts.
/// </summary>
public class LevelVariables : MonoBehaviour 
{
	public static int score;
	public static float levelheight;
	public static int LevelActual;
	public static bool changeLevel;
	public int presents;
	public float floorheight;

	/// <summary>
	/// Statics outlive a scene, so each level sets them afresh.
	/// </summary>
	void Awake()
	{
		score=presents;
		levelheight=floorheight;
		LevelActual=0;
		changeLevel=false;
	}
}
