// The scene "Setting", as its .unity file would build it: music and effects on/off, the language, reset (asks first),
// the test settings (open all stages, reset the review) and back.
using UnityEngine;

public static partial class Scenes
{
	static void Setting()
	{
		Kit.MainCamera(3.2f);
		GameObject root = Kit.Obj("Setting", null, typeof(TempSetting));
		Kit.Text("SettingTitle", root.transform, 0.5f, 0.9f, 1f, "", "setting_title").fontSize = 40;

		OnMouseClick_BGM bgm = SettingButton(root, "BGM", 0.3f, 0.68f, 200f, 120f, "Image/Setting/button_bgm", "setting_bgm_on").AddComponent<OnMouseClick_BGM>();
		bgm.guiText = root.transform.Find("BGMText").gameObject;
		bgm.iconDeco = Off(root, "BGMOff", 0.3f, 0.7f);
		bgm.bgmOnTextKey = "setting_bgm_on";
		bgm.bgmOffTextKey = "setting_bgm_off";

		OnMouseClick_Effect effect = SettingButton(root, "Effect", 0.7f, 0.68f, 200f, 120f, "Image/Setting/button_effect", "setting_effect_on").AddComponent<OnMouseClick_Effect>();
		effect.guiText = root.transform.Find("EffectText").gameObject;
		effect.iconDeco = Off(root, "EffectOff", 0.7f, 0.7f);
		effect.EffectOnTextKey = "setting_effect_on";
		effect.EffectOffTextKey = "setting_effect_off";

		SettingButton(root, "Language", 0.3f, 0.42f, 200f, 120f, "Image/Setting/button_language", "setting_language")
			.AddComponent<OnClick_ChangeLanguage>().langs = new string[] { MyLocalization.ENGLISH, MyLocalization.KOREAN };

		OnMouseClick_ResetGame reset = SettingButton(root, "Reset", 0.7f, 0.42f, 200f, 120f, "Image/Setting/button_reset", "setting_reset").AddComponent<OnMouseClick_ResetGame>();
		reset.dialogPrefab = Kit.DialogYesNo();
		reset.msgKey = "setting_reset_msg";

		// The test settings: buttons that send their message to TempSetting.
		Kit.Text("TestTitle", root.transform, 0.5f, 0.27f, 1f, "", "setting_test");
		string[] messages = { "OpenAllStage", "ResetReview" }, keys = { "setting_open_all_stage", "setting_reset_review" };
		for (int i = 0; i < 2; i++) {
			OnClick_SendMessage send = SettingButton(root, messages[i], 0.3f + 0.4f * i, 0.15f, 280f, 60f, "Image/Setting/button_test", keys[i]).AddComponent<OnClick_SendMessage>();
			send.receiver = root;
			send.message = messages[i];
		}

		Button("Back", 0.08f, 0.9f, "Image/Common/button_back").AddComponent<OnMouseClick_Back>();	// also the Android back key
	}

	// A button (TouchButton sends it OnMouseClick) and its label NAME + "Text" over it (layer 2: touches go through to the button).
	static GameObject SettingButton(GameObject root, string name, float vx, float vy, float w, float h, string texture, string key)
	{
		GameObject button = Kit.Texture(name, root.transform, vx, vy, 1f, w, h, texture).gameObject;
		button.AddComponent<TouchButton>();
		Kit.Text(name + "Text", root.transform, vx, h > 60f ? vy - 0.06f : vy, 2f, "", key).gameObject.layer = 2;
		return button;
	}

	// The "off" mark over a button's icon, shown while its sound is off.
	static GameObject Off(GameObject root, string name, float vx, float vy)
	{
		GameObject off = Kit.Texture(name, root.transform, vx, vy, 3f, 64f, 64f, "Image/Setting/icon_off").gameObject;
		off.layer = 2;
		return off;
	}
}
