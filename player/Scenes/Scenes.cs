// The scene registry: each scene that the game loads by name, as its .unity file would build it.
using UnityEngine;

public static partial class Scenes
{
	public static void Register()
	{
		Engine.RegisterScene("Splash", Splash);
		Engine.RegisterScene("Title", Title);
		Engine.RegisterScene("MainMenu", MainMenu);
		Engine.RegisterScene("ChapterSelection", ChapterSelection);
		Engine.RegisterScene("LevelSelection", LevelSelection);
		Engine.RegisterScene("Story", Story);
		Engine.RegisterScene("Temp_Loading", Temp_Loading);
		Engine.RegisterScene("Credit", Credit);
		Engine.RegisterScene("SunlightShop", SunlightShop);
		Engine.RegisterScene("Setting", Setting);
		Engine.RegisterScene("Game_Type_01", Game_Type_01);
	}

	// The first scene: the objects that stay for the whole game, then Splash goes on to the title.
	static void Splash()
	{
		Kit.MainCamera(3.2f);

		GameObject window = Kit.Obj("WindowManager", null, typeof(WindowManager), typeof(MyLocalization));
		window.tag = "WindowManager";

		GUITexture fade = Kit.Texture("Fade", null, 0.5f, 0.5f, 10f, Kit.ScreenWidth, Kit.ScreenHeight, "Image/Fade");
		fade.gameObject.tag = "Fade";
		fade.gameObject.layer = 2;
		fade.color = new Color(1f, 1f, 1f, 0f);
		fade.gameObject.AddComponent<CameraFade>().frames = 9;

		GUITexture background = Kit.Texture("Background", null, 0.5f, 0.5f, -10f, Kit.ScreenWidth, Kit.ScreenHeight, null);
		background.gameObject.tag = "Background";
		background.gameObject.AddComponent<BackgroundChange>().baseTexture = background;

		GameObject audio = Kit.Obj("AudioManager", null, typeof(AudioSource), typeof(AudioManager));
		audio.tag = "AudioManager";

		Kit.Obj("Splash", null, typeof(Splash));
	}
}
