/*
 * Drives a whole run from the console: it starts the servers, loads scene 0, taps through the
 * permission dialog and prints loading progress, then plays the battle in play_game. The engine
 * moves only through Engine.Step, called either in run or in play_game's own loop. After each
 * step, watch compares the member in play, its HP and the attack flag with the static g_ fields,
 * so only changes are printed. enemy_hit and tap_ads act for the enemies and the user on timers
 * inside that loop, which ends one second after a member other than the first takes over.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Plays the game as the editor's Play button would: the loading scene, then the battle, with the
/// user's taps and the enemies' hits played by the host; one line per thing that happens.
/// </summary>
public static class Program
{
	/// <summary>
	/// Attack flag seen on the previous watch call, so a punch prints once, on its rising edge, and
	/// not on every frame the flag stays set.
	/// </summary>
	static bool g_b_attack;
	/// <summary>
	/// Holds -1 until a member has been seen, so the first watch call prints the starting member
	/// without a "fell" line.
	/// </summary>
	static int g_i_member = -1;
	static float g_f_hp;

	static M_CHARACTER playing { get { return V_GAME.instance.m_obj_chars[G_CLIENT_DATA.instance.g_i_gamePlay_char].GetComponent<M_CHARACTER>(); } }

	static void say(string line) { Console.WriteLine("* " + line); }

	static void run(float seconds, Action each)
	{
		// The half-frame margin stops float drift from adding a step: with a 0.1 s frame and 0.2 s
		// to run, t is about 0.2 after two steps and the loop ends there instead of running a
		// third.
		for (float t = 0; t < seconds - Engine.frame / 2; t += Engine.frame)
		{
			Engine.Step(Engine.frame);
			each?.Invoke();
		}
	}

	public static void Main()
	{
		Scenes.start_servers();
		// When no region is reported, LC_ALL is set before any scene is built, and the next line
		// reads the region again.
		if (PreciseLocale.GetRegion() == "") Environment.SetEnvironmentVariable("LC_ALL", "ko_KR.UTF-8");
		say("device region " + PreciseLocale.GetRegion() + ", data in " + Application.persistentDataPath);
		Scenes.register();
		Scenes.load_player_data();

		SceneManager.LoadScene(0);
		Engine.Step(Engine.frame);
		say("PlayCoin client " + (Scenes.playcoin ? "running" : "removed itself"));
		// The dialog is found by its instantiated name, with "(Clone)" added; null means no
		// rationale dialog was shown.
		Transform dialog = Scenes.canvas.transform.Find("RationaleDialog(Clone)");
		if (dialog != null)
		{
			say("permission dialog: " + dialog.GetComponent<ExampleRationaleDialog>().text.text.Replace("\n", " "));
			say("the user taps OK");
			// Invoking onClick runs ExampleRationaleDialog.on_ok, which calls the OK callback and
			// then destroys the dialog.
			dialog.Find("OK").GetComponent<Button>().onClick.Invoke();
		}
		say("time scale " + Time.timeScale + ", login button " + (Scenes.login_button.enabled ? "enabled" : "disabled"));

		string shown = "";
		run(0.2f, () =>
		{
			// Prints only when the label text changes; the check on loading stops the prints once
			// that object is destroyed.
			if (Scenes.loading && Scenes.loading.m_label_progress.text != shown)
			{
				shown = Scenes.loading.m_label_progress.text;
				say("loading " + shown + ", bar " + Scenes.loading.m_slider_progress.value);
			}
		});
		play_game();
		say("the app closes");
		Engine.Quit();
		Scenes.promo.Stop();
		Scenes.game_server.Stop();
	}

	static void play_game()
	{
		V_GAME v = V_GAME.instance;
		G_LANGUAGE lang = G_LANGUAGE.instance;
		say("texts drawn (column " + G_CLIENT_DATA.instance.getset_langauge + "): " + lang.m_label_menu_char.text + " / " + lang.m_label_menu_vs.text
			+ " / shop item '" + lang.m_label_shop_gold_item[0].text + "' / '" + lang.m_label_shop_unit_item[0].text + "' / " + lang.m_label_youlose.text);
		say("locale: logo atlas " + (Scenes.locale_atlas.GetComponent<UISprite>().atlas ? "loaded" : "missing") + ", origin logo " + (Scenes.locale_origin.activeSelf ? "shown" : "hidden")
			+ ", title " + Scenes.locale_sprite.sprite.sprite2D.name + ", PlayCoin button " + (Scenes.playcoin_on.activeSelf ? "shown" : "hidden"));
		if (CrossMarketing.instance)
		{
			RectTransform banner = CrossMarketing.instance.b_shrink_main.GetComponent<RectTransform>();
			say("promotion banner " + banner.sizeDelta + " shown, sliding in: x " + banner.anchoredPosition.x);
			run(0.5f, watch);
			say("promotion banner at x " + banner.anchoredPosition.x + "; the user closes it");
			CrossMarketing.instance.b_shrink_close.onClick.Invoke();
			run(0.5f, watch);
			say("promotion banner " + (CrossMarketing.instance ? "still shown" : "gone"));
		}
		else
			say("no promotion banner on this launch");
		say("cubeA at " + Scenes.basics.cubeA.position + ", the sequence's cube at " + Scenes.sequences.target.position);

		// The first enemy hit comes at 2 s and then every 1.5 s, the ad taps happen once at 3 s,
		// and an end of 0 means no end has been set yet.
		float next_hit = 2f, next_tap = 3f, end = 0;
		bool tapped = false;
		for (float t = 0; end == 0 || t < end; t += Engine.frame)
		{
			Engine.Step(Engine.frame);
			watch();
			if (t >= next_tap && !tapped)
			{
				tapped = true;
				tap_ads();
			}
			if (t >= next_hit && !v.m_b_ending)
			{
				next_hit = t + 1.5f;
				enemy_hit();
			}
			// Once member 1 or a later one is in play, end is fixed one second ahead: a switch
			// seen at t 7.5 ends the loop at 8.5.
			if (g_i_member > 0 && end == 0) end = t + 1f;
		}
	}

	/// <summary>Prints the member in play when it changes, and each punch.</summary>
	static void watch()
	{
		M_CHARACTER c = playing;
		if (g_i_member != G_CLIENT_DATA.instance.g_i_gamePlay_char)
		{
			if (g_i_member >= 0) say("char" + g_i_member + " fell; the next team member takes over");
			g_i_member = G_CLIENT_DATA.instance.g_i_gamePlay_char;
			say(c.name + " plays character " + c.m_i_char_no + ": level " + c.m_i_char_level + ", power " + c.m_i_char_power + ", defence " + c.m_i_char_def
				+ ", HP " + c.m_f_char_hp + ", skill slots " + c.m_i_skillPunch_use);
		}
		else if (c.m_f_char_hp > g_f_hp)
			say(c.name + " recovers HP to " + c.m_f_char_hp);
		// Stored after the comparison above, so the next call uses this frame's HP as its
		// baseline.
		g_f_hp = c.m_f_char_hp;
		bool attack = ThidPersonExampleController.instance.b_attack;
		if (attack && !g_b_attack)
			say(c.name + " punches: power " + c.m_obj_fire.m_i_power + (c.m_obj_fire.m_i_attack_kind == 3 ? " (critical)" : "") + ", background at x " + (int)ThidPersonExampleController.instance.bg.transform.localPosition.x);
		g_b_attack = attack;
	}

	/// <summary>The host's physics: the enemy's projectile reaches the character in play.</summary>
	static void enemy_hit()
	{
		M_CHARACTER c = playing;
		float hp = c.m_f_char_hp;
		Scenes.enemy_fire.SetActive(true);
		// Activates the projectile and delivers the collision by message, as the physics would;
		// the damage printed is the HP read before minus the HP after.
		c.gameObject.SendMessage("OnTriggerEnter", Scenes.enemy_fire.GetComponent<Collider>());
		// The floating number is read from the last child of the Battle panel, two levels above
		// the team member.
		Transform score = c.transform.parent.parent.GetChild(c.transform.parent.parent.childCount - 1);
		say("an enemy projectile (power 150) hits " + c.name + ": damage " + (hp - c.m_f_char_hp) + ", floating number " + score.GetComponent<UILabel>().text
			+ ", HP " + c.m_f_char_hp + "/" + c.m_f_char_hp_first + ", knocked back to x " + Scenes.character.transform.localPosition.x);
	}

	/// <summary>The user taps the attack buff and the sausage offer; each plays a rewarded ad.</summary>
	static void tap_ads()
	{
		say("the user taps the attack buff");
		Plugin_UnityAD.instance.gameObject.SendMessage("on_buff_attack", null);
		say("attack buff " + (G_CLIENT_DATA.instance.g_b_buff_attack ? "won" : "not won") + ": power x" + playing.m_f_powerBuff + ", notice '" + G_POPUP.instance.m_label_notice.text + "'");
		say("the user watches an ad for sausages");
		Plugin_UnityAD.instance.ShowRewardedAd(3);
		// Steps a tenth of a second so the server calls started above get frames to run before the
		// server's record is read.
		run(0.1f, null);
		GameServer.User u = Scenes.game_server.user(Scenes.player_id);
		say("game server recorded for " + Scenes.player_id + ": " + u.sausage_ads + " sausage ad(s), login at " + u.last_login
			+ "; login reply ErrorCode " + G_CLIENT.instance.m_c_login.ErrorCode + ", version " + G_CLIENT.instance.m_c_login.Ver);
	}
}
