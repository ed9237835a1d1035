/*
 * Aims and fires a player's barrel. Update latches the fire button into a flag, and FixedUpdate
 * tilts the barrel, fires at most once per second, then clears the flag. Each shot spawns a
 * bullet, shakes the camera and plays sound and particles.
 */
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;
using UnityStandardAssets.Characters.ThirdPerson;

public class BarrelController : MonoBehaviour
{

		public AudioSource barrelSource;
		public ThirdPersonCharacter controller;
		public Transform firePoint;
		public GameObject bulletPrefab;
		public ParticleSystem particle;

		float timer;
		float v;
		bool fire;

		void Update ()
		{
				// OR-ing keeps a press made between physics steps until FixedUpdate consumes it.
				fire |= CrossPlatformInputManager.GetButtonDown (controller.playerID + "TankShot");
		}

		void FixedUpdate ()
		{
				v = CrossPlatformInputManager.GetAxis (controller.playerID + "SecondVertical");
				// Tilt stays between 65 and 90 degrees on local x; the axis value adds directly
				// each physics step.
				transform.localEulerAngles = new Vector3 (Mathf.Clamp (transform.localEulerAngles.x + v, 65, 90), transform.localEulerAngles.y, transform.localEulerAngles.z);

				if (fire && timer < Time.time) {
						CameraController.instance.shakeTime = Time.time + 0.2f;
						barrelSource.pitch = Random.Range (0.8f, 1.2f);
						barrelSource.Play ();
						// Sets a one-second cooldown checked on the next shot.
						timer = Time.time + 1;
						GameObject clone = Instantiate (bulletPrefab, firePoint.position, firePoint.rotation);
						clone.GetComponent<Rigidbody> ().AddRelativeForce (Vector3.forward * 10f, ForceMode.Impulse);

						particle.Play ();
				}
				// Cleared even when the cooldown blocked the shot, so presses aren't queued.
				fire = false;
		}
}
