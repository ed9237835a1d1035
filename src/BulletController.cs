/*
 * Bullet flight and impact. While flying, the bullet turns to face its velocity. On its first
 * collision, it pushes nearby rigidbodies, hides and freezes itself, moves to the impact point and
 * plays the explosion, then destroys itself after three seconds.
 */
using UnityEngine;

public class BulletController : MonoBehaviour
{

		public ParticleSystem explosion;
		Quaternion lastRotation;
		public AudioSource sound;
		public ParticleSystem trail;
		bool hit;

		void LateUpdate ()
		{
				if (!hit) {
						transform.rotation = Quaternion.LookRotation (GetComponent<Rigidbody> ().velocity);
				}
				// Saved every frame so the pre-impact facing can be restored after the collision.
				lastRotation = transform.rotation;
		}

		void OnCollisionEnter (Collision collision)
		{
				Debug.Log ("Shit hit: " + collision.collider.gameObject.name);
				hit = true;
				CameraController.instance.shakeTime = Time.time + 0.2f;
				trail.Stop ();
				sound.pitch = Random.Range (0.8f, 1.2f);
				sound.Play ();
				// Everything within 3 units of the first contact point is affected.
				Collider[] cs = Physics.OverlapSphere (collision.contacts [0].point, 3);
				foreach (Collider c in cs) {
						Rigidbody r = c.GetComponent<Rigidbody> ();
						if (r != null) {
								if (r.gameObject.tag == "Player") {
										Debug.Log ("Tank hit!");
										r.freezeRotation = false;
										r.gameObject.SendMessage ("DisableTemporary", SendMessageOptions.DontRequireReceiver);
										// Players get half the force, from a point one unit back
										// along the flight direction and 0.2 below, with rotation
										// unfrozen.
										r.AddExplosionForce (400, collision.contacts [0].point - transform.forward + Vector3.down * 0.2f, 1.5f);
								} else {
										r.AddExplosionForce (800, collision.contacts [0].point, 1.5f);
								}

						}
				}

				GetComponent<MeshRenderer> ().enabled = false;
				GetComponent<Rigidbody> ().velocity = Vector3.zero;
				GetComponent<Rigidbody> ().angularVelocity = Vector3.zero;
				GetComponent<Rigidbody> ().isKinematic = true;
				GetComponent<BoxCollider> ().enabled = false;
				transform.rotation = lastRotation;
				// Delay lets the sound and explosion particles finish.
				Destroy (gameObject, 3);
				// Moved one unit out along the surface normal and 0.5 down from the contact.
				transform.position = collision.contacts [0].point + collision.contacts [0].normal + Vector3.down * 0.5f;
				explosion.Play ();
		}
}
