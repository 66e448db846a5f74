// The start and the menus, as their .unity files would build them: Title, MainMenu, ChapterSelection, LevelSelection,
// Story, Temp_Loading and Credit.
using System.Collections.Generic;
using UnityEngine;

public static partial class Scenes
{
	// A touch anywhere (through the input manager) or a few seconds go on to the main menu.
	static void Title()
	{
		Kit.MainCamera(3.2f);
		GUITexture title = Kit.Texture("Title", null, 0.5f, 0.5f, 0f, Kit.ScreenWidth, Kit.ScreenHeight, "Image/Title/title");
		title.gameObject.AddComponent<TitleTouch>();
		Kit.Text("TouchScreen", null, 0.5f, 0.2f, 1f, "", "title_touch").gameObject.AddComponent<TouchScreen_LoadMain>().delay = 5f;
		Kit.Obj("InputManager", null, typeof(InputManager)).GetComponent<InputManager>().receiver = title.gameObject;
		Toast();
	}

	static void MainMenu()
	{
		Kit.MainCamera(3.2f);
		GameObject menu = Kit.Obj("MainMenu", null, typeof(MainMenu), typeof(GiveSunlight));
		GiveSunlight gift = menu.GetComponent<GiveSunlight>();
		gift.okDialogPrefab = Kit.DialogOK();
		gift.give50TextKey = "give_sunlight_50";
		gift.give100TextKey = "give_sunlight_100";

		// The two halves of the menu's art slide away to the bottom corners before the chapters come.
		GameObject left = Panel("LeftBottom", new Vector3(-2.4f, -1.6f, 1f), typeof(LeftBottom));
		GameObject right = Panel("RightBottom", new Vector3(2.4f, -1.6f, 1f), typeof(RightBottom));
		OnClick_HideAndLoadLevel play = Button("Play", 0.5f, 0.5f, "Image/MainMenu/button_play").AddComponent<OnClick_HideAndLoadLevel>();
		play.left = left;
		play.right = right;
		play.level = "ChapterSelection";

		GUITexture sunlight = Kit.Texture("Sunlight", null, 0.2f, 0.2f, 2f, 64f, 64f, "Image/MainMenu/sunlight");
		sunlight.gameObject.layer = 2;
		GameObject effect = Kit.Texture("SunlightEffect", null, 0.2f, 0.2f, 3f, 96f, 96f, "Image/MainMenu/sunlight_effect").gameObject;
		effect.SetActiveRecursively(false);
		sunlight.gameObject.AddComponent<OnMouseDown_Sunlight>().effect = effect;
		GameObject shop = Button("Shop", 0.2f, 0.2f, "Image/MainMenu/button_shop");
		shop.AddComponent<SunlighShopButton>().sunlight = sunlight.gameObject;
		shop.AddComponent<OnMouseClick_LoadLevel>().level = "SunlightShop";
		Button("Setting", 0.65f, 0.2f, "Image/MainMenu/button_setting").AddComponent<OnMouseClick_LoadLevel>().level = "Setting";
		Button("Credit", 0.8f, 0.2f, "Image/MainMenu/button_credit").AddComponent<OnMouseClick_LoadLevel>().level = "Credit";
		Toast();
	}

	// The chapter strip: a drag scrolls it and it snaps to the nearest chapter; a click opens the chapter.
	static void ChapterSelection()
	{
		Kit.MainCamera(3.2f);
		GameObject manager = Kit.Obj("GameManager", null, typeof(LevelStar), typeof(OnMouseClick_Back));	// the Android back key
		manager.tag = "GameManager";
		manager.GetComponent<LevelStar>().scoreText = Kit.Text("StarScore", null, 0.9f, 0.9f, 1f, "", null);

		GameObject strip = Kit.Obj("ChapterScroll", null, typeof(HorizontalScrollView));
		HorizontalScrollView scroll = strip.GetComponent<HorizontalScrollView>();
		scroll.dragLimitX = 0.1f;
		for (int i = 1; i <= 5; i++) {
			GameObject chapter = Kit.Obj("Chapter" + i, strip.transform, new Vector3((i - 1) * 3f, 0f, 0f), typeof(ChapterFrame), typeof(BoxCollider), typeof(TextMesh));
			chapter.layer = 11;
			chapter.GetComponent<ChapterFrame>().currentChapter = i;
			chapter.GetComponent<BoxCollider>().size = new Vector3(4f, 4f, 1f);
			chapter.GetComponent<TextMesh>().text = "Chapter " + i;
			GameObject effect = Kit.Obj("ChapterEffect", chapter.transform, typeof(TextMesh));	// the pressed look, while a touch holds the chapter
			effect.GetComponent<TextMesh>().text = "[ Chapter " + i + " ]";
			effect.active = false;
			chapter.GetComponent<ChapterFrame>().effect = effect;
			float size = i == 1 ? scroll.maxSize : scroll.minSize;
			chapter.transform.localScale = new Vector3(size, size, 1f);
			scroll.chapters.Add(chapter);
		}
		Kit.Obj("InputManager", null, typeof(InputManager)).GetComponent<InputManager>().receiver = strip;

		// The corner art slides in, and out again before going back.
		OnClick_HideAndBack back = Button("Back", 0.08f, 0.9f, "Image/Common/button_back").AddComponent<OnClick_HideAndBack>();
		back.left = Panel("LeftBottom", new Vector3(-3.6f, -2.4f, 1f), typeof(LeftBottom));
		back.right = Panel("RightBottom", new Vector3(3.6f, -2.4f, 1f), typeof(RightBottom));
		back.left.GetComponent<LeftBottom>().onStart = true;
		back.left.GetComponent<LeftBottom>().direction = LeftBottom.Direction.BACKWARD;
		back.right.GetComponent<RightBottom>().onStart = true;
		back.right.GetComponent<RightBottom>().direction = RightBottom.Direction.BACKWARD;
	}

