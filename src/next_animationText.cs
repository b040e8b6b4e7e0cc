/*
 * Plays a looping typewriter effect on the attached TextMesh: each Update step shows one more
 * character of Text, and the wait coroutine holds _lock_ so only one step runs per delay.
 */
using UnityEngine;
using System;
using System.Collections;

public class next_animationText : MonoBehaviour
{
	public String Text;
	private bool _lock_;
	private String shownText;
	private int shownLength=0;
	private TextMesh textmesh;
	private GameObject next_recto;
	private GameObject next_verso;
	private GameObject twistPivot;

	void Start ()
	{
		textmesh= GetComponent<TextMesh>();
		next_recto= GameObject.Find("next_recto");
		next_verso= GameObject.Find("next_verso");
		twistPivot= GameObject.Find("twistPivot");
	}
	
	void Update ()
	{
		if(gameObject.activeSelf)
		{
			if(!_lock_)
			{
				// With Text "abc", steps show "", "a", "ab" and "abc". The next step has
				// shownLength 4, which clears the text and resets the count, so the cycle starts
				// again.
				if(shownLength <= Text.Length)
				{
					shownText= Text.Substring(0,shownLength);
				}
				else
				{
					shownText= String.Empty;
					shownLength=0;
				}
	
				if(shownLength == Text.Length)
				{
				// The full text stays for 1 second, and each partial text for 0.2 seconds.
				StartCoroutine(wait(1f));
				}
				else
				{
					StartCoroutine(wait(0.2f));
				}
				shownLength++;
				textmesh.text=shownText;
			}
		}
	}


	private IEnumerator wait(float sec)
	{
		_lock_=true;
		yield return new WaitForSeconds(sec);
		_lock_=false;
	}

	// Deactivating the object ends the wait coroutine before it clears the lock.
	void OnDisable ()
	{
		_lock_=false;
	}
}
