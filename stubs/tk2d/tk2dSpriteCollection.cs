// Stand-in for 2D Toolkit's sprite collections (the real plugin is not available here): lists of sprite names, no textures.
using System.Collections.Generic;
using UnityEngine;

public class tk2dSpriteCollectionData : MonoBehaviour
{
	public List<string> spriteNames = new List<string>();	// a sprite's id is its index here
}

public class tk2dSpriteCollection : MonoBehaviour
{
	public tk2dSpriteCollectionData spriteCollection;
}
