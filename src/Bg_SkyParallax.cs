using UnityEngine;

public class Bg_SkyParallax : MonoBehaviour {

	float camPos;
	float speed;

	// Update is called once per frame
	void Update () {

		if (GameManger._instance_Gamemanger._playerController.isJumping) {

			// Scaled by deltaTime so the sky drifts left 2.5 units per second while jumping.
			transform.Translate (new Vector3 (-2.5f, 0, 0) * Time.deltaTime);

		}
	}
}
