/*
 * Plain holder that groups a position, rotation and scale, set together by its constructor.
 */
using UnityEngine;

public class StoreTransform  {
		public Vector3 position;
		public Quaternion rotation;
		public Vector3 localScale;

		public StoreTransform(Vector3 p, Quaternion r, Vector3 s) {
				position = p;
				rotation = r;
				localScale = s;
		}

}
