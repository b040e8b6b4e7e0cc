/*
 * Starts one iTween motion on target each time actionToRun is called, which
 * onTouchAction_FOR_CAMERA does by name when a touch ray reaches a listed object holding this
 * script. motionType picks the iTween call, and only the Vector3 field of the same name is read;
 * the other five are ignored. Every motion shares motionDuration, delaiBeforeAnim and loopType.
 */
using UnityEngine; 




/// <summary> 

/// OT action_carrouselSpeed. 

/// Permet de déclencher une action de déplacement de l'objet cible 

/// </summary> 

[System.Serializable]

public class onTouchAction_carrouselSpeed : MonoBehaviour, IonTouchAction 

{ 

	public enum motionType_enum {moveTo,moveBy, rotateTo,rotateBy, scaleTo, scaleBy};

	public GameObject target; 

	/// <summary>
	/// Seconds iTween waits before starting the motion.
	/// </summary>
	public float delaiBeforeAnim = 0.0f; /**	delai avant que l'action soit differée en secondes */ 

	private iTween.LoopType loopType; 

	public motionType_enum motionType; 

	public float motionDuration = 10.0f; 

	public Vector3 moveTo = new Vector3(); 

	public Vector3 moveBy = new Vector3(); 

	public Vector3 rotateTo = new Vector3(); 

	public Vector3 rotateBy = new Vector3(); 

	public Vector3 scaleTo = new Vector3(); 

	public Vector3 scaleBy = new Vector3(); 



	void Start() 

	{ 



	} 



	public void actionToRun() // for the call to onTouchAction_FOR_CAMERA.cs 

	{ 

		devtools.appendMsg("ok");

		// A Unity object tests false when unassigned or destroyed, so nothing starts then.
		if (target) 

		{ 

			switch (motionType) 

			{ 

				case motionType_enum.moveTo: 

					// Example: moveTo = (0, 2, 0) with the default duration sends target to x 0, y
					// 2, z 0 over 10 seconds, wherever it started.
					iTween.MoveTo(target, iTween.Hash("x", moveTo.x, "y", moveTo.y, "z", moveTo.z, "time", motionDuration, "delay", delaiBeforeAnim, "looptype", loopType)); 

					break; 

				case motionType_enum.moveBy: 

					// Unlike MoveTo, the vector is an offset: moveBy = (1, 0, 0) shifts target one
					// unit along x from its current place.
					iTween.MoveBy(target, iTween.Hash("x", moveBy.x, "y", moveBy.y, "z", moveBy.z, "time", motionDuration, "delay", delaiBeforeAnim, "looptype", loopType)); 

					break; 

				case motionType_enum.rotateTo: 

					iTween.RotateTo(target, iTween.Hash("x", rotateTo.x, "y", rotateTo.y, "z", rotateTo.z, "time", motionDuration, "delay", delaiBeforeAnim, "looptype", loopType)); 

					break; 

				case motionType_enum.rotateBy: 

					iTween.RotateBy(target, iTween.Hash("x", rotateBy.x, "y", rotateBy.y, "z", rotateBy.z, "time", motionDuration, "delay", delaiBeforeAnim, "looptype", loopType)); 

					break; 

				case motionType_enum.scaleTo: 

					iTween.ScaleTo(target, iTween.Hash("x", scaleTo.x, "y", scaleTo.y, "z", scaleTo.z, "time", motionDuration, "delay", delaiBeforeAnim, "looptype", loopType)); 

					break; 

				case motionType_enum.scaleBy: 

					iTween.ScaleBy(target, iTween.Hash("x", scaleBy.x, "y", scaleBy.y, "z", scaleBy.z, "time", motionDuration, "delay", delaiBeforeAnim, "looptype", loopType)); 

					break; 

			} 

		} 

	} 

} 
