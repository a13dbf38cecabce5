using UnityEngine;

public class Wobble : MonoBehaviour {

    Transform thisTransform;
	public Vector2 randomHorizontalRange;
	public Vector2 randomVerticalRange;
	public float horizontalRange;
    public float verticalRange;
    
	float wobbleSpeed;
	public float speed;

	float randomSpeed;
	
	Vector3 rotation;
	Vector3 originalPosition;
    void Start()
    {
		randomHorizontalRange = new Vector2(1,3);
		randomVerticalRange = new Vector2(1,3);
		speed = 0.05f;
		
		thisTransform = transform;
		
		horizontalRange = Random.Range(randomHorizontalRange.x, randomHorizontalRange.y);
		verticalRange = Random.Range(randomVerticalRange.x, randomVerticalRange.y);

		RandomSpeed();

		rotation = Vector3.zero;
		originalPosition = thisTransform.localPosition;
		
    }
    // Update is called once per frame
    void Update()
    {
        DoWobble();
    }



	void DoWobble(){
		// the numbers here mean nothing. Play around with this bits of code to change the 
		// amount of affect on the cube
		float off_x = Mathf.Sin(wobbleSpeed * Time.time) * horizontalRange;
		float off_y = Mathf.Cos(wobbleSpeed * Time.time) * verticalRange;
		
		Vector3 moveToPos = new Vector3 (off_x, off_y, 0);

        Vector3 wobbleScale = new Vector3((Mathf.Sin(Time.time * Mathf.Abs(randomSpeed)) + 5f) * 0.2f, (Mathf.Cos(Time.time * Mathf.Abs(randomSpeed)) + 5f) * 0.2f, 1f);
		
		// offset the local position by the "off" vector
		thisTransform.localPosition = originalPosition + moveToPos;
		
		// play around with the extra float to get the correct amount of rotation
		rotation.z +=  Time.deltaTime * randomSpeed * 50;

        thisTransform.localScale = wobbleScale;
		thisTransform.localEulerAngles = rotation;
		
	}

	void RandomSpeed(){
		
		wobbleSpeed = Random.Range(0.1f, 0.4f);
		randomSpeed = Random.Range(speed, speed*2);
		
		if (Random.Range(0,2) == 0)
			wobbleSpeed *= -1;
		
		if (Random.Range(0,2) == 0)
			randomSpeed *= -1;				
		
	}
}