	// The chapter's 20 levels: open ones with their stars, locked ones; the chapter's star total and title.
	static void LevelSelection()
	{
		Kit.MainCamera(3.2f);
		GameObject manager = Kit.Obj("GameManager", null, typeof(LevelSelection), typeof(Initializer_LevelSelection), typeof(GiveReview));
		manager.tag = "GameManager";
		GiveReview review = manager.GetComponent<GiveReview>();
		review.dialogPrefab = Kit.DialogYesNo();
		review.msgKey = "review_msg";
		review.sunlight = 50;
		review.googleUrl = "market://details?id=com.example.tentacle";

		GUITexture frame = Kit.Texture("Frame", null, 0.5f, 0.5f, 0f, 0f, 0f, null);
		frame.transform.localScale = Vector3.one;	// full screen, so that the levels under it keep their places
		frame.gameObject.AddComponent<LevelFrame>();
		for (int i = 0; i < 20; i++) {
			float vx = 0.18f + 0.16f * (i % 5), vy = 0.7f - 0.15f * (i / 5);
			GUITexture bubble = Kit.Texture("Level" + (i + 1).ToString("D2"), frame.transform, vx, vy, 1f, 80f, 80f, null);
			bubble.gameObject.AddComponent<TouchButton>();
			Level level = bubble.gameObject.AddComponent<Level>();
			level.level = i + 1;
			level.frame = bubble;
			level.label = Kit.Text("Label" + (i + 1).ToString("D2"), frame.transform, vx, vy, 2f, (i + 1).ToString(), null).gameObject;
			level.label.layer = 2;
			for (int s = 0; s < 3; s++) {
				level.stars[s] = Kit.Texture("Star", frame.transform, vx + (s - 1) * 0.025f, vy - 0.06f, 2f, 20f, 20f, "Image/LevelSelection/level_star").gameObject;
				level.stars[s].layer = 2;
			}
		}

		GUIText stars = Kit.Text("StarScore", null, 0.9f, 0.9f, 1f, "", null);
		stars.gameObject.AddComponent<LevelStar>().scoreText = stars;
		LevelSelection selection = manager.GetComponent<LevelSelection>();
		selection.frame = frame.gameObject;
		selection.backgroundDeco = frame.gameObject;
		selection.starScore = stars.gameObject;
		selection.chapterTitle = Kit.Text("ChapterTitle", null, 0.5f, 0.9f, 1f, "", "chapter_01_title").gameObject;
		Button("Back", 0.08f, 0.9f, "Image/Common/button_back").AddComponent<OnMouseClick_Back>();
	}

	// The chapter's story slides by, then the level loads; a touch skips it.
	static void Story()
	{
		Kit.MainCamera(3.2f);
		GUITexture story = Kit.Texture("Story", null, 0.5f, 0.5f, 0f, 0f, 0f, null);
		story.transform.localScale = Vector3.one;
		story.gameObject.AddComponent<StoryAni>().duration = 6f;
	}

	// Reads the level's map, shows its loading image and texts, and goes on to the game (or back, without a map).
	static void Temp_Loading()
	{
		Kit.MainCamera(3.2f);
		GameLoad_Type_01 load = Kit.Obj("Loading", null, typeof(GameLoad_Type_01)).GetComponent<GameLoad_Type_01>();
		load.loadingImg = Kit.Texture("LoadingImage", null, 0.5f, 0.6f, 0f, 480f, 320f, "Image/Loading/loading_01").gameObject;
		load.loadingImg.AddComponent<LoadingImage>();
		load.loadingText01 = Kit.Text("LoadingText01", null, 0.5f, 0.25f, 1f, "", "loading_text_default_01").gameObject;
		load.loadingText02 = Kit.Text("LoadingText02", null, 0.5f, 0.18f, 1f, "", "loading_text_default_02").gameObject;
		load.loadingText03 = Kit.Text("LoadingText03", null, 0.5f, 0.11f, 1f, "", "loading_text_default_03").gameObject;
	}

	static void Credit()
	{
		Kit.MainCamera(3.2f);
		Kit.Obj("Credit", null, typeof(CreditManager));
		Kit.Text("CreditText", null, 0.5f, 0.5f, 1f, "", "credit_text");
		Button("Back", 0.08f, 0.9f, "Image/Common/button_back").AddComponent<OnMouseClick_Back>();
	}

	// A GUITexture button (TouchButton sends it OnMouseClick).
	static GameObject Button(string name, float vx, float vy, string texture)
	{
		GameObject button = Kit.Texture(name, null, vx, vy, 1f, 120f, 80f, texture).gameObject;
		button.AddComponent<TouchButton>();
		return button;
	}

	// World-space art with a renderer (LeftBottom / RightBottom move it by its size).
	static GameObject Panel(string name, Vector3 position, System.Type mover)
	{
		GameObject panel = Kit.Obj(name, null, position, typeof(MeshRenderer), mover);
		panel.GetComponent<MeshRenderer>().size = new Vector3(4.8f, 3.2f, 0f);
		return panel;
	}

	// Android's back key: once shows the toast, twice within its time quits.
	static void Toast()
	{
		Toast toast = Kit.Obj("Toast", null, typeof(Toast)).GetComponent<Toast>();
		toast.duration = 2f;
		toast.background = Kit.Texture("ToastBackground", toast.transform, 0.5f, 0.15f, 30f, 400f, 60f, "Image/Toast/toast_bg");
		toast.background.gameObject.layer = 2;
		toast.text = Kit.Text("ToastText", toast.transform, 0.5f, 0.15f, 31f, "", "toast_quit");
		toast.text.gameObject.layer = 2;
	}
}
