/*
 * Holds localized text for the current language. Start takes the saved language; when none is
 * saved, it derives one from the system language and saves it. LoadLanguage parses
 * Resources/Language/<name> as XML whose child elements each give a key, a font name and text.
 * Fonts load lazily and are cached. ChangeLanguage reloads, saves the choice and refreshes every
 * GUITextLocalization.
 */
using System;
using System.Collections;
using System.IO;
using System.Xml;
using UnityEngine;

public class MyLocalization : MonoBehaviour
{
	public static string ENGLISH = "English";

	public static string KOREAN = "Korean";

	public string language;

	private Hashtable map = new Hashtable();

	private Hashtable fontMap = new Hashtable();

	private void Start()
	{
		this.language = PreferencesManager.GetLanguage();
		if (this.language.Equals(string.Empty))
		{
			this.language = this.SystemToLanguage(Application.systemLanguage);
			PreferencesManager.SetLanguage(this.language);
		}
		this.LoadLanguage(this.language);
	}

	public string GetLanguage()
	{
		return this.language;
	}

	public Font GetFont(string font)
	{
		if (!this.fontMap.ContainsKey(font))
		{
			Font value = (Font)Resources.Load("Font/" + font, typeof(Font));
			// The result is cached even when null, so a missing font is looked up only once.
			this.fontMap.Add(font, value);
		}
		return (Font)this.fontMap[font];
	}

	/// <summary>
	/// Returns null for an unknown key.
	/// </summary>
	public TextData Get(string key)
	{
		return (TextData)this.map[key];
	}

	public void LoadLanguage(string language)
	{
		this.map.Clear();
		this.fontMap.Clear();
		this.language = language;
		string path = this.LanguageToPath(language);
		TextAsset textAsset = (TextAsset)Resources.Load(path, typeof(TextAsset));
		// A missing language file leaves both tables empty, so every Get returns null.
		if (textAsset != null)
		{
			XmlDocument xmlDocument = new XmlDocument();
			xmlDocument.XmlResolver = null;
			xmlDocument.Load(new StringReader(textAsset.ToString()));
			XmlElement xml = xmlDocument.DocumentElement;
			this.LoadXml(xml);
		}
	}

	public void ChangeLanguage(string language)
	{
		this.LoadLanguage(language);
		PreferencesManager.SetLanguage(language);
		GUITextLocalization[] localizations = (GUITextLocalization[])UnityEngine.Object.FindSceneObjectsOfType(typeof(GUITextLocalization));
		for (int i = 0; i < localizations.Length; i++)
		{
			localizations[i].RefreshText();
		}
	}

	private void LoadXml(XmlElement xml)
	{
		this.map.Clear();
		this.fontMap.Clear();
		foreach (XmlElement xmlElement in xml.ChildNodes)
		{
			string key = xmlElement.GetAttribute("key");
			string font = xmlElement.GetAttribute("font");
			string innerXml = xmlElement.InnerXml;
			// InnerXml keeps entities escaped, so &amp; is turned back into &; a repeated key
			// makes Add throw.
			this.map.Add(key, new TextData(font, innerXml.Replace("&amp;", "&")));
		}
	}

	public string LanguageToPath(string language)
	{
		return "Language/" + language;
	}

	public string SystemToLanguage(SystemLanguage type)
	{
		if (type == SystemLanguage.English)
		{
			return MyLocalization.ENGLISH;
		}
		if (type == SystemLanguage.Korean)
		{
			return MyLocalization.KOREAN;
		}
		return MyLocalization.ENGLISH;
	}
}
