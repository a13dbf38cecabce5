/*
 * Spawns the intro cutscene's objects: the hero head and a series of letters are instantiated with
 * timed delays and thrown in with torque and force. An end-of-frame coroutine hands the cutscene
 * camera to BackgroundParallax. While the static holdInstantiation flag is set, InstantiateStuff
 * spawns nothing.
 */
using UnityEngine;
using System.Collections;
using myClasses;

public class IntroSecuence : MonoBehaviour {

	public GameObject herohead;
	public GameObject[] additionalLetters;
	public Transform[] positions;
	public Transform letterParent;

	private Camera mainCamera;

	public static bool holdInstantiation = false;

	void Awake(){

		StartCoroutine(GetParallaxStuff());
	}

	// Use this for initialization
	void Start () {
		
		
		mainCamera = Camera.main;



	}

	void EnableOverlay(){

		if(CinematicOverlayCamera.GetInstance()){
			CinematicOverlayCamera.GetInstance().EnableCamera();
		}
	}

	void DisableOverlay(){
		
		if(CinematicOverlayCamera.GetInstance()){
			CinematicOverlayCamera.GetInstance().DisableCamera();
		}
	}

	/// <summary>
	/// Waits until the end of the first frame, then points the parallax at the object tagged
	/// cutscene_camera and resets its start state.
	/// </summary>
	IEnumerator GetParallaxStuff(){
		
		yield return new WaitForEndOfFrame();
		
		BackgroundParallax.mainCamera = GameObject.FindGameObjectWithTag ("cutscene_camera").transform;
		BackgroundParallax.previousCamPos = BackgroundParallax.mainCamera.position;
		BackgroundParallax.startParallaxDefined = false;
	}

	private void ChangeRigidBodies(Rigidbody2D thisRigidBody, float gravityScale, float torque, Vector2 force, bool randomForce){
		thisRigidBody.gravityScale = gravityScale;
		
		thisRigidBody.AddTorque(torque);
		
		// Random.Range with ints excludes the maximum, so x falls in -100..149 and y in 150..299.
		if(randomForce){
			thisRigidBody.AddForce(new Vector2(Random.Range(-100,150), Random.Range(150,300)));
		}
		else
		{
			thisRigidBody.AddForce(force);
		}
	}

	private void InstantiateHero(){


		GameObject instantiatedObject = Instantiate(this.herohead, this.positions[0].position, Quaternion.identity);

		// World.hero becomes the spawned object's "01_JustHead" child, not its root; that child
		// keeps its own gravity scale and gets torque 15 and a push of (300, 0).
		World.hero = instantiatedObject.transform.FindChild("01_JustHead").gameObject;

		this.ChangeRigidBodies(World.hero.GetComponent<Rigidbody2D>(), World.hero.GetComponent<Rigidbody2D>().gravityScale, 15f,new Vector2(300, 0),false);


	}

	private IEnumerator InstantiateLetter(float waitTime, GameObject letterPrefab, float gravityScale, float torque){



		yield return new WaitForSeconds(waitTime);


		
		GameObject letter =  Instantiate(letterPrefab, this.positions[1].position, Quaternion.identity);


		letter.transform.parent = this.letterParent;


		this.ChangeRigidBodies(letter.GetComponent<Rigidbody2D>(),gravityScale,torque , Vector2.zero,true);

		World.additionalGameObjects.Add(letter);

	}

	private void WaitAndCall(float waitTime, string methodName)
	{


		StartCoroutine(Wait.CallMethod(waitTime, methodName, this.gameObject));
	}


	private void InstantiateStuff(){

		if( ! holdInstantiation ){

			this.WaitAndCall(1.1f, "InstantiateHero");

			for(int i = 0; i < this.additionalLetters.Length; i++){

				// Letter i spawns after i × 0.4 + 0.2 s with gravity scale 5i + 10 and torque 100i
				// + 1; for example, i = 2 gives 1.0 s, 20 and 201.
				StartCoroutine(InstantiateLetter(i*0.4f + 0.2f, this.additionalLetters[i], 10 * i* 0.5f + 10, i * 100 +1));
			}

		}

	}
}
