/*
 * Polls the static next_rotationInterface.rotationStatus every frame and acts only when it
 * changes, stepping through changeDone. The first change into WIP toggles
 * randomCharacter.stopCounting, and the second sets leftTime to 30 and points to 0. A later change
 * into normal toggles stopCounting back and returns to step 0.
 */
using UnityEngine;

public class stopCountingBecauseRotationInterface : MonoBehaviour {

	private int changeDone;
	private next_rotationInterface.rotationStatus_enum oldStatus;

	// Use this for initialization
	void Start ()
	{
		oldStatus= next_rotationInterface.rotationStatus_enum.notOperating;
	}
	
	// Update is called once per frame
	void Update ()
	{
		if(next_rotationInterface.rotationStatus != oldStatus && next_rotationInterface.rotationStatus == next_rotationInterface.rotationStatus_enum.WIP)
		{
			switch(changeDone)
			{
			case 0:
				randomCharacter.stopCounting= !randomCharacter.stopCounting;
				changeDone= 1;
				break;
			case 1:
				randomCharacter.leftTime= 30;
				randomCharacter.points= 0;
				changeDone= 2;
				break;
			}
		}
		if(changeDone == 2 && next_rotationInterface.rotationStatus != oldStatus && next_rotationInterface.rotationStatus == next_rotationInterface.rotationStatus_enum.normal)
		{
			randomCharacter.stopCounting= !randomCharacter.stopCounting;
			changeDone= 0;
			oldStatus= next_rotationInterface.rotationStatus_enum.WIP;
		}
		// Storing the status each frame makes the checks above fire once per transition, not on
		// every frame the status holds.
		oldStatus= next_rotationInterface.rotationStatus;
	}
}
