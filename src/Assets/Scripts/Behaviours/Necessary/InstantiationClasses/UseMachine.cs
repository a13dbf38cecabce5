using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using myClasses;

public class UseMachine : MonoBehaviour
{

    // if its a useMachine, then its just a box with a display that instantiates letters
    // so that the hero can use a lever to instantiate the final wordcraft.
    // else, then the machine is the one who instantiates letters by the
    // bossfight, so that the hero can keep creating wordcraft.
    public enum MachineType
    {

        useMachine,
        Spawnsor,
        BossfightSpawnsor,
        GarmrSpawnsor

    }
    WordCraft wordCraftScript;
    public MachineType machineType;
    public bool activeAtStart;
    public bool machineActive;
    Transform thisTransform;
    World worldScript;
    Animator myAnimator;

    public string allowedWords;
    public List<string> instantiationStrings;
    public string[] originalInstantiationStrings;
    string[] allowedLetterStrings;
    public int letterSelectionCount;
    [HideInInspector]
    public List<LetterBehaviour> instantiatedLetterBehaviourScripts;
    LetterBehaviour lastLetterBehaviour;
    public Transform letterInstantiationPosition;
    bool machineIsMovingLetter;
    public float moveLetterSpeed;
    public float animatorSpeed;
	public float heropushOutForce;
    float instantiationTimer;
    float instantiationTime;

    public Collider2D pseudoWall;
    Audio audioScript;
    bool stopSoundTriggered;
    Touch displayTouch;
    public Display display;
    public Transform signLettersParent;
    public Lever[] leverScripts;
    public Transform[] teleportPositions;
    public bool stopMachine;
    public FenrirFight fenrirFightScript; //will come null in any other class
    bool bossFightSpawningLetters;
    public Animator teleporterSpawnsor;
    [HideInInspector]
    public UseMachineQueuePlatesManager myQueuePlatesManager;
    public Animator timer;

    public bool IsActivated
    {
        get
        {
            // myAnimator is only assigned in StartConfiguration, so this must not be read before
            // that.
            return myAnimator.GetBool("activate");
        }
    }

    void OnTriggerStay2D(Collider2D theCollider)
    {

        // While a letter is being pushed out, the hero is pushed along +x on every physics step
        // they stay in the trigger.
        if (machineIsMovingLetter && 
		    theCollider.tag == "Player"){
            MoveHeroOut(theCollider.GetComponent<Rigidbody2D>());
        }
        // A hero standing inside keeps the timer at zero, so nothing spawns until they leave.
        if (theCollider.tag == "Player")
        {
            ResetInstantiationTimer();
        }

    }

	void OnTriggerEnter2D(Collider2D theCollider){
		
		//make the use machine wait if the player enter the building with a wordcraft
		if (theCollider.tag == "letter")
        {
            ResetInstantiationTimer();
        }
		
	}

    /// <summary>
    /// Resets machine timer
    /// </summary>
    void OnTriggerExit2D(Collider2D theCollider)
    {
        if (theCollider.tag == "letter" || theCollider.tag == "Player")
        {
            ResetInstantiationTimer();
        }
    }
    
    void Start(){

        wordCraftScript = GameObject.FindObjectOfType<WordCraft>();

        instantiationTimer = 0f;
        if (MachineIsSpawnsor())
        {
			// Spawnsors release a letter every 0.3 s; the other machine types wait 1 s.
			instantiationTime = 0.3f;
		} else {
			instantiationTime = 1f;
		}

        myQueuePlatesManager = GetComponentInChildren<UseMachineQueuePlatesManager>();
        SetBossFightSpawningLetters(false);
    }

