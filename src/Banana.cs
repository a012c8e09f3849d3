/*
 * Sets the Animator's "Chof" bool true while an object tagged Player is inside this object's
 * trigger collider, and false once it leaves; the Animator is fetched in Start.
 */
using UnityEngine;

public class Banana : MonoBehaviour
{  

    private Animator anim;
    void Start()
    {
        this.anim = GetComponent<Animator>();

    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Player")
        {
            this.anim.SetBool("Chof",true);
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.gameObject.tag == "Player")
        {
            this.anim.SetBool("Chof",false);
        }
    }
}
