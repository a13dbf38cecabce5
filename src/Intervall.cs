/*
 * Treats the world positions of min and max as opposite corners of a rectangle. It returns random
 * points inside that rectangle and tests whether points are inside or outside it.
 */
using UnityEngine;

public class Intervall : MonoBehaviour {

	public Transform min;
	public Transform max;

	/// <summary>
	/// Random.Range takes its bounds straight from the two transforms, so moving either transform
	/// at runtime changes the range.
	/// </summary>
	public float GetRandomHorizontalValue(){

		return Random.Range(this.min.position.x, this.max.position.x);
	}

	public float GetRandomVerticalValue(){
		
		return Random.Range(this.min.position.y, this.max.position.y);
	}

	public Vector2 GetRandomPosition(){

		float x = this.GetRandomHorizontalValue();
		float y = this.GetRandomVerticalValue();

		return new Vector2(x,y);
	}


	/// <summary>
	/// The bounds are strict, so a point exactly on an edge counts as not inside. This test also
	/// assumes min lies left of max; otherwise it always returns false.
	/// </summary>
	public bool ContainsHorizontally(float x){

		return this.min.transform.position.x < x && x < this.max.transform.position.x;
	}

	public bool ContainsVertically(float y){
		
		return this.min.transform.position.y < y && y < this.max.transform.position.y;
	}

	public bool Contains(Vector2 v){ 

		return this.ContainsHorizontally(v.x) && this.ContainsVertically(v.y);
	}

	/// <summary>
	/// This is not the exact opposite of ContainsHorizontally. A point exactly on min or max
	/// returns false from both tests.
	/// </summary>
	public bool DoesNotContainHorizontally(float x){

		if(this.min.transform.position.x > x) return true;

		if(x > this.max.transform.position.x) return true;

		return false;
	}

	public bool DoesNotContainVertically(float y){

		if(this.min.transform.position.y > y) return true;
		
		if(y > this.max.transform.position.y) return true;
		
		return false;
	}
	
	/// <summary>
	/// Returns true if the point is outside on either axis. Points on an edge return false, just as
	/// Contains does.
	/// </summary>
	public bool DoesNotContain(Vector2 v){ 
		
		if(this.DoesNotContainHorizontally(v.x))return true;

		if(this.DoesNotContainVertically(v.y)) return true;
		
		return false;
	}
}
