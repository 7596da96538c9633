using UnityEngine;

public class SmoothCamera2D : MonoBehaviour {

	public Transform target;
	public float damping;
	public float dampTime = 0.15f;
	private Vector3 velocity = Vector3.zero;

	public Vector3 myinitialPos;
	// Use this for initialization

	
	void Start () {
		// Saved in Start so Reset_CameraPos can return here.
		myinitialPos = transform.position;
	}
	
	// Update is called once per frame
	void Update () {
	

	if (target)
        {
            Vector3 point = camera.WorldToViewportPoint(target.position);
            // The offset keeps the target 20% in from the left edge. A target at viewport x 0.5
            // moves the camera right by 0.3 of the view width.
            Vector3 delta = target.position - camera.ViewportToWorldPoint(new Vector3(0.2f, .0f, point.z));
            Vector3 destination = transform.position + delta;
            // Height is kept fixed, so the camera follows only horizontally.
            destination.y = transform.position.y;
			transform.position = Vector3.SmoothDamp (transform.position, destination, ref velocity, dampTime);
        }

	}
	/* When we touch again in play/retry scene,we called this func*/
	public void Reset_CameraPos()
	{
		transform.position = myinitialPos;
	}
}
