/*
 * Keeps a camera framing two players: the rig eases toward their XZ midpoint and the camera moves
 * along local z to fit their spacing. Other scripts set shakeTime through the static instance to
 * add a fading jitter.
 */
using UnityEngine;

public class CameraController : MonoBehaviour
{
		public static CameraController instance;
		public Transform[] players;
		public Camera controlledCamera;

		public float zoomFactor = 1.0f;
		public float shakeTime;

		void Awake ()
		{
				instance = this;
		}
	   
		void Update ()
		{
				if (Input.GetKeyDown (KeyCode.R)) {
						Application.LoadLevel (0);
				}
				Vector3 middle = (players [0].position + players [1].position) / 2;
				transform.position = Vector3.Slerp (transform.position, new Vector3 (middle.x, transform.position.y, middle.z), Time.deltaTime * 1.5f);

				float dist = Vector2.Distance (new Vector2 (players [1].position.x, players [1].position.z), new Vector2 (players [0].position.x, players [0].position.z));
				// Solves the distance at which the horizontal view width equals the spacing; with
				// spacing 20, aspect 2 and a 60-degree FOV this is 20/2*0.5/0.577 ≈ 8.66, then
				// clamped up to 10.
				float cameraDistance = dist * zoomFactor / controlledCamera.aspect * 0.5f / Mathf.Tan (controlledCamera.fieldOfView * 0.5f * Mathf.Deg2Rad);
				controlledCamera.transform.localPosition = new Vector3 (0, 0, Mathf.Lerp (controlledCamera.transform.localPosition.z, Mathf.Clamp (cameraDistance, 10, 25), Time.deltaTime * 3)) + GetShakeOffset ();
		}

		Vector3 GetShakeOffset ()
		{
				if (shakeTime > Time.time) {
						// Jitter shrinks linearly as time runs out, up to 0.12 units with 0.2 s
						// left.
						return Random.insideUnitSphere * (shakeTime - Time.time) * 0.6f;
				}
				return Vector3.zero;
		}
}
