/*
 * Replaces one entry in the current segment's spawn tables. ReplaceAsset picks the segment by
 * Menu.segmentNumber and moves the spawn-point transform under it. It then writes the prefab, the
 * position and the reset flag into slot assetArrayIndex of either the normal arrays or the WC
 * arrays.
 */
using UnityEngine;

public class ReplaceInstantiationAsset : MonoBehaviour 
{
	/// <summary>
	/// This is set in Start, so ReplaceAsset must not run before Start.
	/// </summary>
	private World worldScript;
	public enum AssetTypes {NORMAL_ASSET, WC_ASSET}
	public AssetTypes assetType;
	public GameObject prefab;
	public Transform position;
	public bool resetAsset;
	public int assetArrayIndex;
	
	private void Start()
	{
		worldScript = FindObjectOfType<World>();
	}
	
	private bool IsNormalAsset()
	{
		return assetType == AssetTypes.NORMAL_ASSET;
	}
	
	private bool IsWCAsset()
	{
		return assetType == AssetTypes.WC_ASSET;
	}

	public void ReplaceAsset()
	{
		WorldTriggers thisSegment = worldScript.worldTriggers[Menu.segmentNumber].GetComponent<WorldTriggers>();
		position.parent = thisSegment.transform;
		position.name = "position_" + prefab.name;
	
		if(IsNormalAsset())
		{
			thisSegment.spawnPrefabs[assetArrayIndex] = prefab;
			thisSegment.spawnPositions[assetArrayIndex] = position;
			thisSegment.objectsReset[assetArrayIndex] = resetAsset;
		}
		else
		{
			thisSegment.spawnWcPrefabs[assetArrayIndex] = prefab;
			thisSegment.spawnWcPositions[assetArrayIndex] = position;
			thisSegment.wcObjectsReset[assetArrayIndex] = resetAsset;
		}
	}
}
