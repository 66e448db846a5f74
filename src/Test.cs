using UnityEngine;

public class Test : MonoBehaviour {

// Use this for initialization
void Start () {
    TextMesh tm = gameObject.GetComponent<TextMesh>();
    // Needs a TextMesh on the same object, or this line throws.
    tm.text = "Hello";
    Debug.Log("aa");
}

// Update is called once per frame
void Update () {
}
}
