// What the absent .unity and .prefab files would hold, built in code: small builders that the scenes share.
using System;
using UnityEngine;

public static class Kit
{
	public const int ScreenWidth = 960, ScreenHeight = 640;

	// An object with its components, under a parent (keeping its local position), on the parent's layer.
	public static GameObject Obj(string name, Transform parent, params Type[] components)
	{
		GameObject g = new GameObject(name, components);
		if (parent != null) {
			g.transform.parent = parent;
			g.transform.localPosition = Vector3.zero;
			g.layer = parent.gameObject.layer;
		}
		return g;
	}

	public static GameObject Obj(string name, Transform parent, Vector3 localPosition, params Type[] components)
	{
		GameObject g = Obj(name, parent, components);
		g.transform.localPosition = localPosition;
		return g;
	}

	public static T Add<T>(GameObject g) where T : Component { return g.AddComponent<T>(); }

	// The orthographic main camera looking at the board from z = -10.
	public static Camera MainCamera(float orthographicSize)
	{
		GameObject g = Obj("Main Camera", null, new Vector3(0f, 0f, -10f), typeof(Camera));
		g.tag = "MainCamera";
		Camera cam = g.GetComponent<Camera>();
		cam.orthographicSize = orthographicSize;
		return cam;
	}

	// A GUITexture centred at a viewport point, w x h pixels, showing a texture from Resources (blank placeholder art).
	public static GUITexture Texture(string name, Transform parent, float vx, float vy, float z, float w, float h, string texture)
	{
		GameObject g = Obj(name, parent, typeof(GUITexture));
		g.transform.position = new Vector3(vx, vy, z);
		g.transform.localScale = Vector3.zero;
		GUITexture t = g.GetComponent<GUITexture>();
		t.pixelInset = new Rect(-w / 2f, -h / 2f, w, h);
		t.color = Color.gray;
		if (texture != null) t.texture = (Texture)Resources.Load(texture, typeof(Texture));
		return t;
	}

	// A GUIText at a viewport point; with a key it takes its text from the language file (GUITextLocalization).
	public static GUIText Text(string name, Transform parent, float vx, float vy, float z, string text, string key)
	{
		GameObject g = Obj(name, parent, typeof(GUIText));
		g.transform.position = new Vector3(vx, vy, z);
		g.transform.localScale = Vector3.one;
		GUIText t = g.GetComponent<GUIText>();
		t.anchor = TextAnchor.MiddleCenter;
		t.text = text ?? "";
		if (key != null) g.AddComponent<GUITextLocalization>().key = key;
		return t;
	}

	// The Dialog_OK prefab: a popup (tag "Popup") with its message and the button "OK", whose TouchButton sends the click to the dialog.
	public static GameObject DialogOK()
	{
		GameObject dialog = Dialog(typeof(Dialog_OK));
		dialog.GetComponent<Dialog_OK>().guiText = dialog.transform.Find("Text").guiText;
		DialogButton("OK", dialog, 0.5f, "dialog_ok");
		return Engine.Prefab(dialog);
	}

	// The Dialog_YesNo prefab: the message and the buttons "Yes" and "No".
	public static GameObject DialogYesNo()
	{
		GameObject dialog = Dialog(typeof(Dialog_YesNo));
		dialog.GetComponent<Dialog_YesNo>().guiText = dialog.transform.Find("Text").guiText;
		DialogButton("Yes", dialog, 0.4f, "dialog_yes");
		DialogButton("No", dialog, 0.6f, "dialog_no");
		return Engine.Prefab(dialog);
	}

	static GameObject Dialog(Type script)
	{
		GameObject dialog = Obj(script.Name, null, script);
		dialog.tag = "Popup";
		Texture("Frame", dialog.transform, 0.5f, 0.5f, 20f, 600f, 360f, "Image/Dialog/dialog_bg");
		Text("Text", dialog.transform, 0.5f, 0.6f, 21f, "", null).gameObject.layer = 2;
		return dialog;
	}

	static void DialogButton(string name, GameObject dialog, float vx, string key)
	{
		TextButton(name, dialog.transform, vx, 0.35f, 21f, key, 40).GetComponent<TouchButton>().receiver = dialog;
	}

	// A text button (its label from the language file) with the TouchButton that turns a touch into OnMouseClick.
	public static GameObject TextButton(string name, Transform parent, float vx, float vy, float z, string key, int fontSize)
	{
		GUIText text = Text(name, parent, vx, vy, z, name, key);
		text.fontSize = fontSize;
		text.gameObject.AddComponent<TouchButton>();
		return text.gameObject;
	}
}
