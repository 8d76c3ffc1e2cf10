/*
 * Enables the objects for the current level from the saved integer "Progress" when the scene
 * starts. Progress 0 to 3 activates the pair of keys at indices 2p and 2p+1. Values 4 and 6
 * through 10 activate both doors. Any other value, including 5, activates nothing.
 */
using UnityEngine;


public class keyactivator : MonoBehaviour {

    public GameObject[] keys;
    public GameObject door1;
    public GameObject door2;

    

    void Start () {
        
        // GetInt returns 0 when "Progress" was never saved, so a new game shows keys 0 and 1.
        if ( PlayerPrefs . GetInt ( "Progress" ) == 0 ) {
            keys [ 0 ] . SetActive ( true );
            keys [ 1 ] . SetActive ( true );
        }
        if ( PlayerPrefs . GetInt ( "Progress" ) == 1 ) {
            keys [ 2 ] . SetActive ( true );
            keys [ 3 ] . SetActive ( true );
        }

        if ( PlayerPrefs . GetInt ( "Progress" ) == 2 ) {
            keys [ 4 ] . SetActive ( true );
            keys [ 5 ] . SetActive ( true );
        }

        if ( PlayerPrefs . GetInt ( "Progress" ) == 3 ) {
            // Progress 3 needs at least eight entries in keys, or the indexing throws.
            keys [ 6 ] . SetActive ( true );
            keys [ 7 ] . SetActive ( true );
        }


        // From this value on no keys appear; only the two doors are enabled.
        if ( PlayerPrefs . GetInt ( "Progress" ) == 4 ) {

            door1 . SetActive ( true );
            door2 . SetActive ( true );
        }

        if ( PlayerPrefs . GetInt ( "Progress" ) == 6 ) {

            door1 . SetActive ( true );
            door2 . SetActive ( true );
        }

        if ( PlayerPrefs . GetInt ( "Progress" ) == 7 ) {

            door1 . SetActive ( true );
            door2 . SetActive ( true );
        }

        if ( PlayerPrefs . GetInt ( "Progress" ) == 8 ) {

            door1 . SetActive ( true );
            door2 . SetActive ( true );
        }

        if ( PlayerPrefs . GetInt ( "Progress" ) == 9 ) {

            door1 . SetActive ( true );
            door2 . SetActive ( true );
        }

        if ( PlayerPrefs . GetInt ( "Progress" ) == 10 ) {

            door1 . SetActive ( true );
            door2 . SetActive ( true );
        }
    }

    void Update () {
    
    }
}
