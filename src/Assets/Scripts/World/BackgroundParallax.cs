/*
 * Moves background layers with the tracked camera's frame-to-frame movement and foreground layers
 * against it, each by its own factor. The tracked transform, the last camera position and the
 * baseline flag are static, so every instance shares them. Awake clears the flag, so the first
 * LateUpdate after it only records a position.
 */
using UnityEngine;

// On the world object: moves the background layers with a part of the camera's movement (far away)
// and the foreground layers against it (close by).
public class BackgroundParallax : MonoBehaviour
{
	public static Transform mainCamera;
	public static Vector3 previousCamPos;
	public static bool startParallaxDefined;

	public Transform[] backgrounds;
	public float[] backgroundScales;
	public Transform[] foregrounds;
	public float[] foregroundScales;
	public bool isUnloading;

	void Awake()
	{
		startParallaxDefined = false;
	}

	void Start()
	{
		if (!mainCamera && Camera.main)
		{
			Transform cameraTransform = Camera.main.transform;
			// The camera's parent is tracked when it has one.
			mainCamera = cameraTransform.parent ? cameraTransform.parent : cameraTransform;
		}
	}

	void LateUpdate()
	{
		if (isUnloading || !mainCamera)
		{
			return;
		}
		if (!startParallaxDefined)
		{
			previousCamPos = mainCamera.position;
			startParallaxDefined = true;
			return;
		}
		Vector3 cameraMovement = mainCamera.position - previousCamPos;
		MoveLayers(backgrounds, backgroundScales, cameraMovement, 1f);
		MoveLayers(foregrounds, foregroundScales, cameraMovement, -1f);
		previousCamPos = mainCamera.position;
	}

	void MoveLayers(Transform[] layers, float[] scales, Vector3 cameraMovement, float direction)
	{
		if (layers == null)
		{
			return;
		}
		for (int i = 0; i < layers.Length; i++)
		{
			if (layers[i])
			{
				// A factor of 0.5 and a camera move of 2 to the right moves a background 1 right
				// and a foreground 1 left; scales needs at least as many entries as layers.
				float scale = scales[i] * direction;
				layers[i].position += new Vector3(cameraMovement.x * scale, cameraMovement.y * scale, 0f);
			}
		}
	}

	public void UnloadBackgrounds()
	{
		DestroyLayers(backgrounds);
		backgrounds = null;
	}

	public void UnloadForegrounds()
	{
		DestroyLayers(foregrounds);
		foregrounds = null;
	}

	void DestroyLayers(Transform[] layers)
	{
		if (layers == null)
		{
			return;
		}
		foreach (Transform layer in layers)
		{
			if (layer)
			{
				Destroy(layer.gameObject);
			}
		}
	}
}