    // Update is called once per frame
    void Update()
    {
        if (!HeroController.heroIsUsingDisplay && !stopMachine)
        {

            if (MachineIsUse())
            {

                if (machineIsMovingLetter && !HeroController.heroIsScrambling)
                {
                    MoveLetterOut();
                }
            }

            // Fires once the queue holds as many letters as there are teleporters.
            // StartLettersMovementToTeleporters reads indexes 3 down to 0, so it needs at least
            // four of each.
            if (MachineIsBossfightSpawnsor() 
			    && instantiationStrings.Count == teleportPositions.Length
			    && machineActive){
                //last letter is instantiated here after hero input
                wordCraftScript.AddToCreatedWords(StringManager.GetReversedWord(instantiationStrings.ToArray()));
                
                //sends hero to original place
                fenrirFightScript.activeSpawnsorType = FenrirFight.activeSpawnsorTypes.HERO;

                //starts movement of letters to set the wordcraft
                StartCoroutine(StartLettersMovementToTeleporters(instantiationStrings.ToArray()));
                display.RemoveAllLettersFromCue();
                // Sets machineActive to false, so this branch does not run again next frame. The
                // queue itself is cleared two seconds later by DeactivateDisplay.
                ActivateSpawnsor(false, true);

                fenrirFightScript.CloseGates();
			}

            if (MachineIsUse() || MachineIsSpawnsor())
            {
                if (instantiationStrings.Count > 0 && !HeroController.heroIsScrambling)
                {
                    // Exact equality only works because InstantiationTimer clamps to
                    // instantiationTime. At 60 fps a 0.3 s spawnsor fires after about 18 frames.
                    if (InstantiationTimer() == instantiationTime)
                    {
                        InstantiateLetter();
                        ResetInstantiationTimer();
                    }
                }
            }
        }
	}

	void SetupLetters(){
		
		//some machines do not have to reinstantiate letters
		//so starting from 0
		instantiatedLetterBehaviourScripts = new List<LetterBehaviour>();
        // The queue starts empty here. Within this class only AddToInstantiation fills it.
        instantiationStrings = new List<string>();

        GetAllowedWordsLetters();
        GetSignLetters();
	
	}
	
	void GetSignLetters()
	{
		
		// signLettersParent needs at least one child per allowed letter, and each child needs a
		// child with a SpriteRenderer.
		for (int i = 0; i < allowedLetterStrings.Length; i++)
		{
			signLettersParent.GetChild(i).GetChild(0).GetComponent<SpriteRenderer>().sprite = World.georgiaLetterSprites["georgia_"+allowedLetterStrings[i]];
		}
	}

	public void StartConfiguration(){
		
        thisTransform = transform;
        worldScript = GameObject.FindGameObjectWithTag("world").GetComponent<World>();
		AnimationManager.GetMainAnimator(transform, ref myAnimator);
		audioScript = GetComponent<Audio>();
        displayTouch = GetComponentInChildren<Touch>();
        display = GetComponentInChildren<Display>();
        
		// Because this is set to false just before, use machines only become active here and
		// spawnsors follow activeAtStart.
		machineIsMovingLetter = false;
		moveLetterSpeed = 5f;
        animatorSpeed = 1.5f;
		heropushOutForce = 300f;
		stopSoundTriggered = false;

		//check if this is a GarmrSpawnsor 
		//If is, then dont call for SetupLetters()
		if (!MachineIsGarmrSpawnsor())
		{
			SetupLetters();
		}

		
		//useMachines and spawns will start with moving letters,
		//and also machines that need to reconfigure dont have to be
		//moving any first letter
		if (MachineIsUse() || MachineIsSpawnsor())
        {
            if (machineIsMovingLetter)
            {
                InstantiateLetter();
            }
            else if (MachineIsUse())
            {
                machineActive = true;
            }
            else if (MachineIsSpawnsor())
            {
                if (activeAtStart)
                {
                    // setTimer is false so the timer animator is not triggered during setup.
                    ActivateSpawnsor(true, false);
                }
                else
                {
                    ActivateSpawnsor(false, false);
                }
            }
		}
	}

	public void StartReconfiguration(){
		
		//this activates display's reconfiguration animation
		//the reconfigurations itself happen at ReconfigureLetters()
		display.startReconfigurationAnimation = true;
	}
	
