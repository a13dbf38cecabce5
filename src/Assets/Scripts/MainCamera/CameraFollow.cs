using UnityEngine;
using System.Collections;

// On the main camera group (the root above the main camera's pivot): follows the hero, or whatever transform
// cinematics hand it, and zooms the main camera between the level's two zoom points.
public class CameraFollow : MonoBehaviour
{
	public static Transform hero;
	public static Transform thisTransform;
	public static bool on;
	public static bool cinematicCamera;
	public static bool resetCamera;
	public static bool dynamicZoom;
	public static float cinematicSpeedFactor;
	public static Vector2 cameraZoom;
	public static Vector2 zoomPositions;

	public float followSpeed = 5f;
	public Vector2 offset = new Vector2(0f, 2f);
	public float zoomSpeed = 2f;

	private static CameraFollow instance;
	private Camera followCamera;
	private bool zoomingInTime;

	void Awake()
	{
		instance = this;
		thisTransform = transform;
		on = true;
		cinematicCamera = false;
		resetCamera = true;
		dynamicZoom = true;
		cinematicSpeedFactor = 1f;
		cameraZoom = Vector2.zero;
		zoomPositions = Vector2.zero;
	}

	void Start()
	{
		followCamera = Camera.main;
	}

	public static CameraFollow GetInstance()
	{
		return instance;
	}

	void LateUpdate()
	{
		if (!on || !hero)
		{
			return;
		}
		// the offset frames the hero; a cinematic camera handed over is reached exactly
		Vector2 shift = World.hero && hero == World.hero.transform ? offset : Vector2.zero;
		Vector3 target = new Vector3(hero.position.x + shift.x, hero.position.y + shift.y, thisTransform.position.z);
		thisTransform.position = Vector3.Lerp(thisTransform.position, target, Mathf.Clamp01(Time.deltaTime * followSpeed * cinematicSpeedFactor));

		if (dynamicZoom && !zoomingInTime && followCamera && cameraZoom != Vector2.zero && zoomPositions.x != zoomPositions.y)
		{
			float size = Mathf.Lerp(cameraZoom.x, cameraZoom.y, (hero.position.x - zoomPositions.x) / (zoomPositions.y - zoomPositions.x));
			followCamera.orthographicSize = Mathf.Lerp(followCamera.orthographicSize, size, Mathf.Clamp01(Time.deltaTime * zoomSpeed));
		}
	}

	public void ZoomToInTime(float zoom, float seconds)
	{
		StartCoroutine(Zoom(zoom, seconds));
	}

	IEnumerator Zoom(float zoom, float seconds)
	{
		zoomingInTime = true;
		float startSize = followCamera.orthographicSize;
		float time = 0f;
		while (time < seconds)
		{
			time += Time.deltaTime;
			followCamera.orthographicSize = Mathf.Lerp(startSize, zoom, time / seconds);
			yield return null;
		}
		followCamera.orthographicSize = zoom;
		zoomingInTime = false;
	}

	// after the hero's death the camera travels back to the start point, unless a cinematic keeps it
	public static void ResetCamera()
	{
		cinematicCamera = false;
		cinematicSpeedFactor = 1f;
		dynamicZoom = true;
		if (resetCamera && World.staticStartPoint)
		{
			hero = World.staticStartPoint;
		}
	}
}
