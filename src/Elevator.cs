/*
 * Moves this platform vertically between two levels, each a multiple of
 * LevelVariables.levelheight, carrying the player along. OnTriggerEnter records the player and
 * sets move; Update then steps the platform each frame, keeps the player playerheight above it,
 * blocks key input and sets LevelVariables.changeLevel during the ride. On arrival it snaps to the
 * target height, updates LevelVariables.LevelActual and the player's cell fields, and swaps
 * levelfrom and levelto so the next ride goes back.
 */
using UnityEngine;


public class Elevator : MonoBehaviour
{
    private GameObject Player;
    private Animator anim;
    /// <summary>
    /// Temporary holder used only to swap levelfrom and levelto on arrival.
    /// </summary>
    private int levelaux;
    public bool move;
    public int levelfrom;
    public int levelto;
    public float speed;
    /// <summary>
    /// Remaining rides: above 1, every entry rides without a decrement; at 1, the entry rides and
    /// drops it to 0; at 0 or below, entries only decrement it further.
    /// </summary>
    public int MovesCounter;
    // Start is called before the first frame update
    void Start()
    {
        this.anim = GetComponent<Animator>();

    }

    // Update is called once per frame
    void Update()
    {
        UpdateMovement();
    }

    private void UpdateMovement()
    {
        if(move)
        {
            // A positive difference means going up; zero or negative takes the downward branch,
            // whose else arm also handles already being at the target.
            if(levelto - levelfrom > 0)
            {
                if(transform.position.y < levelto * LevelVariables.levelheight)
                {
                    transform.position += Vector3.up * Time.deltaTime * speed;
                    Player.transform.position = transform.position + new Vector3(0, Player.GetComponent<PlayerControl>().playerheight, 0);
                    Player.GetComponent<PlayerControl>().canpresskey = false;
                    LevelVariables.changeLevel = true;
                    this.anim.SetBool("ElevatorFly",true);
                }
                else 
                {
                    // Snaps because per-frame steps of deltaTime times speed can overshoot; for
                    // example, levelto 2 with levelheight 3 stops exactly at y 6.
                    transform.position = new Vector3(transform.position.x, levelto * LevelVariables.levelheight, transform.position.z);
                    Player.transform.position = transform.position + new Vector3(0, Player.GetComponent<PlayerControl>().playerheight, 0);
                    LevelVariables.LevelActual = levelto;
                    Player.GetComponent<PlayerControl>().currentpositioncell = transform.position;
                    Player.GetComponent<PlayerControl>().movedirection = Player.transform.position;
                    move = false;
                    // Swapping makes the next ride go back, so a ride from 0 to 2 becomes one from
                    // 2 to 0.
                    levelaux = levelfrom;
                    levelfrom = levelto;
                    levelto = levelaux;
                    Player.GetComponent<PlayerControl>().canpresskey = true;
                    LevelVariables.changeLevel = false;
                    this.anim.SetBool("ElevatorFly",false);
                }

                
            }else if(transform.position.y > levelto * LevelVariables.levelheight)
            {
                transform.position -= Vector3.up * Time.deltaTime * speed;
                Player.transform.position = transform.position + new Vector3(0, Player.GetComponent<PlayerControl>().playerheight, 0);
                Player.GetComponent<PlayerControl>().canpresskey = false;
                LevelVariables.changeLevel = true;
                this.anim.SetBool("ElevatorFly",true);
            }
            else
            {
                transform.position = new Vector3(transform.position.x, levelto * LevelVariables.levelheight, transform.position.z);
                Player.transform.position = transform.position + new Vector3(0, Player.GetComponent<PlayerControl>().playerheight, 0);
                LevelVariables.LevelActual = levelto;
                Player.GetComponent<PlayerControl>().currentpositioncell = transform.position;
                Player.GetComponent<PlayerControl>().movedirection = Player.transform.position;
                move = false;
                levelaux = levelto;
                levelto = levelfrom;
                levelfrom = levelaux;
                Player.GetComponent<PlayerControl>().canpresskey = true;
                LevelVariables.changeLevel = false;
                this.anim.SetBool("ElevatorFly",false);
                
            }
         }
        

        

    }

    //Cuando algo entre en el cubo
    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Player")
        {
            // UpdateMovement reads Player, so it must be set here before move becomes true.
            Player = other.gameObject;
            if (MovesCounter > 1)
            {
                move = true;
                
                
            }else{
                if(MovesCounter == 1)
                {
                    move = true;
                   
                }
                MovesCounter--;
            }
            
        }
    }
}
