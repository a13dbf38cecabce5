using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// One segment of a level, listed in World.worldTriggers by segment index: its start point, the objects it spawns
/// (and respawns on the hero's death) and the words of its word craftable assets (wcWords[i] is "word" or "w1-w2"
/// for spawnWcPrefabs[i]; justWords only glow). ConfigureSegment hands them to World and WordCraft and counts
/// the segment as reached; the hero entering its trigger reaches the next segment.
/// </summary>
public class WorldTriggers : MonoBehaviour
{
	public Transform startPoint;

	public GameObject[] spawnPrefabs = new GameObject[0];
	public Transform[] spawnPositions = new Transform[0];
	public bool[] objectsReset = new bool[0];

	public GameObject[] spawnWcPrefabs = new GameObject[0];
	public Transform[] spawnWcPositions = new Transform[0];
	public bool[] wcObjectsReset = new bool[0];
	public string[] wcWords = new string[0];
	public string[] justWords = new string[0];

	bool configured;

	public void ConfigureSegment(bool spawnObjects)
	{
		// Set first, so that entering this trigger later never configures the segment a second
		// time.
		configured = true;
		World world = GameObject.FindGameObjectWithTag("world").GetComponent<World>();

		GameObject menu = GameObject.FindGameObjectWithTag("menu");
		if (menu)
		{
			// IndexOf returns -1 if this object is not listed in world.worldTriggers.
			menu.GetComponent<Menu>().UpdateMenu(world.chapterIndex, System.Array.IndexOf(world.worldTriggers, gameObject));
		}

		// Without a start point of its own, the segment keeps the previously set one.
		if (startPoint)
		{
			World.staticStartPoint = startPoint;
		}

		world.spawnPrefabs = spawnPrefabs;
		world.spawnPositions = spawnPositions;
		world.objectsReset = objectsReset;
		// Sized to the prefab lists even when nothing is spawned; in that case every entry stays
		// null.
		world.spawnObjects = new GameObject[spawnPrefabs.Length];
		world.spawnWcPrefabs = spawnWcPrefabs;
		world.spawnWcPositions = spawnWcPositions;
		world.wcObjectsReset = wcObjectsReset;
		world.spawnWcObjects = new GameObject[spawnWcPrefabs.Length];

		if (spawnObjects)
		{
			// spawnPositions and objectsReset must be at least as long as spawnPrefabs, or
			// indexing throws. The same applies to the wc arrays below.
			for (int i = 0; i < spawnPrefabs.Length; i++)
			{
				world.spawnObjects[i] = Instantiate(spawnPrefabs[i], spawnPositions[i].position, spawnPositions[i].rotation);
				world.spawnObjects[i].transform.parent = world.spawnParent;
				world.SafeInstantiationValues(i, objectsReset[i]);
			}
			for (int i = 0; i < spawnWcPrefabs.Length; i++)
			{
				world.spawnWcObjects[i] = Instantiate(spawnWcPrefabs[i], spawnWcPositions[i].position, spawnWcPositions[i].rotation);
				world.spawnWcObjects[i].transform.parent = world.spawnParent;
			}
		}

		// When spawnObjects is false, WordCraft receives an array of nulls, one per word craftable
		// prefab.
		ConfigureWordCraft(world.spawnWcObjects);
		StartCoroutine(HandWordsLyingToWordCraft(world.gameObject));
	}

	// the words lying in the level when the segment is reached are none the player made: once the segment's letters have
	// joined WordCraft (after its first check, or in the frame they are spawned), it reads them and is handed them as crafted
	IEnumerator HandWordsLyingToWordCraft(GameObject world)
	{
		// Waits for WordCraft to cache its letters, then one more frame so that its first check
		// has run.
		while (!WordCraft.wordcraftCached)
		{
			yield return null;
		}
		yield return null;
		world.SendMessage("GetWords");
		WordCraft.SetWordsAlreadyCraftedInScene(WordCraft.horizontalWordCrafts.Distinct().ToArray());
	}

	// the word tables of WordCraft run parallel to the segment's word craftable assets
	void ConfigureWordCraft(GameObject[] wcAssets)
	{
		int count = wcAssets.Length;
		// The list and both clones are separate copies, so WordCraft editing allowedWords leaves
		// the backup and saved words unchanged.
		WordCraft.allowedWords = new List<string>(wcWords);
		WordCraft.allowedWordsBackup = (string[])wcWords.Clone();
		WordCraft.savedAllowedWords = (string[])wcWords.Clone();
		WordCraft.staticWCAssets = wcAssets;
		WordCraft.wcActivated = new bool[count];
		WordCraft.allowedWordsWordcrafted = new bool[count];
		WordCraft.wcSonarScripts = new Sonar[count];
		WordCraft.wcSonarAnimators = new Animator[count];
		WordCraft.instantiateSonar = new bool[count];
		WordCraft.justWords = new List<string>(justWords);
		// Every just-word starts out neither crafted nor activated.
		WordCraft.justWordsCrafted = new List<bool>(new bool[justWords.Length]);
		WordCraft.justWordsActivated = new List<bool>(new bool[justWords.Length]);
	}

	// drops the prefabs of a segment left behind, from the given index on, so Resources.UnloadUnusedAssets can free them
	public void UnloadTriggerPrefabs(int fromIndex)
	{
		// Entries from fromIndex onward are cleared. A fromIndex at or past the length clears
		// nothing.
		for (int i = fromIndex; i < spawnPrefabs.Length; i++)
		{
			spawnPrefabs[i] = null;
		}
		for (int i = fromIndex; i < spawnWcPrefabs.Length; i++)
		{
			spawnWcPrefabs[i] = null;
		}
	}

	void OnTriggerEnter2D(Collider2D other)
	{
		if (!configured && other.CompareTag("Player"))
		{
			World world = GameObject.FindGameObjectWithTag("world").GetComponent<World>();
			// Only segments further on than the one the menu holds are configured. Walking back
			// into an earlier or the current segment does nothing.
			if (System.Array.IndexOf(world.worldTriggers, gameObject) > Menu.segmentNumber)
			{
				ConfigureSegment(true);
			}
		}
	}
}
