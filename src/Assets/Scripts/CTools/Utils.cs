using UnityEngine;

public class Utils {
	// scale vector with the given components (the old one is replaced)
	public static Vector3 changeScale(Vector3 scale, float x, float y, float z) {
		return new Vector3(x, y, z);
	}
}