	public void ReconfigureLetters(){
		
		// Deletes the display letters before SetupLetters rebuilds the lists.
		Reset();
        SetupLetters();
		
	}

	void Reset(){

        display.DeleteLetters();
		
	}

    bool MachineIsUse()
    {
        return machineType == MachineType.useMachine;
    }

    bool MachineIsSpawnsor()
    {
        return machineType == MachineType.Spawnsor;
    }


    public bool MachineIsBossfightSpawnsor()
    {
        return machineType == MachineType.BossfightSpawnsor;
    }

    bool MachineIsGarmrSpawnsor()
    {
        return machineType == MachineType.GarmrSpawnsor;
    }

    void DeactivateDisplay(){

        display.Deactivate();
        instantiationStrings.Clear();

    }

    /// <summary>
    /// This class control enabling and disabling the spawn effects and animations
    /// enabling the display, turning indexes off if it is not activated
    /// and controlling the machine timer.
    /// Parameter setTimer avoids the timer from sliding when on start calling
    /// for ActivateSpawnsor(false)
    /// </summary>
	public void ActivateSpawnsor(bool condition, bool setTimer){
        
        // Animator and display change only when the state actually changes. The timer triggers
        // below still run whenever setTimer is true.
        if (machineActive != condition)
        {

            if (myAnimator.GetBool("activate") != condition)
			{
				myAnimator.SetBool("activate", condition);
			}

            display.ActivateDisplay(false, string.Empty);
            machineActive = condition;

			if (!condition)
			{
				// The method is found by name, so renaming DeactivateDisplay breaks the delayed
				// clear of the display and the queue.
				StartCoroutine(
					myClasses.Wait.CallMethod(2f, "DeactivateDisplay", gameObject));
			}

        }

		if (timer && setTimer){
            string state = condition ? "activate" : "reset";
            timer.SetTrigger(state);
			DisplayCamera.SetUITimer(state);
		}

    }

	public void ResetTimer(){
		
		timer.SetTrigger("reset");
		DisplayCamera.SetUITimer("reset");
		
	}
	
	float HorizontalDistanceToSource()
    {
        // Positive when the letter is to the right of the spawn point.
        return lastLetterBehaviour.thisTransform.position.x - letterInstantiationPosition.position.x;
    }

    void ResetMachineIsMovingLetter()
    {
        machineIsMovingLetter = false;
        if (pseudoWall)
        {
            StartCoroutine(PseudoWallActive(true, 0f));
        }

        lastLetterBehaviour.letterScript.fixedLetter = false;

        //this atribution is important to not add the same letter
        //twice or more at the word builder while it is still being carried,
        //and the new letter instance wasnt instantiated yet
        if (!lastLetterBehaviour.letterScript.addLetterToWc)
        {
            lastLetterBehaviour.letterScript.addLetterToWc = true;
            lastLetterBehaviour.letterScript.AddLetterToWC();
        }
    }

    public void SetBossFightSpawningLetters(bool condition)
    {
        bossFightSpawningLetters = condition;
    }

    public bool BossFightSpawningLetters()
    {
        return bossFightSpawningLetters;
    }

