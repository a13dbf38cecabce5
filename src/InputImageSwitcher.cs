/*
 * Each frame this matches the sprites on spriteRenderers and canvasImages, and which object groups
 * are active, to MyInput's report of whether the keyboard is in use. joyStickSpritesSet records
 * which set was applied last, so the swap runs only when the input type changes. The initialized
 * flag lets the first frame through whichever way it goes. Sprites pair by index, so each sprite
 * array must be at least as long as both target arrays.
 */
using UnityEngine;
using UnityEngine.UI;

public class InputImageSwitcher : MonoBehaviour {

	public SpriteRenderer[] spriteRenderers;
	public Image[] canvasImages;

	public Sprite[] joyStickSprites;
	public Sprite[] keyboardSprites;

	public GameObject[] enabledJoystickObjects;
	public GameObject[] enabledKeyboardObjects;

	private bool joyStickSpritesSet = false;
	private bool initialized = false;

	// Use this for initialization
	void Start () {

		this.initialized = false;

	}
	
	// Update is called once per frame
	void Update () {

		this.SetSprites();
	}

	void SetSprites(){


		// Before the first swap both branches are checked, and only the one matching the current
		// input applies. After that, the keyboard check runs only while joystick sprites are
		// showing.
		if( this.joyStickSpritesSet || ! this.initialized){

			if(MyInput.IsKeyboardInUse())
				{
					this.SetKeyboardSprites();
				}
		}
		
		// After a keyboard swap on the first frame, this branch is still entered but does nothing,
		// because the keyboard is in use.
		if( ! joyStickSpritesSet || ! this.initialized){
			
		 
		if(! MyInput.IsKeyboardInUse())
			{
				SetJoystickSprites();
			}
		}

	}

	/// <summary>
	/// This differs only in letter case from SetJoystickSprites(). It just records the flag and
	/// swaps nothing.
	/// </summary>
	void SetJoyStickSprites(bool condition){

		this.joyStickSpritesSet = condition;
		
	}

	void Initialized(){

		if( ! this.initialized){
			this.initialized = true;
		}
	}

	public void SetKeyboardSprites(){

		for(int i = 0; i < this.spriteRenderers.Length; i++){
			
			this.spriteRenderers[i].sprite = this.keyboardSprites[i];
		}

		for(int i = 0; i < this.canvasImages.Length; i++){
			
			this.canvasImages[i].sprite = this.keyboardSprites[i];
		}

		for(int i = 0; i < this.enabledJoystickObjects.Length; i++)
			this.enabledJoystickObjects[i].SetActive(false);
		for(int i = 0; i < this.enabledKeyboardObjects.Length; i++)
		{
			this.enabledKeyboardObjects[i].SetActive(true);
		}

		// Recording the state here is what stops Update from reapplying the same set every frame.
		this.SetJoyStickSprites(false);
		this.Initialized();
	}

	public void SetJoystickSprites(){

		for(int i = 0; i < this.spriteRenderers.Length; i++){

			this.spriteRenderers[i].sprite = this.joyStickSprites[i];
		}

		for(int i = 0; i < this.canvasImages.Length; i++){
			
			this.canvasImages[i].sprite = this.joyStickSprites[i];
		}

		for(int i = 0; i < this.enabledKeyboardObjects.Length; i++)
			this.enabledKeyboardObjects[i].SetActive(false);
		for(int i = 0; i < this.enabledJoystickObjects.Length; i++)
		{
			this.enabledJoystickObjects[i].SetActive(true);

		}

		this.SetJoyStickSprites(true);
		this.Initialized();
	}
	
}
