using UnityEngine;

// The points of the curve a letter takes from this teleport position (read by UseMachine).
public class CurvePositions : MonoBehaviour
{
	public Transform[] curvePositions;
}