	public IEnumerator StartLettersMovementToTeleporters(string[] letters){

        SetBossFightSpawningLetters(true);

		int i = 3;

		// Spawns from the last teleporter to the first, each 0.23 s apart. Four letters take about
		// 0.92 s.
		while(i >= 0){

            teleporterSpawnsor.SetTrigger("spawn_letter");

			yield return new WaitForSeconds(0.03f);
			Transform nextPos = teleportPositions[i];
			GameObject nextLetter = World.letterPrefabs[letters[i]];
            GameObject newLetter =
				Instantiate(nextLetter, nextPos.position, Quaternion.identity);
            World.destroyOnDeathAdditionalGameObjects.Add(newLetter);


            //getting letter behaviour script and configuring it
            LetterBehaviour myLetterBehaviour = 
				newLetter.GetComponentInChildren<LetterBehaviour>();
			myLetterBehaviour.absoluteFixed = true;
            myLetterBehaviour.enableColliders = false;
            myLetterBehaviour.doNotRespawn = true;
			// Layer 27 is the no-collider, no-light layer, as the comment names it.
			myLetterBehaviour.gameObject.layer = 27; //without_collider_and_light

            //getting curveLerp script and configuring it
			LetterCurveLerp myLetterCurveLerp =
				myLetterBehaviour.gameObject.AddComponent<LetterCurveLerp>();
			myLetterCurveLerp.SetCurvePositions(nextPos.GetComponent<CurvePositions>().curvePositions);
			myLetterCurveLerp.lerpThroughCurve = true;
			
			//korg correction
            newLetter.GetComponent<InstantiationValuesManager>().instantiationIndex = -1;
            
            //pre configured
			if (nextLetter.name.Contains("letter_o"))
			{
				LetterBehaviour nextLetterBehaviour = 
					newLetter.GetComponentInChildren<LetterChilds>().masterLetter.GetComponent<LetterBehaviour>();
				nextLetterBehaviour.Setup(0f);
				nextLetterBehaviour.ReconfigureLetterO();
			}
            
            yield return new WaitForSeconds(0.2f);
			i--;
		}

    }

    void MoveLetterOut()
    {
        if (lastLetterBehaviour)
        {
			// Pushes the letter right until it is 5.7 units past the spawn point. Resetting the
			// timer meanwhile stops a new letter from spawning while this one moves.
			if (HorizontalDistanceToSource() < 5.7f){

				Vector2 newByValue = lastLetterBehaviour.thisRigisbody2D.velocity;
                newByValue.x = moveLetterSpeed;
                lastLetterBehaviour.thisRigisbody2D.velocity = newByValue;

                ResetInstantiationTimer();
            }
            else
            {
                //slows to a halt
                lastLetterBehaviour.thisRigisbody2D.velocity = Vector2.Lerp(lastLetterBehaviour.thisRigisbody2D.velocity, Vector2.zero, Time.deltaTime * 5f);

                if (MachineIsUse())
                {
                    ResetMachineIsMovingLetter();
                }

                
                // stopSoundTriggered keeps the stop sounds from replaying every frame while the
                // letter settles. InstantiateLetter clears it again.
                if (!stopSoundTriggered)
                {
                    PlayStopMovingSound();
                    StopConveyorBeltSound();
                    stopSoundTriggered = true;
                }
            }
        }
    }



    void MoveHeroOut(Rigidbody2D theRigidBody2D)
    {
        Vector3 pushHero = Vector3.zero;
		pushHero.x = heropushOutForce;
        theRigidBody2D.AddForce(pushHero);
    }

    static void RandomizeArray(string[] array)
    {
        // Fisher–Yates shuffle. Random.Range with ints excludes the max, so n + 1 lets an element
        // stay in place. Arrays of length 0 or 1 are left unchanged.
        for (int n = array.Length - 1; n > 0; --n)
        {
            int j = UnityEngine.Random.Range(0, n + 1);
            string temp = array[n];
            array[n] = array[j];
            array[j] = temp;
        }
    }

    /// <summary>
    /// Takes the first word from an array of words and adds
    /// its letters to the list.
    /// </summary>
    private void GetRandomWordLetters(string[] wordsArray, List<string> importantLettersList)
    {
        //String is a sequence of characters, so we can ask for the 0 position
        string word = wordsArray[0];
        for (int c = 0; c < word.Length; c++)
        {
            importantLettersList.Add(Convert.ToString(word[c]));
        }
    }
    

