using UnityEngine;

public static class ColliderManager
{
	// Every 3D collider in the object tree, inactive children included.
	public static void EnableAll3DColliders(Transform root, bool enable)
	{
		foreach (Collider collider in root.GetComponentsInChildren<Collider>(true))
		{
			collider.enabled = enable;
		}
	}
}
