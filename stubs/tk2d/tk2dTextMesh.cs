// Stand-in for 2D Toolkit's tk2dTextMesh (the real plugin is not available here): its text, no mesh to build.
using UnityEngine;

public class tk2dTextMesh : MonoBehaviour
{
	public string text = "";

	public void Commit() { }
}
