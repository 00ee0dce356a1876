/*
 * Drives the loading and battle scenes through the test engine and checks what the player would
 * see. `launch` and `battle` pick the starting scene, and `run` or `Engine.Step` advance time.
 * Assertions then read scene objects through `Scenes`. `Engine.Quit` between two launches in one
 * test ends the first session, so the second launch sees what the first left behind, such as the
 * banner cache and launch count. The last test checks that JSON replies fill the packet classes.
 */
using System;
using System.Collections.Generic;
using CALRIVAN;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The loading scene (permission, loading bar, promotion banner, PlayCoin), the battle scene's
/// texts and locale parts, the tween demos and the server reply shapes.
/// </summary>
public class SceneTests : GameTest
{
	/// <summary>
	/// `launch` puts this in `granted` beforehand; the permission tests load scene 0 without it and
	/// expect the rationale dialog and a paused game.
	/// </summary>
	const string permission = "android.permission.GET_ACCOUNTS";

	static string scene { get { return SceneManager.GetActiveScene().name; } }

	/// <summary>
	/// `Transform.Find` returns null once the dialog has been removed, which the denial test relies
	/// on.
	/// </summary>
	static Transform dialog { get { return Scenes.canvas.transform.Find("RationaleDialog(Clone)"); } }

	/// <summary>A launch with the permission already granted; show asks for the banner's launch.</summary>
	static void launch(bool show)
	{
		PermissionManager.granted.Add(permission);
		// Without this key, the banner test expects no banner on the first launch and a banner on
		// the next one after `Engine.Quit`.
		if (show) PlayerPrefs.SetInt("Quit", 2);
		SceneManager.LoadScene(0);
	}

	[Fact]
	public void basics_cubes_move_by_minus_2_2_and_back_forever()
	{
		// After 1 s both cubes are offset by (-2, 2, 0), after 2 s they are back, and after 5 s
		// they are offset again, so one round trip takes 2 s.
		battle();
		Vector3 a = Scenes.basics.cubeA.position, b = Scenes.basics.cubeB.position;
		run(1);
		Assert.Equal(a + new Vector3(-2, 2, 0), Scenes.basics.cubeA.position);
		Assert.Equal(b + new Vector3(-2, 2, 0), Scenes.basics.cubeB.position);
		run(1);
		Assert.Equal(a, Scenes.basics.cubeA.position);
		run(3);
		Assert.Equal(a + new Vector3(-2, 2, 0), Scenes.basics.cubeA.position);
	}

	[Fact]
	public void the_sequence_moves_turns_squashes_and_slides_4_times_yoyo()
	{
		battle();
		Transform t = Scenes.sequences.target;
		// At 2 s the target is fully moved, turned to 135° and squashed; at 4 s it is back at the
		// origin.
		run(2);
		Assert.Equal(new Vector3(4, 2, 0), t.position);
		Assert.Equal(135f, t.rotation.eulerAngles.y, 1);
		Assert.Equal(0.2f, t.localScale.y, 3);
		run(2);
		// Position is checked with a tolerance of 0.001, not exact equality, after the backward
		// half.
		Assert.InRange(Vector3.Distance(Vector3.zero, t.position), 0, 0.001f);
		run(2);
		Assert.Equal(new Vector3(4, 2, 0), t.position);
		// At 8.5 s the target is at the origin again with its scale restored.
		run(2.5f);
		Assert.InRange(Vector3.Distance(Vector3.zero, t.position), 0, 0.001f);
		Assert.Equal(1f, t.localScale.y, 3);
	}

	[Fact]
	public void loading_follows_the_progress_into_the_game_scene()
	{
		launch(false);
		List<string> labels = new List<string>();
		List<float> bars = new List<float>();
		// The loop is capped at ten frames and stops as soon as the scene changes. Frames where
		// the loading component is not yet there are skipped.
		for (int i = 0; i < 10 && scene == "0_Loading"; i++)
		{
			Engine.Step(Engine.frame);
			if (!Scenes.loading) continue;
			labels.Add(Scenes.loading.m_label_progress.text);
			bars.Add(Scenes.loading.m_slider_progress.value);
		}
		// Four samples are taken, so 100% is never seen: the scene has already switched to
		// `1_Game`.
		Assert.Equal(new[] { "0%", "30%", "60%", "90%" }, labels);
		Assert.Equal(new[] { 0f, 0.3f, 0.6f, 0.9f }, bars);
		Assert.Equal("1_Game", scene);
		no_exceptions();
	}

