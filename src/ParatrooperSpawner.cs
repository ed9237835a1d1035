/*
 * Spawns paratroopers forever at random intervals and random positions at a fixed height.
 */
using UnityEngine;
using System.Collections;

public class ParatrooperSpawner : MonoBehaviour
{
		public GameObject paratrooper;
		public float spawnRateMax = 60;
		public float spawnRateMin = 10;
		public float spawnHeight = 10;
		public float spawnRange = 30;

		void Start ()
		{
				StartCoroutine (SpawnRandom ());
		}

		IEnumerator SpawnRandom ()
		{
				while (true) {
						yield return new WaitForSeconds (Random.Range (spawnRateMin, spawnRateMax));
						// X and z come from separate unit-circle samples, each within ±spawnRange;
						// the integer Range gives a yaw of 0 to 359.
						Instantiate (paratrooper, new Vector3 (Random.insideUnitCircle.x * spawnRange, spawnHeight, Random.insideUnitCircle.y * spawnRange), Quaternion.Euler (-90, Random.Range (0, 360), 0));
				}
		}
}
