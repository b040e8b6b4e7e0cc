/*
 * Spins target when actionToRun is called, adding torque of size force about its local y axis as
 * an acceleration, so target mass does not change the result.
 */
using UnityEngine; 




[System.Serializable]

public class onTouchAction_motionAnimation : MonoBehaviour, IonTouchAction 

{ 

	public GameObject target; 

	private int devtoolsTrackerID; 

	public float force = 100; 

	private Vector3 vec = new Vector3(); 

	private int i = 1; 

	void Start() 

	{ 



	} 

	 

	public void actionToRun () 

	{ 

		vec.y = force;

		if (target != null) 

		{ 

			if (target.GetComponent<Rigidbody>() != null) 

				target.rigidbody.AddRelativeTorque(vec, ForceMode.Acceleration); 

		} 

	} 

} 
