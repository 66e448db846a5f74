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
			this.fontMap.Add(font, value);
		}
		return (Font)this.fontMap[font];
	}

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
		if (textAsset != null)
		{
			XmlDocument xmlDocument = null;
			XmlElement xml = null;
			xmlDocument = new XmlDocument();
			xmlDocument.XmlResolver = null;
			xmlDocument.Load(new StringReader(textAsset.ToString()));
			xml = xmlDocument.DocumentElement;
			this.LoadXml(xml);
		}
	}

	public void ChangeLanguage(string language)
	{
		this.LoadLanguage(language);
		PreferencesManager.SetLanguage(language);
		GUITextLocalization[] array = (GUITextLocalization[])UnityEngine.Object.FindSceneObjectsOfType(typeof(GUITextLocalization));
		GUITextLocalization[] array2 = array;
		for (int i = 0; i < array2.Length; i++)
		{
			GUITextLocalization gUITextLocalization = array2[i];
			gUITextLocalization.RefreshText();
		}
	}

	private void LoadXml(XmlElement xml)
	{
		this.map.Clear();
		this.fontMap.Clear();
		foreach (XmlElement xmlElement in xml.ChildNodes)
		{
			string attribute = xmlElement.GetAttribute("key");
			string attribute2 = xmlElement.GetAttribute("font");
			string innerXml = xmlElement.InnerXml;
			this.map.Add(attribute, new TextData(attribute2, innerXml.Replace("&amp;", "&")));
		}
	}

	public string LanguageToPath(string language)
	{
		string text = "Language/";
		text += language;
		return text;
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
