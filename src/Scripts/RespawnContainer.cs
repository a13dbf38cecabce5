/*
 * Hands out the child positions in turn and wraps after the last child.
 */
using UnityEngine;

public class RespawnContainer : MonoBehaviour 
{
	private Transform thisTransform;
	private int positionIndex;
	
	private void Awake()
	{
		thisTransform = transform;
		positionIndex = 0;
	}
	
	private void AddOneToPositionIndex()
	{
		positionIndex = (positionIndex + 1) % thisTransform.childCount;
	}
	
	public Vector3 FixedRespawnPosition()
	{
		// The index is read before it advances, so the first call returns child 0.
		Vector3 fixedPosition = thisTransform.GetChild(positionIndex).position;
		AddOneToPositionIndex();
		return fixedPosition;
	}
}
