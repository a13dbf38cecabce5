/*
 * Grows a two-point LineRenderer each frame by moving its end vertex along x and keeps the
 * material's horizontal texture tiling in step with the line's length. Both vertices start at the
 * origin, and only the second one moves.
 */
using UnityEngine;

public class InkLineRenderer : MonoBehaviour {

	private LineRenderer myLineRenderer;

	private Material myMaterial;

	Vector3[] vertices;

	public float tilingMultiplicator;

	// Use this for initialization
	void Start () {

		this.myLineRenderer = GetComponent<LineRenderer>();

		this.myMaterial = this.myLineRenderer.material;

		this.InitilizeVertices();

		// Start overwrites any inspector value, so the divisor used in AdjustTiling is 5.
		this.tilingMultiplicator = 5f;
	}
	
	// Update is called once per frame
	void Update () {
	
		Vector3 endVertex = this.vertices[1];

        // Adds half a unit of x per second, independent of frame rate.
        endVertex.x += Time.deltaTime/2f;

		this.vertices[1] = endVertex;

		for(int i = 0; i < this.vertices.Length; i++){

			this.myLineRenderer.SetPosition(i,this.vertices[i]);
		}

		this.AdjustTiling();
	}

	void InitilizeVertices(){

		this.vertices = new Vector3[2];

		for(int i = 0; i<this.vertices.Length; i++){

			this.vertices[i] = Vector3.zero;

		}
	}

	float LineLength(){

		float length = 0f;

		for(int i = 1; i< this.vertices.Length; i++){

			length = Vector3.Distance(this.vertices[i-1], this.vertices[i]);
		}

		return length;

	}

	void AdjustTiling(){

		Vector2 tiling = this.myMaterial.mainTextureScale;

		tiling.x = this.LineLength()/this.tilingMultiplicator;

		this.myMaterial.mainTextureScale = tiling;
		
	}
}
