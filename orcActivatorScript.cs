/*
 * When the Player-tagged object enters this trigger, activates the assigned orc unless saved
 * Progress equals 3.
 */
using UnityEngine;

public class orcActivatorScript : MonoBehaviour {

	public GameObject orcMonster;
    

    void Start ()

	{
	}

	void Update ()

	{



	}

	 void OnTriggerEnter (Collider col) {

		if (col.gameObject.tag == "Player" && PlayerPrefs . GetInt ( "Progress" ) != 3 )

		{

		orcMonster.SetActive(true);

        

		}

    }	
}
