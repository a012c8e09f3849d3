/*
 * Moves the player one grid cell at a time and reacts to the tiles it touches. Update turns a key
 * or a MobileInputs flag into a target point (movedirection) and a facing angle, both chosen
 * relative to CameraMove.CameraDirection, and MoveTo and Lookat then glide toward them each frame.
 * Trigger callbacks record the current cell, the speed mode in interaction and the grounded flag;
 * leaving a tile starts a timer after which Fall hands the body to physics. canpresskey blocks new
 * input until MoveTo snaps onto its target. NextLevel and DieAgainstEnemy wait on real time and
 * then load a scene.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PlayerControl : MonoBehaviour 
{
	/// <summary>
	/// Set false on leaving a tile and true again by most tile entries and by Fall; Update combines
	/// it with ExitCellTime to decide when to fall.
	/// </summary>
	private bool grounded = true; 
	/// <summary>
	/// Target yaw in degrees that Lookat eases toward.
	/// </summary>
	private float degree;
	private float rocketspeed=3f;
	/// <summary>
	/// Real-time moment after which an ungrounded player falls: leaving a tile at t=10 with
	/// timetofall 1 gives 11.
	/// </summary>
	private float ExitCellTime;
	/// <summary>
	/// Speed mode read by MoveTo: 0 walk, 1 banana, 2 river, 3 river corner, 4 exit.
	/// </summary>
	private int interaction;
	private Animator anim;
	public float timetofall=1f;
	/// <summary>
	/// Movement input is read only while true; each move clears it, and a grounded snap in MoveTo
	/// sets it again.
	/// </summary>
	public bool canpresskey;
	public float walkspeed;
	public float turnspeed;
	public float playerheight=1.1f;
	public float Precission=0.1f;
	/// <summary>
	/// World point MoveTo heads for; it already includes playerheight above the cell.
	/// </summary>
	public Vector3 movedirection;
	public Vector3 currentpositioncell;
	public Camera MainCamera;
	public static float PosY;
	public static bool EndofLevel;
	static Dictionary<string, int> forwardDegrees = new Dictionary<string, int>
	{
		{"South", 0},
		{"East", -90},
		{"West", 90},
		{"North", 180}
	};

	static Dictionary<string, int> leftDegrees = new Dictionary<string, int>
	{
		{"South", -90},
		{"East", 180},
		{"West", 0},
		{"North", 90}
	};

	static Dictionary<string, int> backDegrees = new Dictionary<string, int>
	{
		{"South", 90},
		{"East", 0},
		{"West", 180},
		{"North", -90}
	};
	
	static Dictionary<string, int> rightDegrees = new Dictionary<string, int>
	{
		{"South", 180},
		{"East", 90},
		{"West", -90},
		{"North", 0}
	};

	/// <summary>
	/// Static fields outlive scene loads, so they are reset each time a level loads.
	/// </summary>
	void Awake()
	{
		PosY=this.gameObject.transform.position.y;
		EndofLevel=false;
	}
	
	void Start () 
	{
		// The first target is the spawn point itself, so MoveTo snaps at once and, because
		// grounded starts true, that snap enables input.
		movedirection=gameObject.transform.position;
		anim=gameObject.GetComponent<Animator>();
	}
	// if the player is on a cell then check input key
	void Update () 
	{
		PosY=this.gameObject.transform.position.y;

		// Q skips ahead through the same coroutine the exit uses.
		if(Input.GetKey(KeyCode.Q))
		{
			StartCoroutine("NextLevel");
		}

		
		// Input is ignored while a move is under way or the main camera is inactive.
		if(canpresskey && MainCamera.isActiveAndEnabled)
		{

			// The mobile flag is cleared here so one tap makes one move. The axis depends on the
			// camera: with CameraDirection "East", W targets currentpositioncell + (-1.05,
			// playerheight, 0) with yaw -90. An unmatched direction keeps the old target, and the
			// next snap re-enables input.
			if(Input.GetKeyDown(KeyCode.W) || MobileInputs.MoveUp)
			{
				MobileInputs.MoveUp=false;
				canpresskey=false;
				anim.SetBool("Walking",true);
				switch (CameraMove.CameraDirection) 
				{
				case "South":
						movedirection = currentpositioncell + new Vector3(0,playerheight,1.05f);
						degree = 0;
						break;
					case "East":
						movedirection = currentpositioncell + new Vector3(-1.05f,playerheight,0);
						degree = -90;
						break;
					case "West":
						movedirection = currentpositioncell + new Vector3(1.05f,playerheight,0);
						degree = 90;
						break;
					case "North":
						movedirection = currentpositioncell + new Vector3(0,playerheight,-1.05f);
						degree = 180;
						break;
					default:
						break;
				}
			}

			// S mirrors W: each camera case uses the opposite offset and a yaw 180 degrees away.
			if(Input.GetKeyDown(KeyCode.S) || MobileInputs.MoveDown)
			{
				MobileInputs.MoveDown=false;
				canpresskey=false;
				anim.SetBool("Walking",true);
				switch (CameraMove.CameraDirection) 
				{
					case "South":
						movedirection = currentpositioncell + new Vector3(0,playerheight,-1.05f);
						degree = 180;
						break;
					case "East":
						movedirection = currentpositioncell + new Vector3(1.05f,playerheight,0);
						degree = 90;
						break;
					case "West":
						movedirection = currentpositioncell + new Vector3(-1.05f,playerheight,0);
						degree = -90;
						break;
					case "North":
						movedirection = currentpositioncell + new Vector3(0,playerheight,1.05f);
						degree = 0;
						break;
					default:
						break;
				}
			}

			// A and D use the perpendicular axis; under South, A steps along -x facing -90, and D
			// does the reverse.
			if(Input.GetKeyDown(KeyCode.A) || MobileInputs.MoveLeft)
			{
				MobileInputs.MoveLeft=false;
				canpresskey=false;
				anim.SetBool("Walking",true);
				switch (CameraMove.CameraDirection) 
				{
					case "South":
						movedirection = currentpositioncell + new Vector3(-1.05f,playerheight,0);
						degree = -90;
						break;
					case "East":
						movedirection = currentpositioncell + new Vector3(0,playerheight,-1.05f);
						degree = 180;
						break;
					case "West":
						movedirection = currentpositioncell + new Vector3(0,playerheight,1.05f);
						degree = 0;
						break;
					case "North":
						movedirection = currentpositioncell + new Vector3(1.05f,playerheight,0);
						degree = 90;
						break;
					default:
						break;
				}
			}

			if(Input.GetKeyDown(KeyCode.D) || MobileInputs.MoveRight)
			{
				MobileInputs.MoveRight=false;
				canpresskey=false;
				anim.SetBool("Walking",true);
				switch (CameraMove.CameraDirection) 
				{
					case "South":
						movedirection = currentpositioncell + new Vector3(1.05f,playerheight,0);
						degree = 90;
						break;
					case "East":
						movedirection = currentpositioncell + new Vector3(0,playerheight,1.05f);
						degree = 0;
						break;
					case "West":
						movedirection = currentpositioncell + new Vector3(0,playerheight,-1.05f);
						degree = 180;
						break;
					case "North":
						movedirection = currentpositioncell + new Vector3(-1.05f,playerheight,0);
						degree = -90;
						break;
					default:
						break;
				}
			}
		}

		// Falling needs no level-pass sound pending, no tile under the player, and an expired
		// grace period. Entering any tile before then sets grounded again and cancels the fall.
		if(!SoundMusic.boolsoundpasslevel && !grounded && Time.realtimeSinceStartup>ExitCellTime)
		{
			Fall();
		}
		else
		{
			// move toward that direction
			MoveTo(movedirection); 
			Lookat();
		}
	}
	
	/// <summary>
	/// Steps along the unit vector toward target. The speed is walkspeed times 1, 3, 3 or 2 for
	/// modes 0 to 3, and rocketspeed for mode 4; any other mode stops motion. With walkspeed 2 and
	/// a 0.02 s frame, a banana slide moves 0.12 units per frame.
	/// </summary>
	void MoveTo(Vector3 target)
	{
		Vector3 dir = (target - transform.position).normalized;
		switch(interaction)
		{
		case 0:
			transform.position += dir * walkspeed * Time.deltaTime;
			break;
		case 1:
			transform.position += dir * walkspeed * 3 * Time.deltaTime;
			break;
		case 2:
			transform.position += dir * walkspeed * 3 * Time.deltaTime;
			break;
		case 3:
			transform.position += dir * walkspeed * 2 * Time.deltaTime;
			break;
		case 4:
			transform.position += dir * rocketspeed * Time.deltaTime;
			break;
		default:
			break;
		}
		if (Vector3.Magnitude(target - transform.position) < Precission) // if close enough, snap to target
		{
			// Only a grounded arrival gives input back.
			if(grounded==true)
			{
				canpresskey=true;
			}
			transform.position = target;
		}
	}

	void Lookat()
	{
		// Each frame covers a fraction turnspeed*deltaTime of the remaining rotation, so the turn
		// slows as it nears degree.
		transform.rotation = Quaternion.Lerp(transform.rotation, Quaternion.Euler(0, degree, 0), Time.deltaTime * turnspeed);
	}

	/// <summary>
	/// Hands the body to gravity and locks input. Setting grounded back to true keeps Fall to one
	/// call per exit instead of one per frame.
	/// </summary>
	void Fall()
	{
		SoundMusic.boolsoundfall=true;
		anim.SetBool("Falling",true);
		canpresskey = false;
		rigidbody.isKinematic=false;
		rigidbody.useGravity=true;
		grounded=true;
	}

	void OnTriggerEnter (Collider other) 
	{
		if (other.gameObject.tag =="Cell")
		{
			// A plain cell becomes the base for the next move and restores walking speed.
			currentpositioncell=other.transform.position;
			grounded=true;
			interaction=0;
			anim.SetBool("Surfing",false);
			anim.SetBool("Walking",false);
			anim.SetBool("Deslizar",false);
		}

		if (other.gameObject.tag =="Banana")
		{
			SoundMusic.boolsoundbanana=true;
			// Continues straight on by the same step used to arrive: from cell (0,0,0) onto banana
			// (1,0,0) gives target (2,playerheight,0). Must run before currentpositioncell is overwritten.
			movedirection=other.transform.position+(other.transform.position-currentpositioncell)+new Vector3(0,playerheight,0);
			grounded=true;
			currentpositioncell=other.transform.position;
			interaction=1;
			anim.SetBool("Surfing",false);
			anim.SetBool("Walking",false);
			anim.SetBool("Deslizar",true);
		}

		if (other.gameObject.tag =="Elevator")
		{
			currentpositioncell=other.transform.position;
			grounded=true;
			interaction=0;
			// Wings go up when levelfrom is below levelto and down otherwise; OnTriggerExit clears
			// both.
			if (other.GetComponent<Elevator>().levelfrom-other.GetComponent<Elevator>().levelto <0)
			{
				anim.SetBool("UpAlas",true);
			}else
			{
				anim.SetBool("DownAlas",true);
			}
		}

		if(other.gameObject.tag =="Pickup")
		{
			SoundMusic.boolsoundpoint=true;
			// A Pickup without a Present component only plays the point sound.
			if(other.GetComponent<Present>())
			{
				other.GetComponent<Present>().PickMeUp();
			}
		}

		if (other.gameObject.tag =="River")
		{
			SoundMusic.boolsoundriver=true;
			// Same straight-on target as Banana, computed before currentpositioncell moves onto
			// the river tile.
			movedirection=other.transform.position+(other.transform.position-currentpositioncell)+new Vector3(0,playerheight,0);
			currentpositioncell=other.transform.position;
			grounded=true;
			interaction=2;
			anim.SetBool("Deslizar",false);
			anim.SetBool("Surfing",true);
		}

		if (other.gameObject.tag =="RiverCorner")
		{
			SoundMusic.boolsoundriver=true;
			// The corner redirects the flow: FlowX 1 and FlowZ 0 send the player one unit along +x
			// at twice walking speed.
			movedirection=other.transform.position+new Vector3(other.GetComponent<RiverCorner>().FlowX,playerheight,other.GetComponent<RiverCorner>().FlowZ);
			currentpositioncell=other.transform.position;
			grounded=true;
			interaction=3;
			anim.SetBool("Deslizar",false);
			anim.SetBool("Surfing",true);
		}

		if (other.gameObject.tag =="Enemy")
		{
			// The scene reloads after 1.5 s of real time, so the Die animation and the enemy sound
			// get to play first.
			StartCoroutine("DieAgainstEnemy");
			grounded=true;
			anim.SetBool("Die",true);
			SoundMusic.boolsoundenemy=true;
		}

		if (other.gameObject.tag =="Bottom")
		{
			// Reaching the bottom reloads the current scene at once.
			Application.LoadLevel(Application.loadedLevel);
		}

		if (other.gameObject.tag =="Exit")
		{
			currentpositioncell=other.transform.position;
			grounded=true;
			interaction=4;
			anim.SetBool("Surfing",false);
			anim.SetBool("Walking",false);
			anim.SetBool("Deslizar",false);

			// The exit works only when the collected count ContDreams, raised by Present.PickMeUp,
			// equals LevelVariables.score. The player then rises 20 units at rocketspeed while
			// NextLevel waits.
			if(LevelVariables.score==ScoreScript.ContDreams)
			{
				EndofLevel=true;
				movedirection = currentpositioncell + new Vector3(0,20f,0);
				// While this flag stays raised, Update does not call Fall during the climb.
				SoundMusic.boolsoundpasslevel=true;
				StartCoroutine("NextLevel");
			}
		}
			
	}

	void OnTriggerExit (Collider other) 
	{
		// if the player exits a cell then mark it not grounded and wait for timetofall
		if (other.gameObject.tag =="Cell")
		{
			ExitCellTime=Time.realtimeSinceStartup+timetofall;
			grounded=false;
		}

		if (other.gameObject.tag =="Elevator")
		{
			ExitCellTime=Time.realtimeSinceStartup+timetofall;
			grounded=false;
			anim.SetBool("UpAlas",false);
			anim.SetBool("DownAlas",false);
			anim.SetBool("Surfing",false);
			anim.SetBool("Deslizar",false);
		}

		if (other.gameObject.tag =="River")
		{
			ExitCellTime=Time.realtimeSinceStartup+timetofall;
			grounded=false;
		}

		if (other.gameObject.tag =="RiverCorner")
		{
			ExitCellTime=Time.realtimeSinceStartup+timetofall;
			grounded=false;
		}

		if (other.gameObject.tag =="Banana")
		{
			ExitCellTime=Time.realtimeSinceStartup+timetofall;
			grounded=false;
		}
	}

	/// <summary>
	/// Waits 3 s of real time, which Time.timeScale does not affect, then picks a scene by the
	/// current build index and stores a CurrentLevel one above that index. For example, index 2
	/// loads Level1 and stores 3, which UIManagerScript.ResumeGame later loads by index. Index 12
	/// goes to End without storing, and any other index only logs.
	/// </summary>
	IEnumerator NextLevel()
	{
		canpresskey = false;
		LoadLevelText.loadlevel=true;
		float pauseEndTime = Time.realtimeSinceStartup + 3f;
		while ( Time.realtimeSinceStartup < pauseEndTime)
		{
			yield return 0;
		}
		PlayerPrefs.SetInt("CameraLevelON",1);
		switch(Application.loadedLevel)
		{
		case 12:
			{
				Application.LoadLevel("End");
				break;
			}
		case 11:
			{
				Application.LoadLevel("Level10");
				PlayerPrefs.SetInt("CurrentLevel",12);
				break;
			}
		case 10:
			{
				Application.LoadLevel("Level9");
				PlayerPrefs.SetInt("CurrentLevel",11);
				break;
			}
		case 9:
			{
				Application.LoadLevel("Level8");
				PlayerPrefs.SetInt("CurrentLevel",10);
				break;
			}
		case 8:
			{
				Application.LoadLevel("Level7");
				PlayerPrefs.SetInt("CurrentLevel",9);
				break;
			}
		case 7:
			{
				Application.LoadLevel("Level6");
				PlayerPrefs.SetInt("CurrentLevel",8);
				break;
			}
		case 6:
			{
				Application.LoadLevel("Level5");
				PlayerPrefs.SetInt("CurrentLevel",7);
				break;
			}
		case 5:
			{
				Application.LoadLevel("Level4");
				PlayerPrefs.SetInt("CurrentLevel",6);
				break;
			}
		case 4:
			{
				Application.LoadLevel("Level3");
				PlayerPrefs.SetInt("CurrentLevel",5);
				break;
			}
		case 3:
			{
				Application.LoadLevel("Level2");
				PlayerPrefs.SetInt("CurrentLevel",4);
				break;
			}
		case 2:
			{
				Application.LoadLevel("Level1");
				PlayerPrefs.SetInt("CurrentLevel",3);
				break;	
			}
		case 1:
			{
				Application.LoadLevel("Tutorial");
				PlayerPrefs.SetInt("CurrentLevel",2);
				break;
			}
		default:
			{
				Debug.Log ("NO SUCH LEVEL");
				break;
			}
		}
	}

	IEnumerator DieAgainstEnemy()
	{
		float pauseEndTime = Time.realtimeSinceStartup + 1.5f;
		while ( Time.realtimeSinceStartup < pauseEndTime)
		{
			yield return 0;
		}
		Application.LoadLevel(Application.loadedLevel);
	}
}
