/*
 * Each click moves to the next entry in langs and applies it through MyLocalization, starting from
 * the current language's index; e.g. with three entries and count 2, a click wraps to 0.
 */
using System;
using UnityEngine;

public class OnClick_ChangeLanguage : MonoBehaviour
{
	public string[] langs;

	public int count;

	private MyLocalization localization;

	private void Start()
	{
		this.localization = GameObject.FindGameObjectWithTag("WindowManager").GetComponent<MyLocalization>();
		string language = this.localization.GetLanguage();
		for (int i = 0; this.langs != null && i < this.langs.Length; i++)
		{
			if (this.langs[i].Equals(language))
			{
				this.count = i;
			}
		}
	}

	private void OnMouseClick()
	{
		this.count = (this.count + 1) % this.langs.Length;
		this.localization.ChangeLanguage(this.langs[this.count]);
	}
}
