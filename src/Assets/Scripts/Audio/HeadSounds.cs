using UnityEngine;

// The rolling sound of the intro head: looped on the head's AudioSource, louder the faster the head spins.
// JustHead disables it once the head has found its body.
public class HeadSounds : MonoBehaviour
{
	public AudioClip rollingClip;
	public float maxVolume = 1f;
	public float fullVolumeAngularSpeed = 360f;

	AudioSource audioSource;
	Rigidbody2D body;

	void Start()
	{
		audioSource = GetComponent<AudioSource>();
		body = GetComponent<Rigidbody2D>();
		audioSource.clip = rollingClip;
		audioSource.loop = true;
		audioSource.volume = 0;
		audioSource.Play();
	}

	void Update()
	{
		audioSource.volume = maxVolume * Mathf.Clamp01(Mathf.Abs(body.angularVelocity) / fullVolumeAngularSpeed);
	}

	void OnDisable()
	{
		if (audioSource)
		{
			audioSource.Stop();
		}
	}
}