    void PassDisplayLetters()
    {

        GetComponentInChildren<Display>().GetLetters(allowedLetterStrings);

    }
    void RandomizeAllowedLetters(string[] wordsArray)
    {
        List<string> importantLetters = new List<string>();
        List<string> unimportantLetters = new List<string>();

        //separates one word from the allowed words list
        //and transforms it into important letters array
        GetRandomWordLetters(wordsArray, importantLetters);

        //we set a total count to avoid spamming
        //the list with important letters
        int totalCount = importantLetters.Count;

        for (int i = 0; i < wordsArray.Length; i++)
        {
            // Until the important list reaches its cap, every new distinct letter joins it. After
            // that, the remaining distinct letters go to the unimportant list.
            for (int c = 0; c < wordsArray[i].Length; c++)
            {
                string letter = Convert.ToString(wordsArray[i].ToCharArray()[c]);

                //we add 1/3 more to the allowed and important letters
                if (importantLetters.Count < (totalCount + (totalCount / 3)))
                {
                    if (!importantLetters.Contains(letter))
                    {
                        importantLetters.Add(letter);
                    }
                }
                else if (!importantLetters.Contains(letter) && !unimportantLetters.Contains(letter))
                {
                    unimportantLetters.Add(letter);
                }
            }
        }

        string[] newImportantLetters = importantLetters.ToArray();
        string[] newUnimportantLetters = unimportantLetters.ToArray();

        // Each group is shuffled on its own, so important letters always come before unimportant
        // ones in the queue.
        RandomizeArray(newImportantLetters);
        RandomizeArray(newUnimportantLetters);

        instantiationStrings.AddRange(newImportantLetters);
        instantiationStrings.AddRange(newUnimportantLetters);
        allowedLetterStrings = instantiationStrings.ToArray();

    }

    void GetAllowedLetters(string[] wordsArray)
    {
        List<string> letterList = new List<string>();

        // Collects distinct letters in first-seen order. For example, "cat-act" gives c, a, t.
        for (int i = 0; i < wordsArray.Length; i++)
        {
            for (int c = 0; c < wordsArray[i].Length; c++)
            {
                string letter = Convert.ToString(wordsArray[i].ToCharArray()[c]);
                
                if (!letterList.Contains(letter))
                {
                    letterList.Add(letter);
                }
            }
        }
        allowedLetterStrings = letterList.ToArray();
    }

    void GetAllowedWordsLetters()
    {
        // Words are separated by '-'.
        string[] allWords = allowedWords.Split('-');
        GetAllowedLetters(allWords);

        //need coroutine to make sure the display receives allowed letters
        StartCoroutine(myClasses.Wait.CallMethodAtEndFrame("PassDisplayLetters", gameObject));

    }

    IEnumerator PseudoWallActive(bool condition, float waitTime)
    {
        yield return new WaitForSeconds(waitTime);
        if (pseudoWall.enabled != condition)
        {
            pseudoWall.enabled = condition;
        }
    }

    IEnumerator AddToresetOnDeathIn(float waitTime, GameObject newLetter){
		yield return new WaitForSeconds(waitTime);
		World.destroyOnDeathAdditionalGameObjects.Add(newLetter);
	}

