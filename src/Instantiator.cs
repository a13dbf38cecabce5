/*
 * Spawns the prefab as a child of this object at its local origin and removes the "(Clone)" suffix
 * from the new object's name.
 */
using UnityEngine;

public class Instantiator : MonoBehaviour {

	public GameObject prefab;

	public void Execute(){
	
		GameObject newGameObject = Instantiate(this.prefab);
		newGameObject.transform.parent = this.transform;
		newGameObject.transform.localPosition = Vector2.zero;
		newGameObject.name = newGameObject.name.Replace("(Clone)",string.Empty);
	}
}
