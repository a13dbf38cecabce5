using UnityEngine;

/// <summary>
/// Moves its object at a constant speed (the meteor of the easter eggs).
/// </summary>
public class SimpleMovement : MonoBehaviour
{
	public Vector2 speed;

	public void SetRandomVerticalSpeed(float min, float max)
	{
		speed.y = Random.Range(min, max);
	}

	public void Set2DRandomScale(float min, float max)
	{
		float scale = Random.Range(min, max);
		transform.localScale = new Vector3(scale, scale, 1);
	}

	public void SetRandomEulerAnglesInZ(float min, float max)
	{
		transform.localEulerAngles = new Vector3(0, 0, Random.Range(min, max));
	}

	void Update()
	{
		transform.position += (Vector3)speed * Time.deltaTime;
	}
}