    void InstantiateLetter()
    {

        if (MachineIsUse())
        {
            machineIsMovingLetter = true;

            //stuff to avoid new instantiated letter and previous instantiated letter to the same position
            if (lastLetterBehaviour)
            {
                // The previous letter is released and added to the word builder before the new one
                // takes the spawn point.
                if (!lastLetterBehaviour.letterScript.addLetterToWc)
                {
                    lastLetterBehaviour.letterScript.addLetterToWc = true;
                    lastLetterBehaviour.letterScript.AddLetterToWC();
                }
                if (lastLetterBehaviour.letterScript.fixedLetter)
                {
                    lastLetterBehaviour.letterScript.fixedLetter = false;
                }
            }
        }
        
        //instantiation
        GameObject newLetter =
			Instantiate(World.letterPrefabs[instantiationStrings[0]],
                    letterInstantiationPosition.position, Quaternion.identity);
        
		//korg correction
        newLetter.GetComponent<InstantiationValuesManager>().instantiationIndex = -1;
		
		//remove letter from queue
		display.RemoveLetterFromCue(0);
		
        World.destroyOnDeathAdditionalGameObjects.Add(newLetter);
        instantiatedLetterBehaviourScripts.Add(newLetter.GetComponent<LetterChilds>().masterLetter.GetComponent<LetterBehaviour>());
        lastLetterBehaviour = instantiatedLetterBehaviourScripts[instantiatedLetterBehaviourScripts.Count - 1];

        //must set values marked as false if the letter are going to
        //be used by something in this class, or must not
        //be marked as false if letter is not going to be
        //used for this class.
        if (MachineIsUse())
        {
            // Use-machine letters start fixed and not yet added. They are released in
            // ResetMachineIsMovingLetter or when the next letter spawns.
            Letter letterScript =
				newLetter.GetComponentInChildren<Letter>();
			letterScript.fixedLetter = true;
            letterScript.addLetterToWc = false;
        }
        else if (MachineIsSpawnsor())
        {
            lastLetterBehaviour.GetAnimator();
            lastLetterBehaviour.GoToSpawnsor();
            myAnimator.SetTrigger("spawn");
        }
        else if (MachineIsBossfightSpawnsor())
        {
            lastLetterBehaviour.GetAnimator();
            lastLetterBehaviour.GoToSpawnsor();
        }

        lastLetterBehaviour.doNotRespawn = true;
        lastLetterBehaviour.Setup(0f);
        lastLetterBehaviour.useMachineScript = this;

        newLetter.transform.parent = worldScript.spawnParent;

        // The wall is disabled half a second after spawning so the letter can leave.
        // ResetMachineIsMovingLetter turns it back on.
        if (pseudoWall)
        {
            StartCoroutine(PseudoWallActive(false, 0.5f));
        }
		
		if  (MachineIsUse()){
			PlayStartMovingSound();
		    PlayConceyorBeltSound();
		    stopSoundTriggered = false;
		}


    }

    /// <summary>
    /// The instantiation timer to instantiate letters
    /// </summary>
    public void ResetInstantiationTimer()
    {
        if (instantiationTimer != 0f)
        {
            instantiationTimer = 0f;
        }
    }

	/// <summary>
	/// Adds this frame's time and clamps it at instantiationTime, so once enough time has passed it
	/// returns exactly instantiationTime. While the hero is scrambling it returns 0 and the timer
	/// does not advance.
	/// </summary>
	float InstantiationTimer(){
		float r = 0f;
		if (!HeroController.heroIsScrambling){
			r = Mathf.Clamp(instantiationTimer += Time.deltaTime, 0f, instantiationTime);
		}
		return r;
	}

    void PlayStartMovingSound()
    {
        audioScript.PlayAudio_Source_Audio("0-0");
    }

    void PlayStopMovingSound()
    {
        audioScript.PlayAudio_Source_Audio("0-1");
    }

    void PlayConceyorBeltSound()
    {
        audioScript.RandomizeAudio_Source_startIndex_endIndex("1-2-3");
    }
	
	void StopConveyorBeltSound()
    {
        audioScript.StopSound_AudioSource(1);
    }

    public void SaveOriginalInstantiationStrings(){
        // Stores a copy, so later queue edits do not change it.
        originalInstantiationStrings = instantiationStrings.ToArray();
    }

    public void AddToInstantiation(int index, string letter){
        // index may range from 0 to Count. Anything else throws.
        instantiationStrings.Insert(index, letter);
    }

    public void RemoveFromInstantiation(int queueIndex){
        // queueIndex must be from 0 to Count - 1.
        instantiationStrings.RemoveAt(queueIndex);
    }

    public void StopMachine(bool condition){
        stopMachine = condition;
    }

    public void FirstBossFightActivation(){
        myAnimator.SetTrigger("first_activation");
        display.SetDisplayIsWorking(true);
        ActivateSpawnsor(true, false);
    }

    public void ActivateDisplayLight(bool condition){
        // The null check lets this be called before StartConfiguration has assigned the animator.
        if (myAnimator && myAnimator.GetBool("activate_display_light") != condition){
            myAnimator.SetBool("activate_display_light", condition);
        }
    }

}
