/*
 * Builds in code the objects of scene 0 and scene 1. It registers build_loading and build_game
 * under the indexes SceneManager.LoadScene uses, and keeps the built pieces in static fields for
 * Program to read. start_servers runs the promotion and game servers once and routes HTTP through
 * the promotion server by proxy variables. load_player_data swaps in a fresh G_CLIENT_DATA holding
 * the player's team and tables. start_servers must run before build_game, which copies
 * game_server.url into G_HTTP, and load_player_data before scene 1 starts, since V_GAME reads
 * G_CLIENT_DATA there.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Defective.JSON;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The host's part: builds in code what the two scenes would hold, registers them as the build
/// settings list them, starts the stand-in servers and gives the player's data. Public, so that
/// the tests play the same scenes.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// Used both as the key of the promotion entry whose showing is true and as
	/// CrossMarketing.gameId.
	/// </summary>
	public const string game_id = "com.example.brawlers";
	public const string player_id = "player-1";

	public static PromoServer promo;
	public static GameServer game_server;

	// Scene 0
	public static TestRationaleDialogExample rationale;
	public static Canvas canvas;
	public static UIButton login_button;
	public static G_LOADING loading;
	public static CrossMarketing cross;
	public static PlayCoinUnityClient playcoin;

	// Scene 1
	public static GameObject character;
	public static GameObject enemy_fire;
	public static GameObject locale_origin, locale_china, china_hidden, playcoin_on, playcoin_off;
	public static G_ChangeObjectByLocale locale_atlas;
	public static G_ChangeSpriteByLocale locale_sprite;
	public static Basics basics;
	public static Sequences sequences;

	/// <summary>
	/// Starts the promotion and game servers once; the promotion's fixed addresses reach its
	/// server through the proxy setting.
	/// </summary>
	public static void start_servers()
	{
		// The guard checks promo alone: a second call returns at once and keeps the running
		// servers and the proxy settings.
		if (promo != null) return;
		// Two entries: this game, with showing true, and a second one with showing false.
		promo = (PromoServer)new PromoServer(new Dictionary<string, PromoServer.Game>
		{
			[game_id] = new PromoServer.Game { showing = true, file = "brawlers_banner", store = "com.example.fishing" },
			["com.example.retired"] = new PromoServer.Game { showing = false, file = "retired_banner", store = "com.example.retired" },
		}).Start();
		game_server = (GameServer)new GameServer().Start();
		Environment.SetEnvironmentVariable("http_proxy", promo.url);
		Environment.SetEnvironmentVariable("no_proxy", "127.0.0.1,localhost");
	}

	public static void register()
	{
		// Each index and name pair a builder with a scene; Program loads index 0 first.
		Engine.AddScene(0, "0_Loading", build_loading);
		Engine.AddScene(1, "1_Game", build_game);
	}

	/// <summary>
	/// The player's data: a team of three, the character and item tables, the id, auto play.
	/// </summary>
	public static void load_player_data()
	{
		// Assigning a new object replaces the static default, so every buff flag starts false and
		// g_i_gamePlay_char starts at 0.
		G_CLIENT_DATA data = G_CLIENT_DATA.instance = new G_CLIENT_DATA();
		data.g_myId = player_id;
		data.g_b_auto = true;
		// The three owned characters are numbers 0, 1 and 9, the same numbers build_battle puts in
		// V_GAME.m_i_charList.
		data.g_json_char_get_list = JSONObject.Create(@"[
			{""char_no"":0,""char_level"":3,""char_power"":10,""char_def"":5,""char_hp"":200},
			{""char_no"":1,""char_level"":1,""char_power"":12,""char_def"":6,""char_hp"":180},
			{""char_no"":9,""char_level"":10,""char_power"":20,""char_def"":8,""char_hp"":250}]").list;
		// The table also lists character 10, which no team member uses.
		data.g_json_char_set_list = JSONObject.Create(@"[
			{""character_no"":0,""character_up_power"":2,""character_up_def"":1,""character_up_hp"":10,""char_skill_distance"":""0,50&0,50&2,0&3,0&6,0""},
			{""character_no"":1,""character_up_power"":3,""character_up_def"":1,""character_up_hp"":8,""char_skill_distance"":""0,40&0,40&0,40&0,40&0,40""},
			{""character_no"":9,""character_up_power"":2,""character_up_def"":2,""character_up_hp"":12,""char_skill_distance"":""0,60&0,60&2,0&4,0&3,0""},
			{""character_no"":10,""character_up_power"":4,""character_up_def"":3,""character_up_hp"":15,""char_skill_distance"":""0,70&0,70&2,0&4,0&3,0""}]").list;
		// Items for team members 0 and 1, both with equip_no 1 from the table below.
		data.g_json_equip_get_list = JSONObject.Create(@"[
			{""equip_char_id"":0,""equip_join"":1,""equip_no"":1,""equip_up"":4,""equip_level"":4},
			{""equip_char_id"":1,""equip_join"":0,""equip_no"":1,""equip_up"":2,""equip_level"":2}]").list;
		data.g_json_equip_set_list = JSONObject.Create(@"[
			{""equip_no"":1,""equip_power"":5,""equip_up_power"":1,""equip_def"":2,""equip_up_def"":0,""equip_hp"":20,""equip_up_hp"":5}]").list;
	}

	/// <summary>
	/// With no parent the object stays at the root; SetParent with false keeps its local position,
	/// rotation and scale rather than its world ones.
	/// </summary>
	static GameObject make(string name, Transform parent, params Type[] components)
	{
		GameObject go = new GameObject(name, components);
		if (parent != null) go.transform.SetParent(parent, false);
		return go;
	}

	/// <summary>
	/// The position is set after parenting, so x and y are in the parent's space.
	/// </summary>
	static GameObject make_at(string name, Transform parent, float x, float y, params Type[] components)
	{
		GameObject go = make(name, parent, components);
		go.transform.localPosition = new Vector3(x, y, 0);
		return go;
	}

	/// <summary>
	/// Returns the same object, so a deactivation can wrap a make call inline.
	/// </summary>
	static GameObject hidden(GameObject go)
	{
		go.SetActive(false);
		return go;
	}

	/// <summary>Sets a private [SerializeField], as the inspector would.</summary>
	static void set_field(object target, string field, object value)
	{
		// Only non-public instance fields declared on the object's own type are found; a wrong
		// name makes GetField return null, and SetValue then throws a NullReferenceException.
		target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
	}

	static AudioClip[] clips(string prefix, int count)
	{
		AudioClip[] list = new AudioClip[count];
		// Names run from prefix0 to prefix followed by count-1: clips("skill_", 33) gives skill_0
		// through skill_32.
		for (int i = 0; i < count; i++) list[i] = new AudioClip { name = prefix + i };
		return list;
	}

	/// <summary>Scene 0: the permission dialog, the loading bar, the promotion banner, PlayCoin.</summary>
	public static void build_loading()
	{
		canvas = make("Canvas", null, typeof(RectTransform), typeof(Canvas)).GetComponent<Canvas>();
		// The dialog is built with no parent and turned into a prefab; its child named OK is the
		// one Program finds and taps.
		GameObject dialog = make("RationaleDialog", null, typeof(RectTransform), typeof(ExampleRationaleDialog));
		ExampleRationaleDialog d = dialog.GetComponent<ExampleRationaleDialog>();
		d.text = make("Text", dialog.transform, typeof(RectTransform), typeof(Text)).GetComponent<Text>();
		d.m_btn_ok = make("OK", dialog.transform, typeof(RectTransform), typeof(Button)).GetComponent<Button>();
		Engine.MakePrefab(dialog);
		login_button = make("LoginButton", canvas.transform, typeof(UIButton)).GetComponent<UIButton>();
		// Starts disabled; Program prints its state after the permission step.
		login_button.enabled = false;
		rationale = make("Permission", null, typeof(TestRationaleDialogExample)).GetComponent<TestRationaleDialogExample>();
		// mainCanvas and rationaleDialogPrefab are private, so reflection fills them, while button
		// is public and set directly.
		set_field(rationale, "mainCanvas", canvas);
		set_field(rationale, "rationaleDialogPrefab", dialog);
		rationale.button = login_button;

		loading = make("Loading", null, typeof(G_LOADING)).GetComponent<G_LOADING>();
		loading.m_slider_progress = make("Slider", loading.transform, typeof(UISlider)).GetComponent<UISlider>();
		// Starts at 0, so the loading prints begin from an empty bar.
		loading.m_slider_progress.value = 0;
		loading.m_label_progress = make("Label", loading.transform, typeof(UILabel)).GetComponent<UILabel>();

		cross = make("CrossMarketing", null, typeof(RectTransform), typeof(CrossMarketing)).GetComponent<CrossMarketing>();
		cross.gameId = game_id;
		foreach (string mode in new[] { "Shrink", "Expand" })
		{
			// Both panels start hidden, each with a Main button and a Close button; Main starts at
			// x -1440, and Program prints its x before and after half a second of frames.
			GameObject panel = hidden(make(mode, cross.transform, typeof(RectTransform)));
			GameObject main = make("Main", panel.transform, typeof(RectTransform), typeof(Button), typeof(RawImage));
			((RectTransform)main.transform).anchoredPosition = new Vector2(-1440, 0);
			Button close = make("Close", panel.transform, typeof(RectTransform), typeof(Button)).GetComponent<Button>();
			// Program uses only the Shrink panel's buttons; Expand is wired the same way.
			if (mode == "Shrink") { cross.shrink_object = panel; cross.b_shrink_main = main.GetComponent<Button>(); cross.b_shrink_close = close; }
			else { cross.expand_object = panel; cross.b_expand_main = main.GetComponent<Button>(); cross.b_expand_close = close; }
		}
		playcoin = make("PlayCoin", null, typeof(PlayCoinUnityClient)).GetComponent<PlayCoinUnityClient>();
	}

	/// <summary>Scene 1: texts, locale and PlayCoin parts, sound, popup, server clients and the battle.</summary>
	public static void build_game()
	{
		// NGUI's root scales pixels to world units.
		GameObject root = make("UI Root", null);
		// 1280 pixels span 2 world units, so a point 640 px from the centre sits 1 unit away.
		root.transform.localScale = Vector3.one * (2f / 1280f);
		// Battle holds the fighters and their projectiles; HUD holds the labels, slots and popups.
		GameObject panel = make("Battle", root.transform);
		GameObject hud = make("HUD", root.transform);

		G_LANGUAGE lang = make("G_LANGUAGE", hud.transform, typeof(G_LANGUAGE)).GetComponent<G_LANGUAGE>();
		// Every public UILabel field gets its own child label named after the field, and every
		// UILabel[] field gets an array of them: 4 for m_label_shop_tab and 2 for the others, so
		// the index 0 that Program reads is always present.
		foreach (FieldInfo f in typeof(G_LANGUAGE).GetFields())
			if (f.FieldType == typeof(UILabel))
				f.SetValue(lang, make(f.Name, lang.transform, typeof(UILabel)).GetComponent<UILabel>());
			else if (f.FieldType == typeof(UILabel[]))
			{
				UILabel[] labels = new UILabel[f.Name == "m_label_shop_tab" ? 4 : 2];
				for (int i = 0; i < labels.Length; i++) labels[i] = make(f.Name + i, lang.transform, typeof(UILabel)).GetComponent<UILabel>();
				f.SetValue(lang, labels);
			}
		// Shop and mission labels hold their placeholder words.
		foreach (UILabel l in lang.m_label_shop_gold_item) l.text = "1000 GOLD";
		foreach (UILabel l in lang.m_label_shop_dia_item) l.text = "30 DIA";
		foreach (UILabel l in lang.m_label_shop_lightning_item) l.text = "5 LIGHTING";
		foreach (UILabel l in lang.m_label_shop_unit_item) l.text = "MEDICINE LEVEL 2";
		foreach (UILabel l in lang.m_label_mission_bonus) l.text = "奖金 100";
		foreach (UILabel l in lang.m_label_mission_receive) l.text = "Receive";

		locale_atlas = make("Logo", hud.transform, typeof(UISprite), typeof(G_ChangeObjectByLocale)).GetComponent<G_ChangeObjectByLocale>();
		// Each chained assignment fills the component's field and the static field at once.
		locale_atlas.origin = locale_origin = make("LogoOrigin", hud.transform);
		locale_atlas.china = locale_china = make("LogoChina", hud.transform);
		locale_atlas.isGameObjectActive = locale_atlas.isResourcesLoad = true;
		locale_atlas.path = "logo";
		locale_sprite = make("Title", hud.transform, typeof(UI2DSprite), typeof(G_ChangeSpriteByLocale)).GetComponent<G_ChangeSpriteByLocale>();
		locale_sprite.sprite = locale_sprite.GetComponent<UI2DSprite>();
		// The two sprites differ only by name; Program prints the chosen name to show which locale
		// was picked.
		locale_sprite.origin = new Sprite { name = "title_kr" };
		locale_sprite.china = new Sprite { name = "title_cn" };
		china_hidden = make("NotInChina", hud.transform, typeof(DeaciveByLocale));
		playcoin_off = make("PlayCoinOff", hud.transform, typeof(DisableByPlayCoin));
		playcoin_on = make("PlayCoinOn", hud.transform, typeof(UIButton), typeof(EnableByPlayCoin));
		playcoin_on.GetComponent<EnableByPlayCoin>().button = playcoin_on.GetComponent<UIButton>();

		G_SOUND sound = make("G_SOUND", null, typeof(AudioSource), typeof(G_SOUND)).GetComponent<G_SOUND>();
		sound.m_audio = sound.GetComponent<AudioSource>();
		// These counts bound the indexes G_SOUND accepts: a skill index of 33 or more would be out
		// of range.
		sound.m_clip_character = clips("character_", 10);
		sound.m_clip_skill = clips("skill_", 33);
		sound.m_clip_click = clips("click_", 1);
		G_POPUP popup = make("G_POPUP", hud.transform, typeof(G_POPUP)).GetComponent<G_POPUP>();
		// The notice stays hidden until pop_notice_ok_open activates it and sets its label.
		popup.m_obj_notice = hidden(make("Notice", hud.transform));
		popup.m_label_notice = make("Label", popup.m_obj_notice.transform, typeof(UILabel)).GetComponent<UILabel>();
		// game_server must already exist when this line runs, so start_servers has to be called
		// before scene 1 is built.
		make("G_HTTP", null, typeof(G_HTTP)).GetComponent<G_HTTP>().m_s_url = game_server.url;
		make("G_DB", null, typeof(G_DB));
		make("G_CLIENT", null, typeof(G_CLIENT));

		// The background is a child of UI Root; play_bg_shake moves it, and Program's punch line
		// reads its local x.
		make("Controller", null, typeof(ThidPersonExampleController)).GetComponent<ThidPersonExampleController>().bg = make("Background", root.transform);
		build_battle(panel, hud);

		Plugin_UnityAD ad = make("Plugin_UnityAD", hud.transform, typeof(Plugin_UnityAD)).GetComponent<Plugin_UnityAD>();
		ad.inGame = true;
		// Every public GameObject field on Plugin_UnityAD gets its own hidden child named after
		// the field.
		foreach (FieldInfo f in typeof(Plugin_UnityAD).GetFields())
			if (f.FieldType == typeof(GameObject)) f.SetValue(ad, hidden(make(f.Name, hud.transform)));

		basics = make("Basics", null, typeof(Basics)).GetComponent<Basics>();
		basics.cubeA = make("CubeA", null).transform;
		// CubeB starts 3 units to the right of CubeA, which sits at the origin.
		basics.cubeB = make_at("CubeB", null, 3, 0).transform;
		sequences = make("Sequences", null, typeof(Sequences)).GetComponent<Sequences>();
		sequences.target = make("Cube", null).transform;
	}

	/// <summary>A team of three, four skill slots, two helpers, three enemies and an enemy projectile.</summary>
	static void build_battle(GameObject panel, GameObject hud)
	{
		V_GAME v = make("V_GAME", null, typeof(V_GAME)).GetComponent<V_GAME>();
		// The team's parent; since panel sits under UI Root, its position (-300, -100) is in pixel
		// units.
		v.m_obj_character = character = make_at("Character", panel.transform, -300, -100);
		// Team order: member 0 plays character 0, member 1 plays character 1 and member 2 plays
		// character 9.
		v.m_i_charList = new[] { 0, 1, 9 };
		UISlider top_hp = make("TopHp", hud.transform, typeof(UISlider)).GetComponent<UISlider>();
		v.m_obj_chars = new GameObject[3];
		for (int i = 0; i < 3; i++)
		{
			// All three members are children of Character, so Program's parent.parent from a
			// member reaches the Battle panel.
			GameObject go = v.m_obj_chars[i] = make("char" + i, character.transform, typeof(UISprite), typeof(UISpriteAnimation), typeof(M_CHARACTER));
			M_CHARACTER c = go.GetComponent<M_CHARACTER>();
			c.m_slider_hp = make("hp", go.transform, typeof(M_ROTATIONY), typeof(UISlider)).GetComponent<UISlider>();
			make("shadow", go.transform);
			// All members share one top HP bar.
			c.m_slider_top_hp = top_hp;
			// Each member's attack object lives on the panel rather than under the member, and
			// starts hidden.
			c.m_obj_fire = hidden(make("fire" + i, panel.transform, typeof(UISprite), typeof(M_CHARACTER_FIRE))).GetComponent<M_CHARACTER_FIRE>();
			c.m_obj_char_start_effect = make("start_effect", go.transform, typeof(UISprite), typeof(UISpriteAnimation));
			c.m_obj_char_suffer_effect = hidden(make("suffer_effect", go.transform));
			c.m_obj_effect = hidden(make("effect", go.transform));
			c.m_obj_score = make("score", go.transform, typeof(UILabel));
			c.m_label_score = c.m_obj_score.GetComponent<UILabel>();
			c.m_obj_specials = new[] { hidden(make("special_power", go.transform)), hidden(make("special_speed", go.transform)) };
		}

		v.m_obj_skillSlot = new GameObject[4];
		v.m_btn_skillSlot = new UIButton[4];
		for (int i = 0; i < 4; i++)
		{
			v.m_obj_skillSlot[i] = make("slot" + i, hud.transform, typeof(UISprite));
			GameObject button = make("button", v.m_obj_skillSlot[i].transform, typeof(UISprite), typeof(UIButton), typeof(M_FILLAMOUNT));
			// Slot buttons start with an empty fill.
			button.GetComponent<UISprite>().fillAmount = 0;
			button.GetComponent<M_FILLAMOUNT>().m_obj_autoring = hidden(make("autoring", button.transform));
			v.m_btn_skillSlot[i] = button.GetComponent<UIButton>();
		}

		v.m_char_friend = new GameObject[2];
		for (int i = 0; i < 2; i++)
			v.m_char_friend[i] = hidden(make("friend" + i, panel.transform, typeof(UISprite), typeof(UISpriteAnimation), typeof(M_CHARACTER_FRIEND)));

		// Against the team at (-300, -100), enemy0 is about 500 away, enemy1 about 707 and enemy2
		// about 283, so get_near_enemy picks enemy2, while the auto target set below is enemy0.
		v.m_obj_enemys = new[]
		{
			make_at("enemy0", panel.transform, 200, -100, typeof(UISprite), typeof(M_ENEMY)),
			make_at("enemy1", panel.transform, 400, 0, typeof(UISprite), typeof(M_ENEMY)),
			make_at("enemy2", panel.transform, -500, 100, typeof(UISprite), typeof(M_ENEMY)),
		};
		v.m_obj_auto_enemy = v.m_obj_enemys[0];

		// The enemies face the player, to the left: their projectiles are turned 180° about y.
		enemy_fire = hidden(make_at("enemy_fire", panel.transform, 150, -100, typeof(Collider), typeof(M_ENEMY_FIRE)));
		// Tag, rotation and power are set while the projectile is hidden; enemy_hit activates it
		// before each hit.
		enemy_fire.tag = "ENEMY_FIRE";
		enemy_fire.transform.localRotation = Quaternion.Euler(0, 180, 0);
		// Power 150 is the figure Program's hit line prints.
		enemy_fire.GetComponent<M_ENEMY_FIRE>().m_i_power = 150;
	}
}