	[Theory]
	[InlineData("ko_KR.UTF-8", 0)]
	[InlineData("en_US.UTF-8", 1)]
	[InlineData("zh_CN.UTF-8", 2)]
	[InlineData("fr_FR.UTF-8", 0)]
	public void the_texts_come_from_the_region_column(string locale, int column)
	{
		Environment.SetEnvironmentVariable("LC_ALL", locale);
		battle();
		G_LANGUAGE l = G_LANGUAGE.instance;

		Assert.Equal(column, G_CLIENT_DATA.instance.getset_langauge);
		// Every public `UILabel` or `UILabel` array on `G_LANGUAGE` must end up with non-empty
		// text after the first frame.
		foreach (System.Reflection.FieldInfo f in typeof(G_LANGUAGE).GetFields())
			if (f.GetValue(l) is UILabel label) Assert.NotEqual("", label.text);
			else if (f.GetValue(l) is UILabel[] labels) Assert.All(labels, x => Assert.NotEqual("", x.text));
		// `language_row` counts file lines and comma-separated cells from zero.
		Assert.Equal(language_row(1, column), l.m_label_menu_char.text);
		Assert.Equal(language_row(210, column), l.m_label_menu_vs.text);
		Assert.Equal(language_row(78, column), l.m_string_ad_fail);
		Assert.Equal(language_row(30, column), l.m_label_no_buy.text);
		Assert.Equal(language_row(228, column), l.m_label_youlose.text);
		Assert.Equal("1000 " + language_row(211, column), l.m_label_shop_gold_item[0].text);
		Assert.Equal("30 " + language_row(212, column), l.m_label_shop_dia_item[0].text);
		Assert.Equal("5 " + language_row(213, column), l.m_label_shop_lightning_item[1].text);
		Assert.Equal(language_row(217, column), l.m_label_mission_receive[0].text);
		// The level suffix differs for the Chinese column.
		Assert.Equal(language_row(215, column) + (column == 2 ? " 级 2" : " LEVEL 2"), l.m_label_shop_unit_item[0].text);
		// Outside the Chinese column, the bonus label is expected to be a fixed string rather than
		// row 216.
		Assert.Equal(column == 2 ? language_row(216, 2) + " 100" : "奖金 100", l.m_label_mission_bonus[0].text);
	}

	[Theory]
	[InlineData("ko_KR.UTF-8", false)]
	[InlineData("zh_CN.UTF-8", true)]
	public void locale_parts_switch_for_chinese(string locale, bool china)
	{
		Environment.SetEnvironmentVariable("LC_ALL", locale);
		battle();
		Assert.Equal(!china, Scenes.locale_origin.activeSelf);
		Assert.Equal(china, Scenes.locale_china.activeSelf);
		// The logo atlas is loaded from a `CN/` or `KR/` resource path, so both folders must
		// contain `logo`.
		Assert.Same(Resources.Load<UIAtlas>((china ? "CN/" : "KR/") + "logo"), Scenes.locale_atlas.GetComponent<UISprite>().atlas);
		Assert.Same(china ? Scenes.locale_sprite.china : Scenes.locale_sprite.origin, Scenes.locale_sprite.sprite.sprite2D);
		Assert.Equal(!china, Scenes.china_hidden.activeSelf);
	}

	[Fact]
	public void playcoin_is_off()
	{
		launch(false);
		// One frame of the loading scene is enough to remove the PlayCoin object.
		Engine.Step(Engine.frame);
		Assert.False(Scenes.playcoin);

		battle();
		// Turning the button on is undone at once, so the check right after sees it inactive and
		// disabled.
		Scenes.playcoin_on.SetActive(true);
		Assert.False(Scenes.playcoin_on.activeSelf);
		Assert.False(Scenes.playcoin_on.GetComponent<UIButton>().enabled);
		Assert.True(Scenes.playcoin_off.activeSelf);
	}

	[Fact]
	public void the_banner_shows_every_second_launch_and_slides_in_after_the_scene_change()
	{
		launch(false);
		run(0.2f);
		Assert.False(Scenes.cross);
		Engine.Quit();

		// The download count is read before the second launch, so the +1 below comes from that
		// launch only.
		int downloads = Scenes.promo.downloads;
		SceneManager.LoadScene(0);
		run(0.2f);
		Assert.Equal("1_Game", scene);
		RectTransform banner = Scenes.cross.b_shrink_main.GetComponent<RectTransform>();
		Assert.True(Scenes.cross.shrink_object.activeSelf);
		Assert.False(Scenes.cross.expand_object.activeSelf);
		// After another 0.5 s the banner has slid to x = 0 at its 320×100 size.
		run(0.5f);
		Assert.Equal(0f, banner.anchoredPosition.x, 3);
		Assert.Equal(new Vector2(320, 100), banner.sizeDelta);
		Assert.Equal(downloads + 1, Scenes.promo.downloads);
		no_exceptions();
	}

	[Fact]
	public void the_banner_can_slide_in_at_once_and_comes_from_the_cache_next_time()
	{
		launch(true);
		// With `immediatelyShow` set, the banner appears within four frames while the loading
		// scene is still active.
		Scenes.cross.immediatelyShow = true;
		run(4 * Engine.frame);
		Assert.Equal("0_Loading", scene);
		Assert.True(Scenes.cross.shrink_object.activeSelf);
		int downloads = Scenes.promo.downloads;
		Engine.Quit();

		// The second launch reuses the cached banner: the download count stays the same.
		launch(true);
		run(0.5f);
		Assert.Equal(downloads, Scenes.promo.downloads);
		Assert.Equal(new Vector2(320, 100), Scenes.cross.b_shrink_main.GetComponent<RectTransform>().sizeDelta);
		Assert.Equal(0f, Scenes.cross.b_shrink_main.GetComponent<RectTransform>().anchoredPosition.x, 3);
	}

