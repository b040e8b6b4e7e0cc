/*
 * Drags the scene object named "teapot" with the left mouse button or a touch. Start finds the
 * object and records its position; while the button is held, Update offsets that starting position
 * by the pointer's travel from where the press began. The Anim button switches to rotation mode,
 * where drag distance sets the spin speed and the mouse axes turn the object every frame.
 */
using UnityEngine;

public class slide : MonoBehaviour
{
	public float speedRatio = 1;
	private float deltatime;
	private bool actionHasJustBegun = true;
	private Vector3 firstPos;
	private Vector3 deltaPos;
	private Vector3 teapotOldPos;
	private float x;
	private float y;
	private float z;
	private bool actionTriggered;
	private bool rotationOn;	// anim
	private float rotationSpeed = 10; // anim

	private GameObject teapot;
	
	void Start()
	{
		deltatime = Time.deltaTime;
		teapot = GameObject.Find("teapot");
		y = teapot.transform.position.y;
		// Taken once, so every drag offsets from the starting position, not from where the last
		// drag left the object.
		teapotOldPos = teapot.transform.position;
	}
	
	void Update()
	{
		//			mouse actions						//
		if (Input.GetMouseButtonDown(0)) 
		{
			actionTriggered = true;
			actionHasJustBegun = true;
			devtools.tracksVariable ("mouse DOWN"); 
		}
		if (Input.GetMouseButtonUp(0)) 
		{
			actionTriggered = false;
			devtools.tracksVariable ("mouse UP"); 
		}
		
		
		//			process								//
		if (actionTriggered)
		{
			if (actionHasJustBegun)
			{
				actionHasJustBegun = false;
				deltatime = Time.deltaTime;
				
				firstPos = Input.mousePosition;
			}
			else
			{
				deltatime = Time.deltaTime - deltatime;
				// First minus current: press at (100, 100) and move to (80, 130) gives (20, -30);
				// with speedRatio 1 the object lands at start + (20, 0, -30).
				deltaPos = firstPos - Input.mousePosition;
				if (rotationOn) 
				{
					rotationSpeed = deltaPos.magnitude; 
					Debug.Log(Input.GetAxis("Mouse X") + " - " + Input.GetAxisRaw("Mouse X")); 
				}
				else 
				{
					// Mathf.Pow of a negative base with a fractional exponent gives NaN, so the
					// absolute value is raised and the sign is put back.
					if (deltaPos.y < 0)
						z = -Mathf.Pow(Mathf.Abs(deltaPos.y),speedRatio);
					else
						z = Mathf.Pow(Mathf.Abs(deltaPos.y),speedRatio);
					if (deltaPos.x < 0)
						x = -Mathf.Pow(Mathf.Abs(deltaPos.x),speedRatio);
					else
						x = Mathf.Pow(Mathf.Abs(deltaPos.x),speedRatio);
					// Screen y maps to world z; the teapot keeps its starting height y.
					deltaPos = new Vector3 (x,0,z);
					Debug.Log(deltaPos);
					teapot.transform.position = teapotOldPos + deltaPos; 
				}
			}
		}
		if (rotationOn) 
		{
			// Runs even when no button is held, following the mouse axes.
			teapot.transform.Rotate(new Vector3(Input.GetAxis("Mouse X"), Input.GetAxis("Mouse Y"), 0) * rotationSpeed); 
		}
	}
	
	void OnGUI()
	{ 
		if (GUI.Button (new Rect (600, Screen.height - 50, 100, 20), "Anim")) 
		{ 
			// Leaving rotation mode resets the speed to 1.
			rotationOn = !rotationOn;
			if (!rotationOn)
				rotationSpeed = 1; 
		} 
	}
}
