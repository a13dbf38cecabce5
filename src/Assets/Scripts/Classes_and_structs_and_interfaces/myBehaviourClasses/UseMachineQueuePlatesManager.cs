using UnityEngine;

/// <summary>
/// Set the texture for the Display queue plates
/// </summary>
public class UseMachineQueuePlatesManager : MonoBehaviour {
	
	GameObject[] plates;
	SpriteRenderer[] letterRenderers;
	int platesCount;
	// Use this for initialization
	void Start () {
		GetPlates();
	}
	
	void GetPlates(){
		
		platesCount = 8;
		plates = new GameObject[platesCount];
		letterRenderers = new SpriteRenderer[platesCount];
		Transform thisTransform = transform;
		for (int i = 0; i < platesCount; i++){
			Transform child = thisTransform.GetChild(i);
			plates[i] = child.gameObject;
			letterRenderers[i] = child.GetChild(0).GetComponent<SpriteRenderer>();
		}
		
	}
	
	public void SetPlates(string[] usedLetters){
		
		//used letters will use only the amound to be visible
		//they will not change the amount of arrows
		
		for (int i = 0; i < platesCount; i ++){
			
			if (i < usedLetters.Length)
			{
				if (!plates[i].activeSelf){
					plates[i].SetActive(true);
				}
				letterRenderers[i].sprite = Menu.georgiaLetterSprites["georgia_"+usedLetters[i]];
			} else {
				if (plates[i].activeSelf){
					plates[i].SetActive(false);
				}
			}			
		}
    }
}
