using UnityEngine;

// Moves a letter from where it is along a Bezier curve through the given points
// (a boss-fight spawnsor letter flying from its teleporter to its place).
public class LetterCurveLerp : MonoBehaviour
{
	public bool lerpThroughCurve;
	float lerpSpeed = 1f;
	float lerpIndex;
	Vector3[] points;

	public void SetCurvePositions(Transform[] curvePositions)
	{
		points = new Vector3[curvePositions.Length + 1];
		points[0] = transform.position;
		for(int i = 0; i < curvePositions.Length; i++)
		{
			points[i + 1] = curvePositions[i].position;
		}
	}

	void Update()
	{
		if(!lerpThroughCurve)
		{
			return;
		}
		lerpIndex = Mathf.Clamp(lerpIndex + Time.deltaTime * lerpSpeed, 0f, 1f);
		transform.position = CurvePoint(lerpIndex);
		if(lerpIndex >= 1f)
		{
			lerpThroughCurve = false;
		}
	}

	Vector3 CurvePoint(float t)
	{
		Vector3[] p = (Vector3[])points.Clone();
		for(int n = p.Length - 1; n > 0; n--)
		{
			for(int i = 0; i < n; i++)
			{
				p[i] = Vector3.Lerp(p[i], p[i + 1], t);
			}
		}
		return p[0];
	}
}
