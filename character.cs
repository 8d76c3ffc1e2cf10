/*
 * Plays the idle clip, waits four seconds, then plays the roar clip once.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class character : MonoBehaviour
{
	/// <summary>
	/// Unity runs an IEnumerator Start as a coroutine, so the waits don't block the frame.
	/// </summary>
	public IEnumerator Start()
	{
		gameObject.GetComponent<Animation>().Play("creature1Idle");
		yield return new WaitForSeconds(4f);
		gameObject.GetComponent<Animation>().Play("creature1roar");
		yield return new WaitForSeconds(4f);
	}
}
