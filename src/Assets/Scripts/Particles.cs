/*
 * Puts a particle object on a sorting layer chosen from its flags and keeps re-rolling its
 * animator force and size growth. Start picks the layer, with water, rain or drain winning over
 * assets and assets over background. ConfigureParticles writes it to the ParticleSystem renderer,
 * or else to a ParticleRenderer, and can prewarm a ParticleEmitter. RandomForce and RandomSizeGrow
 * reschedule themselves by name through Wait.CallMethod, so once started they keep repeating.
 */
using UnityEngine;

public class Particles : MonoBehaviour {
	private ParticleAnimator		particleAnimator;
	private ParticleSystem			particleSystem;

	public bool rain;				// both water and rain
	public bool water;				// additional water
	public bool drain;				// water in drin
	public bool assets;
	public bool background;
	public int sortingOrder = 0;

	public bool prewarm;

	public bool randomForce;
	public Vector2 forceMin;
	public Vector2 forceMax;
	private Vector2 usedForce;

	public bool randomSizeGrow;
	public Vector2 sizeGrowMinMax;
	private float usedSizeGrow;


	void Start () {
		particleAnimator = GetComponent<ParticleAnimator>();
		particleSystem = GetComponent<ParticleSystem>();

		// With no flag set, ConfigureParticles is skipped entirely, so prewarm also never runs.
		if(water || rain || drain) {
			ConfigureParticles("Water", sortingOrder);

		} else if(assets) {
			ConfigureParticles("Assets", sortingOrder);
			
		} else if(background) {
			ConfigureParticles("Background", sortingOrder);
		}

		if(randomForce) {
			StartCoroutine(myClasses.Wait.CallMethod(0.0f, "RandomForce", gameObject));
		}

		if(randomSizeGrow) {
			StartCoroutine(myClasses.Wait.CallMethod(0.0f, "RandomSizeGrow", gameObject));
		}
	}

	void ConfigureParticles (string layerName, int sortingOrder) {
		if(particleSystem) {
			particleSystem.GetComponent<Renderer>().sortingLayerName = layerName;
			particleSystem.GetComponent<Renderer>().sortingOrder = sortingOrder;

		} else if(GetComponent<ParticleRenderer>()) {
			ParticleRenderer pR = GetComponent<ParticleRenderer>();
			pR.sortingLayerName = layerName;
			pR.sortingOrder = sortingOrder;
		}

		if(GetComponent<ParticleEmitter>() && prewarm) {
			// Prewarming advances the emitter by one simulated second so particles already exist
			// on the first frame.
			GetComponent<ParticleEmitter>().Simulate(1.0f);
		}
	}

	void RandomForce () {
		usedForce = new Vector2(Random.Range(forceMin.x, forceMax.x), Random.Range(forceMin.y, forceMax.y));

		// Without a ParticleAnimator the force is still rolled and rescheduled, just not applied.
		if(particleAnimator) {
			particleAnimator.force = new Vector3(usedForce.x, usedForce.y, 0.0f);
		}

		// The int overload of Random.Range excludes its maximum, so the delay is 2, 3 or 4.
		StartCoroutine(myClasses.Wait.CallMethod(Random.Range(2, 5), "RandomForce", gameObject));
	}

	void RandomSizeGrow () {
		usedSizeGrow = Random.Range(sizeGrowMinMax.x, sizeGrowMinMax.y);
		particleAnimator.sizeGrow = usedSizeGrow;

		// As above, the next growth change comes after a delay of 3, 4 or 5.
		StartCoroutine(myClasses.Wait.CallMethod(Random.Range(3, 6), "RandomSizeGrow", gameObject));
	}
}
