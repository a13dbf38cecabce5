using UnityEngine;

// Marks what a surface is made of, for the hero's footstep and landing sounds.
public class SoundMaterial : MonoBehaviour
{
	public enum SoundMaterials { letter, metal, stone, wood }

	public SoundMaterials thisMaterial;
}
