using UnityEngine;

namespace myClasses
{
	public static class ResourceManager
	{
		// Drops the sprites of an object tree and unloads their textures.
		public static void UnloadSpriteRecursive(Transform root)
		{
			SpriteRenderer spriteRenderer = root.GetComponent<SpriteRenderer>();
			if (spriteRenderer && spriteRenderer.sprite)
			{
				Resources.UnloadAsset(spriteRenderer.sprite.texture);
				spriteRenderer.sprite = null;
			}
			foreach (Transform child in root)
			{
				UnloadSpriteRecursive(child);
			}
		}
	}
}
