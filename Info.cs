/*
 * Types a fixed welcome story into a UI Text, appending one letter every 0.05 seconds from a
 * coroutine that Start launches.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class Info : MonoBehaviour {
    public Text txtStory;
    private string text;


    void Start () {
        text = "Welcome to the Angry Monster Shooting \n Survive Yourself by clearing all the levels There are fearful monster out there Kill them all and collect all the keys to get access to next level Collect 2 keys in each Level Survive Yourself! \n BEST OF LUCK !!!";
        StartCoroutine(Typing());
    }

    IEnumerator Typing()
    {
        foreach (char letter in text)
        {
            // Text already in the field stays in front of the story, because letters are appended.
            txtStory.text += letter;
            yield return new WaitForSeconds(0.05f);
        }
    }
}
