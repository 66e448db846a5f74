/*
 * Keeps a stack of WindowData entries, one per visited scene, and routes every scene change
 * through one fade-then-load coroutine. LoadLevel pushes the entry before loading, so the next
 * scene can Peek or Pop its own parameters. Back drops the current entry and reloads the one
 * beneath it. The isLoadLevel flag blocks new requests from the start of a load until
 * OnLevelWasLoaded clears it. The object survives scene loads, so the trace persists across them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class WindowManager : MonoBehaviour {

	public enum Mode {
		NORMAL
	}

	public Mode mode;

	/// <summary>
	/// The top of the stack is the last element; Peek and Pop both work on trace[Count - 1].
	/// </summary>
	public List<WindowData> trace = new List<WindowData>();

	private bool isLoadLevel;

	void OnLevelWasLoaded(int level) {
		isLoadLevel = false;
	}

	void Start () {
		DontDestroyOnLoad (gameObject);
	}

	public void Push( WindowData data ) {
		trace.Add( data );
	}

	public WindowData Pop() {
		WindowData ret = Peek ();

		// On an empty stack Peek returns null, so Pop returns null and removes nothing.
		if( ret != null )
			trace.RemoveAt (trace.Count - 1);

		return ret;
	}

	public WindowData Peek() {
		WindowData ret = null;
		if( trace.Count > 0 ) 
			ret = trace[ trace.Count - 1 ];

		return ret;
	}

	/// <summary>
	/// Fades out through the object tagged Fade, waits 0.3 seconds for the fade, then loads. A call
	/// made while a load is already running does nothing.
	/// </summary>
	private IEnumerator LoadLevelName(string levelName) {
		if (!isLoadLevel) {
						isLoadLevel = true;
						GameObject.FindGameObjectWithTag ("Fade").SendMessage ("FadeOut");
						yield return new WaitForSeconds (0.3f);
						Application.LoadLevel(levelName);
				}
	}

	public void Back() {
		if( isLoadLevel )
			return;

		Pop ();

		// If the stack is empty after the pop, no scene is loaded.
		WindowData curWin = Peek ();
		if (curWin != null) {
			StartCoroutine ("LoadLevelName", curWin.level );
		}
	}

	/// <summary>
	/// Nothing is pushed here, so Back will not return to this level.
	/// </summary>
	public void LoadLevelWithoutTrace( string level ) {
		StartCoroutine( "LoadLevelName", level );		
	}

	public void LoadLevel( string level ) {
		if( isLoadLevel )
			return;

		Push (new WindowData (level));

		StartCoroutine( "LoadLevelName", level );		
	}

	public void LoadLevel( WindowData data ) {
		if( isLoadLevel )
			return;

		Push (data);
		
		StartCoroutine( "LoadLevelName", data.level );		
	}

	/// <summary>
	/// Removes every entry above the first entry whose level matches. With trace A,B,C,D and level
	/// B, idx is 1, so entries 3 and 2 are removed, leaving A,B. If nothing matches, idx stays -1
	/// and the whole trace is cleared.
	/// </summary>
	public void RemoveBehind( string level ) {

		int idx = -1;
		
		for( int i=0; i<trace.Count; i++ ) {
			if( trace[i].level.Equals (level) ) {
				idx = i;
				break;
			}
		}

		for( int i=trace.Count - 1; i>idx && i>=0; i-- ) {
			trace.RemoveAt ( i );			
		}
	}
}




[Serializable]
public class WindowData {
	public string level = string.Empty;

	private Hashtable data = new Hashtable ();

	public WindowData( string level ) {
		this.level = level;
	}

	/// <summary>
	/// Hashtable.Add throws on an existing key, so removing first turns Add into an overwrite.
	/// </summary>
	public void Add( object key, object value ) {
		data.Remove( key );
		data.Add (key, value);
	}

	/// <summary>
	/// Hashtable's indexer yields null for a missing key.
	/// </summary>
	public object GetValue( object key ) {
		return data [key];
	}

	public bool IsContainKey( object key ) {
		return data.Contains( key );
	}

	public void Clear() {
		data.Clear ();
	}
}
