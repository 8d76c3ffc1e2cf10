/*
 * When the Player-tagged object enters this trigger while saved Progress equals 3, activates seven
 * assigned orcs and a health object. At any other Progress value the trigger does nothing.
 */
using UnityEngine;
using System . Collections;

public class orcActivatorScriptL4 : MonoBehaviour {

    public GameObject orcMonster1;
    public GameObject orcMonster2;
    public GameObject orcMonster3;
    public GameObject orcMonster4;
    public GameObject orcMonster5;
    public GameObject orcMonster6;
    public GameObject orcMonster7;

    public GameObject health;



    void Start () {

    }

    void Update () {



    }

    void OnTriggerEnter ( Collider col ) {

        // Progress 3 is the value orcActivatorScript skips, so for any given value at most one of
        // the two scripts fires.
        if ( col . gameObject . tag == "Player" && PlayerPrefs . GetInt ( "Progress" ) == 3 ) {

            orcMonster1 . SetActive ( true );
            orcMonster2 . SetActive ( true );
            orcMonster3 . SetActive ( true );
            orcMonster4 . SetActive ( true );
            orcMonster5 . SetActive ( true );
            orcMonster6 . SetActive ( true );
            orcMonster7 . SetActive ( true );


            
            health . SetActive ( true );
        }

    }
}
