/*
 * Makes a small monster chase the Player-tagged object and, once within 2 units, play its attack
 * animation while draining the shared "Health" float in PlayerPrefs. Update chooses between
 * attacking and walking every frame. MonsterDead plays the damage and death animations and
 * destroys the object 2.5 seconds later.
 */
using UnityEngine;

public class smallMonster : MonoBehaviour {

    Animator anim;

    Transform player;

    float distance;

    float health;

    AudioSource audio;

    private float rotSpeed = 1.0f;

    private float movSpeed = 1.5f;

    #region Init.
    void Start ()
{

// Throws in Start if no object carries the Player tag, since its transform is read at once.
player = GameObject.FindGameObjectWithTag ( "Player" ).transform;
anim = GetComponent<Animator>();

health = PlayerPrefs . GetFloat ( "Health" );

        audio = GetComponent<AudioSource>();

    }

#endregion

    #region Update

	void Update ()
{
        distance = Vector3.Distance(player.position, transform.position);

		if (distance < 2.0f) {

			Attack();
			// Takes 0.05 per frame in range; at 60 frames per second that is 3 health each second.
			health = PlayerPrefs.GetFloat("Health") - 0.05f;
		 	PlayerPrefs.SetFloat("Health", health);

		} else {
			
		transform.rotation = Quaternion.Slerp (transform.rotation , Quaternion . LookRotation ( player.position - transform.position) , rotSpeed * Time.deltaTime);
			health = PlayerPrefs.GetFloat ( "Health" );
            // Moves along its own forward at 1.5 units per second, so it advances while still
            // turning.
            transform.position += transform.forward * movSpeed * Time.deltaTime;

            anim.SetBool("M_Attack" , false );

            anim.SetBool("M_Walk" , true );
		}
	}

    #endregion

    #region Collision Part

    void OnCollisionEnter(Collision col) {

       Debug . Log ( "Coming" );

       // Bullet hits are only logged; no damage is applied here.
       if (col.collider.tag == "Bullet" ) {

            Debug . Log ( "Bullet Colliding");
        }
    }

    #endregion

    #region When Monster Dies.
    public void MonsterDead() {

        Debug . Log ( "Monster Dead Function" );
        transform . position += transform . forward * 0.00f * Time.deltaTime;
        anim.SetBool("M_Walk", false);
        anim.SetBool("M_Attack", false);
        anim.SetBool("M_Damage", true);
        anim.SetBool("M_Die", true);
        // Destruction waits 2.5 seconds, so the animator flags set above have time to play first.
        Destroy(gameObject, 2.5f);
    }

    #endregion

    #region Attack
    void Attack()
    {
        Debug.Log("Attacking Now");


        anim.SetBool("M_Attack", true);
        anim.SetBool("M_Walk", false);
    }

    #endregion
}
