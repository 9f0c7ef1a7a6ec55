using UnityEngine;

/// <summary>
/// Change one axis of a transform and keep the other two; a new vector must be assigned because
/// position is a struct value.
/// </summary>
public static class TransformExtensions {
	public static void SetPosX(this Transform transform, float x) {
		transform.position = new Vector3(x, transform.position.y, transform.position.z);
	}

	public static void AddLocalPosX(this Transform transform, float x) {
		transform.localPosition = new Vector3(transform.localPosition.x + x, transform.localPosition.y, transform.localPosition.z);
	}
}
