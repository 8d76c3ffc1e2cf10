/*
 * Drives a monster that holds a pose at first, then chases the Player-tagged object and drains the
 * shared "Health" float in PlayerPrefs while close. Each frame after the start delay, Update
 * either turns and walks toward the player or, within 2 units, sets the animator flags to attack
 * and subtracts health. finalDead switches it to the hurt animation.
 */
using UnityEngine;

public class monsterFinal : MonoBehaviour {

    Animator anim;

    Transform player;

    float distance;

    float health;

    AudioSource audio;

    private float rotSpeed = 1.0f;

    private float movSpeed = 1.5f;

    private int time;


	void Start ()
{

player = GameObject.FindGameObjectWithTag ( "Player" ).transform;
anim = GetComponent<Animator>();
health = PlayerPrefs.GetFloat ( "Health");
audio = GetComponent<AudioSource> ();

anim.SetBool ( "pose" , true );

        // time starts at 0, so this makes it 5; the monster waits until Time.time, counted from
        // game start, passes 5 seconds.
        time = time + 5;

    }
	

	void Update ()
{
distance = Vector3 . Distance ( player . position , transform . position );

        
        
        
            if ( time < Time.time) {
                anim . SetBool ( "pose" , false );

                anim . SetBool ( "run" , true );

                if ( distance < 2.0f ) {

                    finalAttack ();


                    // Subtracts 1.5 every frame the player stays within range, so the loss per
                    // second rises with frame rate.
                    health = PlayerPrefs . GetFloat ( "Health" ) - 1.5f;

                    PlayerPrefs . SetFloat ( "Health" , health );

                }
                else {

                    // Slerp by rotSpeed times deltaTime turns it only part of the way toward the
                    // player each frame.
                    transform . rotation = Quaternion . Slerp ( transform . rotation , Quaternion . LookRotation ( player . position - transform . position ) , rotSpeed * Time . deltaTime );


                    health = PlayerPrefs . GetFloat ( "Health" );

                    transform . position += transform . forward * movSpeed * Time . deltaTime;

                    anim . SetBool ( "pose" , false );

            		anim.SetBool("run" , true);
           			anim.SetBool("attack", false);
           		
        }
    }
  }

void OnCollisionEnter(Collision col){

     
    }


    public void finalDead() {

        Debug . Log ( "Monster Dead Function" );
        transform . position += transform . forward * 0.01f * Time.deltaTime;
        
        anim.SetBool("attack", false);
        anim.SetBool("hurt", true);
      
    }

    void finalAttack()
    {
        Debug.Log("Attacking Now");
        anim.SetBool("run", false);
        anim.SetBool("attack", true);
    }
}
