using UnityEngine;

public class lookAt : MonoBehaviour {

	Transform[] children;
	Vector3 lookat_vec = new Vector3();
	
	void  Update () 
	{
		// non optimized: we wantg the object to slowly wander around to slighlty change the repere anf sim 3d images
		
		// the object is the mirrored parent but the right axis is select to look driectly an the child
		
	lookat_vec = this.transform.position;
	// The point sits straight above the object, so only its up axis turns; a close point would
	// make the rotation jitter.
	lookat_vec.y = 1000f + this.transform.position.y; // the 1000 is totally arbitrary; it's to have a distal and equivalent  point and not and abcurdly close one which would give gleitching
	this.transform.LookAt(lookat_vec);

	}
}
