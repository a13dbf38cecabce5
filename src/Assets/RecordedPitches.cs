/*
 * Keeps two per-name tables shared by all instances and created afresh in Start: one holds the
 * last pitch stored for each name, the other steps an index per name through an array length.
 */
using UnityEngine;
using System.Collections.Generic;

public class RecordedPitches : MonoBehaviour 
{
	private static Dictionary<string, float> lastrecordedPitches;
	private static Dictionary<string, int> fixedArrayIndexes;
	
	private void Start()
	{
		lastrecordedPitches = new Dictionary<string, float>();
		fixedArrayIndexes = new Dictionary<string, int>();
	}
	
	public static float GetLastRecordedPitch(string element)
	{
		// A name not seen before gets 1.0 stored and returned.
		if(!lastrecordedPitches.ContainsKey(element))
			lastrecordedPitches.Add(element, 1.0f);

		return lastrecordedPitches[element];
	}
	
	public static void RecordPitch(string element, float pitch)
	{
		if(!lastrecordedPitches.ContainsKey(element))
			lastrecordedPitches.Add(element, pitch);
		else
			lastrecordedPitches[element] = pitch;
	}
	
	public static int GetArrayIndex(string element, int arrayLength)
	{
		// The first call for a name gives 0 and each later call adds one and wraps, so with
		// arrayLength 3 the calls return 0, 1, 2, 0.
		if(!fixedArrayIndexes.ContainsKey(element))
			fixedArrayIndexes.Add(element, 0);
		else
			fixedArrayIndexes[element] = (fixedArrayIndexes[element] + 1) % arrayLength;
			
		return fixedArrayIndexes[element];
	}
}
