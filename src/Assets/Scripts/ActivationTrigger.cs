/*
 * Moves spawned level objects into action when the player walks into this 2D trigger. It first
 * looks them up in the World's spawnObjects array, just below its own spawnArrayIndex. It then
 * runs setup for its assetType, sends "Activate" to the first object, and may swap the prefab
 * stored at its own index. A "world"-tagged object with a World component must exist by Start.
 * With justConfiguration set, the lookup and the setup also run at Start, so the setup runs again
 * when the trigger fires.
 */
using UnityEngine;

public class ActivationTrigger : MonoBehaviour {
	
	public bool TESTING;
	
	[HideInInspector]
	public World worldScript;
	
	public bool triggerActivated;
	public int spawnArrayIndex;
	public GameObject[] activationObjects;
	public bool replaceInactiveTrigger;
	public GameObject avtiveActivationTrigger;
	
	public enum AssetType
	{
		Simple,
		Doom,
		Crush,
		HeroCinematics,
		Propaganda,
		UseMachine,
		LetterTeleporter,
		Letter_O,
		Three_Collapsing_Pillars,
        Gorge,
        SpawnMonster,
        Multiple_Generic
	}
	
	public AssetType assetType;

	public bool justConfiguration;

	public bool multipleConfiguration;
	
	public int objectsCount;

	public bool musicVolumeDown;
	
	public void OnInspectorGUI()
	{
		Debug.Log("this");
	}
	
	void Start () 
	{	
		ActivationTriggerStart( true);
	}
    
	/// <summary>
	/// Passing false skips the asset-type setup at start, which the multiple-object subclass relies
	/// on.
	/// </summary>
	public void ActivationTriggerStart(bool checkAssettype)
    {
        worldScript = GameObject.FindGameObjectWithTag("world").GetComponent<World>();
		triggerActivated = false;
		
		if (justConfiguration) 
		{
			GetActivationObjects ();
			if (checkAssettype) {
				CheckAssetType ();
			}
		}
	}
	
	void OnTriggerEnter2D(Collider2D trigger)
	{
		if (trigger.tag == "Player" && !triggerActivated) 
		{
            GetActivationObjects ();
			Activate();

			if( musicVolumeDown ){
				Menu.MusicVolumeUp(false, Menu.normalFadeSpeed );
			}
		}
	}
	
	void GetActivationObjects()
	{
		// When TESTING is set, the array assigned in the inspector is kept and no lookup happens.
		if (!TESTING) {

			if( multipleConfiguration ){
				activationObjects = new GameObject[objectsCount];
				for( int i = 0; i < objectsCount; i++)
				{
					// Reads the objects spawned just before this trigger, for example
					// spawnArrayIndex 10 and objectsCount 3 read indices 9, 8 and 7, so
					// spawnArrayIndex must be at least objectsCount.
					activationObjects[i] = worldScript.spawnObjects[spawnArrayIndex-(i+1)];
				}
			}else {
				activationObjects = new GameObject[1];
				activationObjects[0] = worldScript.spawnObjects[spawnArrayIndex-1];
			}
		}
	}
	
	public virtual void Activate()
	{
		tag = "Untagged";

		CheckAssetType ();

		// With multipleConfiguration no message is sent here; the subclass animates each object
		// itself.
		if ( !multipleConfiguration){
			activationObjects[0].SendMessage ("Activate");
		}
		
		if (replaceInactiveTrigger) {
			// Writes the prefab at this trigger's own spawn index, so any later use of that slot
			// gets the active version.
			worldScript.spawnPrefabs[spawnArrayIndex] = avtiveActivationTrigger;
		}
		
		// Set last, and OnTriggerEnter2D checks it, so later entries by the player do nothing.
		triggerActivated = true;
	}
	
	/// <summary>
	/// Apart from the pillar case, each case reads only activationObjects[0], so the array must
	/// hold at least one object; the pillar case needs three, and Simple and SpawnMonster need
	/// nothing.
	/// </summary>
	public void CheckAssetType()
	{
		switch (assetType) 
		{
		case AssetType.Multiple_Generic:
			Debug.Log("WRONG COMPONENT! - Add ActivationTrigger_Multiple_Generic instead");
			break;
		case AssetType.Doom:
			GetComponent<DoomConfiguration>().ConfigureDoom(activationObjects[0].GetComponent<DoomMonster>() );
			break;

		case AssetType.Gorge:
			GetComponent<GorgeConfiguration>().ConfigureGorge(activationObjects[0].GetComponent<Gorge>());
			break;

		case AssetType.Crush:
			GetComponent<CrushConfiguration>().ConfigureCrush( activationObjects[0].GetComponentInChildren<Crush>() );
			break;
			
		case AssetType.HeroCinematics:
			GetComponent <HeroCinematics>().Activate ( activationObjects[0].transform );
			break;
			
		case AssetType.Propaganda:
			activationObjects[0].GetComponent <Propaganda>().PlayPropagandaMusic();
			World.hero.GetComponent<HeroController>().KnockBack( -4.0f , 1.0f );
			break;
			
		case AssetType.UseMachine:
			GetComponent<UseMachineConfiguration>().ConfigureUseMachine( activationObjects[0].GetComponent <UseMachine>() );
			break;
			
		case AssetType.LetterTeleporter:
			for (int i = 0; i < activationObjects.Length; i++)
			{
				TeleporterConfigurator _teleporterConfigurator = GetComponent <TeleporterConfigurator>();
				GetComponent <TeleporterConfigurator>().ConfigureTeleporters ( activationObjects );
			}
			break;
			
		case AssetType.Letter_O:
			Transform _LetterO = activationObjects[0].GetComponent <LetterChilds>().masterLetter;
			// Clearing fixedAngle lets the master letter's body rotate under physics.
			_LetterO.GetComponent <Rigidbody2D>().fixedAngle = false;
			break;
			
		case AssetType.Three_Collapsing_Pillars:
			// Gives the three pillars' child audio sources pitches 0.9, 1.0 and 1.1 in array
			// order.
			float[] myPitchFloats = {0.9f, 1.0f, 1.1f};
			for (int i = 0; i < 3; i++)
			{
				activationObjects[i].transform.GetChild(0).GetComponent<AudioSource>().pitch = myPitchFloats[i];
			}
			break;
            // Simple, SpawnMonster:
        default:
                break;
		}
	}
}
