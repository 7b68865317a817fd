/*
 * Shows a swipe arrow for a quick-time event after first blocking that input for a set time.
 * StartQTE_ShowInput starts a coroutine that waits for the end of the frame and disables the given
 * input on player one's controller. It then waits DisableDurInSecs, lights the arrow matching the
 * input's button name and enables the input again. QTE_HideInput stops that coroutine if it is
 * still running, re-enables the last input it disabled and hides all four arrows.
 */
using UnityEngine;
using Custom.UFE;
using System.Collections;
using System.Collections.Generic;

public class QTE_ShowNextInput : MonoBehaviour
{
	public UISprite upSwipe = null;
	public UISprite downSwipe = null;
	public UISprite rightSwipe = null;
	public UISprite leftSwipe = null;

    private AbstractInputController objInputControllerP1 = null;
	private InputReferences objInputShown = null;

	private static Dictionary<string, int> dj;

	private Coroutine showInputRoutine = null;

	// Use this for initialization
	void Start () 
	{
		InitArrowSpriteHandles ();

		objInputControllerP1 = GameObject.Find("RalletecInputControllerPlayer1" ).GetComponent<RalletecInputControllerPlayer1> ();
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}




	void InitArrowSpriteHandles()
	{
		// Overwrites any sprites set in the Inspector. GameObject.Find only finds active objects,
		// so each named object must exist and be active when Start runs, or GetComponent is called
		// on null.
		upSwipe 	=  GameObject.Find ( "1Sprite_upSwipe" ).GetComponent<UISprite>();
		downSwipe 	=  GameObject.Find ( "1Sprite_downSwipe" ).GetComponent<UISprite>();
		rightSwipe 	=  GameObject.Find ( "1Sprite_rightSwipe" ).GetComponent<UISprite>();
		leftSwipe 	=  GameObject.Find ( "1Sprite_leftSwipe" ).GetComponent<UISprite>();

		upSwipe.gameObject.SetActive(false);
		downSwipe.gameObject.SetActive(false);
		rightSwipe.gameObject.SetActive(false);
		leftSwipe.gameObject.SetActive(false);
	}





	public void StartQTE_ShowInput( InputReferences inputRef, float DisableDurInSecs )
	{
		// A second call before the first finishes leaves the earlier coroutine running, and
		// QTE_HideInput can then stop only the latest one.
		showInputRoutine = StartCoroutine ( QTE_ShowInput ( inputRef,  DisableDurInSecs ) );
	}


	public IEnumerator QTE_ShowInput( InputReferences inputRef, float DisableDurInSecs  )
	{
		yield return new WaitForEndOfFrame ();
		
		objInputControllerP1.DisableInput (inputRef);
		objInputShown = inputRef;
		// WaitForSeconds uses scaled time, so a lowered Time.timeScale stretches the blocked
		// period.
		yield return new WaitForSeconds ( DisableDurInSecs );
		// A button name not listed here shows no arrow, but the input is still re-enabled.
		switch( inputRef.inputButtonName )
		{
		case  "P1Button2_SwipeLeft":
			leftSwipe.gameObject.SetActive(true);
			break;

		case  "P1Button3_SwipeRight":
			rightSwipe.gameObject.SetActive(true);
			break;

		case  "P1Button4_SwipeUp":
			upSwipe.gameObject.SetActive(true);
			break;

		case  "P1Button5_SwipeDown":
			downSwipe.gameObject.SetActive(true);
			break;
		}
		objInputControllerP1.EnableInput ( inputRef );
		
		yield return null;
	}



	public void QTE_HideInput()
	{
		if (showInputRoutine != null)
		{
			StopCoroutine (showInputRoutine);
			showInputRoutine = null;
		}

		objInputControllerP1.EnableInput( objInputShown );
		// hide all arrows
		upSwipe.gameObject.SetActive (false);
		downSwipe.gameObject.SetActive (false);
		rightSwipe.gameObject.SetActive (false);
		leftSwipe.gameObject.SetActive (false);
	}

}
