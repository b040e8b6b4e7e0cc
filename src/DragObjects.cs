using UnityEngine;

public class DragObjects : MonoBehaviour {

	public GUIText message;
	public static string text = "voir vraiment trop trop long comme texte";

	private Transform pickedObject; // The object picked by the mouse

	private Vector3 lastPlanePoint; // The last coordinate of the mouse on the
									// detectionPlanes
	private bool down; // Tells you when the mouse is pressed

	private Ray ray; // Ray from the mouse to the object
	private Vector3 planePoint;  // First intersection between the ray and the detection plane
	private int compteur;

	void Start () {

	}
	
	void Update () {
		// Define a plane whose normal is along the object up axis and whose
		// position holds the origin of the object
		Plane detectionPlane = new Plane(transform.up, transform.position);


		if (Input.GetMouseButtonDown(0))
		{
			down = true;

			// Create a ray to do a raycast
			Vector3 position = Input.mousePosition;
			Vector2 position2 = new Vector2(position.x, position.y);
			ray = Camera.main.ScreenPointToRay(position2);

			// Find the point of intersection between the ray and the plane
			float enter = 0.0f;
			// The return value is ignored. If the ray does not meet the plane in front of the
			// camera, enter is zero or negative, so planePoint lies at or behind the ray origin.
			detectionPlane.Raycast(ray, out enter);
			planePoint = ray.GetPoint(enter);

			// do a raycast
			RaycastHit hit = new RaycastHit();

            // debug of the touch if we have an object on the screen
            devtools.appendMsg("object touched : ");

			// Only colliders within 1000 units of the camera can be picked.
			if (Physics.Raycast(ray, out hit, 1000))
			{
                devtools.appendMsg("object touched : " + hit.collider.gameObject.name);

				// Define the picked object
				pickedObject = hit.transform;
				lastPlanePoint = planePoint;
			}

			else //no object picked
			{
				pickedObject = null;
			}
		}


		if (Input.GetMouseButtonUp(0))
		{
			down = false;
			pickedObject = null;
		}

		// Drag the object
		if (down && pickedObject != null)  
		{
			ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			float enter = 0.0f;
			detectionPlane.Raycast(ray, out enter);
			planePoint = ray.GetPoint(enter);

			// Moves the object by the change in the plane point, then records that point so each
			// frame adds only the new offset.
			pickedObject.position += planePoint - lastPlanePoint;

			lastPlanePoint = planePoint;
		}
	}

	public object test(params Object[] list)
	{
		string test = "essai réussi mais avec difficultés !";
		return test;
	}
}
