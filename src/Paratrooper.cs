/*
 * Drops a paratrooper until something lies just below it, then releases the child as a free
 * rigidbody.
 */
using UnityEngine;

public class Paratrooper : MonoBehaviour
{
		public Transform child;

		void Update ()
		{
				Vector3 origin = transform.position + Vector3.down * 2;
				Ray ray = new Ray (origin, Vector3.down * 0.5f);
				// Hits only within 0.1 units of a point 2 below the transform.
				if (Physics.Raycast (ray, 0.1f)) {
						child.gameObject.AddComponent<Rigidbody> ();
						child.SetParent (null);
						Destroy (child.gameObject, 30);
						Destroy (gameObject);
				}
		}
}