	[Theory]
	[InlineData("com.example.retired")]
	[InlineData("com.example.unknown")]
	public void the_banner_removes_itself_for_a_game_not_shown(string game)
	{
		launch(true);
		// An unknown or retired `gameId` makes the banner destroy itself without downloading
		// anything.
		Scenes.cross.gameId = game;
		int downloads = Scenes.promo.downloads;
		run(0.1f);
		Assert.False(Scenes.cross);
		Assert.Equal(downloads, Scenes.promo.downloads);
	}

	[Fact]
	public void the_banner_buttons_close_it_or_open_the_store()
	{
		launch(true);
		run(0.6f);
		Scenes.cross.b_shrink_close.onClick.Invoke();
		run(0.3f);
		// Closing slides the banner to the left for about 0.3 s, and it is gone after 0.5 s.
		Assert.True(Scenes.cross.b_shrink_main.GetComponent<RectTransform>().anchoredPosition.x < -100);
		run(0.2f);
		Assert.False(Scenes.cross);
		Engine.Quit();

		launch(true);
		run(0.6f);
		// `printed` captures the console line that the host writes for `OpenURL`; the banner is
		// removed on the next frame.
		Assert.Contains("OpenURL: market://details?id=com.example.fishing", printed(() => Scenes.cross.b_shrink_main.onClick.Invoke()));
		Engine.Step(Engine.frame);
		Assert.False(Scenes.cross);
	}

	[Fact]
	public void the_game_waits_for_the_permission_and_ok_asks_for_it()
	{
		SceneManager.LoadScene(0);
		Assert.StartsWith("로그인을 위해 주소록 권한이 필요합니다.", dialog.GetComponent<ExampleRationaleDialog>().text.text);
		// While the dialog is open, time stays frozen, the progress label is blank and login is
		// disabled.
		run(0.2f);
		Assert.Equal(0f, Time.timeScale);
		Assert.Equal("", Scenes.loading.m_label_progress.text);
		Assert.False(Scenes.login_button.enabled);

		// Since the user allows it, OK grants the permission and unpauses the game in the same
		// call.
		dialog.Find("OK").GetComponent<Button>().onClick.Invoke();
		Assert.True(PermissionManager.IsPermissionGranted(permission));
		Assert.Equal(1f, Time.timeScale);
		Assert.True(Scenes.login_button.enabled);
		run(0.2f);
		Assert.Equal("1_Game", scene);
		no_exceptions();
	}

	[Fact]
	public void the_dialog_speaks_chinese_in_china()
	{
		Environment.SetEnvironmentVariable("LC_ALL", "zh_CN.UTF-8");
		SceneManager.LoadScene(0);
		Assert.Equal("如果您没有权限，则无法玩游戏。", dialog.GetComponent<ExampleRationaleDialog>().text.text);
	}

	[Fact]
	public void a_denied_permission_keeps_the_game_paused()
	{
		// If the permission is refused, the dialog closes but the game stays paused in the loading
		// scene.
		PermissionManager.userAllows = false;
		SceneManager.LoadScene(0);
		dialog.Find("OK").GetComponent<Button>().onClick.Invoke();
		run(0.2f);
		Assert.Null(dialog);
		Assert.Equal(0f, Time.timeScale);
		Assert.False(Scenes.login_button.enabled);
		Assert.Equal("0_Loading", scene);
	}

	[Fact]
	public void server_replies_fill_the_packet_shapes()
	{
		// `JsonUtility` matches keys to field names exactly, and `RANK` fills an array of entries.
		C_Login login = JsonUtility.FromJson<C_Login>(@"{""ErrorCode"":""1"",""Time"":""2026-12-13 10:00:00"",""Ver"":""1.0.3""}");
		C_VS vs = JsonUtility.FromJson<C_VS>(@"{""ErrorCode"":""1"",""MYNICK"":""kim"",""MYRANK"":3,""RANK"":[{""NUM"":1,""NICK"":""lee"",""SCORE"":""900""},{""NUM"":2,""NICK"":""park"",""SCORE"":""850""}]}");
		C_CharacterGet get = JsonUtility.FromJson<C_CharacterGet>(@"{""DBErorr"":""0""}");

		Assert.Equal("1.0.3", login.Ver);
		Assert.Equal(3, vs.MYRANK);
		Assert.Equal(2, vs.RANK[1].NUM);
		Assert.Equal("lee", vs.RANK[0].NICK);
		Assert.Equal("0", get.DBErorr);
	}
}
