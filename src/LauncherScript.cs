/*
 * A drag-and-fling ball. Mouse down records the start. Dragging moves the object under the cursor,
 * clamped to circleRadius around the "Sphere Anchor" object. Release takes the unit vector from
 * the release point toward the anchor and locks further drags. After 2.5 seconds an impulse and a
 * spin are applied; every left-button release during that wait raises PowerTap by 0.34.
 * FixedUpdate separately raycasts along each step so fast movement does not pass through colliders
 * in layerMask.
 */
using UnityEngine;
using UnityEngine.InputSystem;
using System.Collections;

public class LauncherScript : MonoBehaviour 
{
	private bool LimitedelArco;
	private float minX, maxX, minY, maxY;
	private bool LaunchEnabled = true;

	private Vector3 InitialPosition;
	private Vector3 ReleasePosition;
	private Vector3 LaunchVector;
	private Vector3 BoundsArco;

	private Vector3 InitialScreenPosition; // Toma la posición inicial y la pasa por World to Screen
	private Vector3 ScreenOffset;
	private Vector3 curScreenPoint;
	private Vector3 CursorPosition;

	public float PowerTap = 1f;
	public float Magnet_Power = 1f;

	public LayerMask layerMask;
	public float circleRadius = .9f;
	public float skinWidth = .6f;
	
	private float minimumExtent;
	private float partialExtent;
	private float sqrMinimumExtent;
	private Vector3 previousPosition;
	private Rigidbody myRigidbody;

	IEnumerator Time_To_Charge(){
		yield return new WaitForSeconds (2.5f);
		// Example: three clicks during the wait give PowerTap 1 + 3 × 0.34 = 2.02, so with
		// Magnet_Power 1 the impulse is about 48.5.
		GetComponent<Rigidbody>().AddForce(LaunchVector * (24 * PowerTap * Magnet_Power), ForceMode.Impulse);
		// The spin sign follows the horizontal launch direction; a purely vertical launch gets no
		// torque.
		if (LaunchVector.x > 0) {
			GetComponent<Rigidbody>().AddTorque(Vector3.back * (2.8f * PowerTap), ForceMode.Impulse);
		}
		if (LaunchVector.x < 0) {
			GetComponent<Rigidbody>().AddTorque(Vector3.forward * (2.8f * PowerTap), ForceMode.Impulse);
		}
		Debug.Log (PowerTap);

	}

	void OnMouseDown () 
	{
		if(LaunchEnabled == true){
			InitialScreenPosition = Camera.main.WorldToScreenPoint (gameObject.transform.position); //El world punto al transform. Es convertido a pantalla. La cámara regirá esta conversión
			InitialPosition = transform.position;
			Debug.Log ("Guardo una posicion Inicial");
			Cursor.visible = false; //ESCONDE EL MOUSE, PARA SU VISIBLE ES = TRUE
			Debug.Log ("Se escondio el cursor");
		}
	}
	void OnMouseDrag () 
	{	
		if(LaunchEnabled == true){
			// Using the initial screen z keeps the object at its original depth from the camera
			// when the point is converted back to world space.
			Vector3 mousePosition = new Vector3(UnityEngine.InputSystem.Mouse.current.position.ReadValue().x, UnityEngine.InputSystem.Mouse.current.position.ReadValue().y,InitialScreenPosition.z);
			Vector3 objPosition = Camera.main.ScreenToWorldPoint (mousePosition);//el mousePosition es la misma posicion del mouse de la pantalla, convertida a unidades de mundo
			gameObject.transform.position = objPosition;
			Vector3 difference = objPosition - GameObject.Find("Sphere Anchor").transform.position;
			var distance = difference.magnitude;
			// Clamp example: anchor at origin, radius 0.9, cursor at (3, 0) puts the ball at (0.9,
			// 0).
			if(distance > circleRadius){
				transform.position = GameObject.Find("Sphere Anchor").transform.position  + difference / distance * circleRadius;
			} else {
				transform.position = objPosition;
			}
		}
	}
	void OnMouseUp() 
	{	
		if(LaunchEnabled == true){
			Cursor.visible = true; // Haz visible el cursor
			ReleasePosition = transform.position;
			Debug.Log ("Guardo una posicion Final");
			// The vector points from the release point back to the anchor, so pulling left fires
			// right.
			LaunchVector = GameObject.Find("Sphere Anchor").transform.position - ReleasePosition; //Trabaja un vector, y esto es una posición que genera un resultado
			LaunchVector.Normalize(); //Normalizado
			// Nothing here sets LaunchEnabled back to true, so each instance launches once.
			LaunchEnabled = false;
			Debug.Log(LaunchVector);
			StartCoroutine (Time_To_Charge());
		}
	}
	
	void Awake()
	{
		myRigidbody = GetComponent<Rigidbody>();
		previousPosition = myRigidbody.position;
		// The smallest collider extent sets the check threshold. Example: extent 0.5 with
		// skinWidth 0.6 gives partialExtent 0.2.
		minimumExtent = Mathf.Min(Mathf.Min(GetComponent<Collider>().bounds.extents.x, GetComponent<Collider>().bounds.extents.y), GetComponent<Collider>().bounds.extents.z);
		partialExtent = minimumExtent * (1.0f - skinWidth);
		sqrMinimumExtent = minimumExtent * minimumExtent;
	}
	void Start () 
	{
	}

	void FixedUpdate()
	{
		Vector3 movementThisStep = myRigidbody.position - previousPosition;
		float movementSqrMagnitude = movementThisStep.sqrMagnitude;
		
		// The ray check runs only when a step is longer than the smallest extent, that is, when
		// the body could skip past a surface.
		if (movementSqrMagnitude > sqrMinimumExtent)
		{
			float movementMagnitude = Mathf.Sqrt(movementSqrMagnitude);
			RaycastHit hitInfo;

			if (Physics.Raycast(previousPosition, movementThisStep, out hitInfo, movementMagnitude, layerMask.value))
			{
				// The body is pulled back along its path to partialExtent short of the hit point.
				myRigidbody.position = hitInfo.point - (movementThisStep / movementMagnitude) * partialExtent;
			}
		}
		
		previousPosition = myRigidbody.position;
	}

	void Update(){
		// Only releases after the launch is locked add power.
		if (LaunchEnabled == false && UnityEngine.InputSystem.Mouse.current.leftButton.wasReleasedThisFrame)
		{
			PowerTap = PowerTap + 0.34f;
		}	
	}
}
