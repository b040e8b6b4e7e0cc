/*
 * Rotates a configured set of objects to local target angles when the touch action fires, and
 * publishes progress through the static rotationStatus, which other scripts poll. actionToRun sets
 * the status to WIP and starts one wait coroutine per object. Each coroutine sets _lock_ at once,
 * switches the status to its object's statusAfterAnimation after secBeforeChangingStatus, and
 * releases the lock later.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class next_rotationInterface : MonoBehaviour, IonTouchAction {

	public enum rotationStatus_enum{notOperating, WIP, upsideDown, normal, standBy}
	public static rotationStatus_enum rotationStatus;
	private bool _lock_;
	private bool firstWaitingPassed;

	[System.Serializable]
	public class objectToRotate_class
	{
		public GameObject gameobject;
		public rotationStatus_enum statusAfterAnimation;
		public Vector3 rotationTarget = new Vector3();
	}
	public List<objectToRotate_class> objectsToRotate = new List<objectToRotate_class>();

	public float totalSecBeforeUnlocking= 2f;
	public float secBeforeChangingStatus= 1.6f;
	private float duration = 2;

	void Start ()
	{	

	}
	
	void Update ()
	{


	}

	/// <summary>
	/// Called through IonTouchAction; touches that arrive while _lock_ is set do nothing.
	/// </summary>
	public void actionToRun()
	{
		if(!_lock_)
		{
			rotationStatus= rotationStatus_enum.WIP;


			foreach(objectToRotate_class ele in objectsToRotate)
			{
				// Zeroing the velocities and making the body kinematic keeps physics from moving
				// the object while iTween turns it.
				if(ele.gameobject.GetComponent<Rigidbody>() != null)
				{
					ele.gameobject.GetComponent<Rigidbody>().velocity = Vector3.zero;
					ele.gameobject.GetComponent<Rigidbody>().angularVelocity = Vector3.zero;
					ele.gameobject.GetComponent<Rigidbody>().isKinematic = true;
				}
				iTween.RotateTo(ele.gameobject, iTween.Hash("rotation", ele.rotationTarget, "islocal", true, "time", totalSecBeforeUnlocking, "easetype", iTween.EaseType.easeInCirc, "looptype", iTween.LoopType.none));
				StartCoroutine(wait(secBeforeChangingStatus, ele.statusAfterAnimation,totalSecBeforeUnlocking));
			}

			firstWaitingPassed=false;
		}
	}


	private IEnumerator wait(float secBeforeChangingStatus, rotationStatus_enum newRotationStatus, float totalSecBeforeUnlocking)
	{
		_lock_=true;
		yield return new WaitForSeconds(secBeforeChangingStatus);
		rotationStatus= newRotationStatus;
		// With the defaults 1.6 and 2, the lock clears 0.4 seconds after the status change, 2
		// seconds in all, which is when the rotation ends. If the first delay is larger, say 3
		// against 2, the absolute value still waits 1 more second.
		yield return new WaitForSeconds(Mathf.Abs(totalSecBeforeUnlocking-secBeforeChangingStatus));
		_lock_=false;
	}



}
