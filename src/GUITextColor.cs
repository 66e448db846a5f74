/*
 * Copies the inspector color onto the attached GUIText's material at Start, in edit mode too.
 */
using UnityEngine;

[ExecuteInEditMode]
public class GUITextColor : MonoBehaviour {
public Color color = Color.white;

void Start () {
    GUIText guiText = gameObject.GetComponent<GUIText>();
    guiText.material.color = color;
}
}
