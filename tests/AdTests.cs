/*
 * Drives the rewarded-ad plug-in in the battle scene through its buff handlers and ShowRewardedAd,
 * then reads the results from several places: the shared client data, the team members' buff
 * values, the popup notice, Time.timeScale and the game server's user record. Each test starts
 * from battle(). Where an outcome other than a watched ad is wanted, it is set beforehand on
 * Advertisement.viewerResult or Advertisement.adLeft. Buff lengths are checked by stepping the
 * engine clock with Engine.Step. Each outcome is expected to show a given row of the language
 * table as the notice.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

/// <summary>
/// Rewarded-ad buffs in the battle scene, and what the game server records for the other rewards.
/// </summary>
public class AdTests : GameTest
{
	/// <summary>
	/// Shortcut to the plug-in's singleton, which each test drives.
	/// </summary>
	static Plugin_UnityAD ad { get { return Plugin_UnityAD.instance; } }

	/// <summary>
	/// The popup's notice label, where each ad outcome's message is expected.
	/// </summary>
	static string notice { get { return G_POPUP.instance.m_label_notice.text; } }

	/// <summary>
	/// Runs check on the M_CHARACTER of every object in m_obj_chars, so buffs are checked on all
	/// team members, not only the one in play.
	/// </summary>
	static void each_member(System.Action<M_CHARACTER> check)
	{
		foreach (GameObject go in V_GAME.instance.m_obj_chars) check(go.GetComponent<M_CHARACTER>());
	}

	[Fact]
	public void an_ad_watched_to_the_end_earns_the_attack_buff_for_1800_seconds()
	{
		M_CHARACTER c = battle();
		// Calls the handler by name through SendMessage; after the scene change below it is called
		// directly.
		ad.gameObject.SendMessage("on_buff_attack", null);

		Assert.True(G_CLIENT_DATA.instance.g_b_buff_attack);
		Assert.True(ad.m_obj_attackBuff_rotate.activeSelf);
		// The attack buff sets the multiplier 1.2 on every member and the game runs at time scale
		// 1 again after the ad.
		each_member(m => Assert.Equal(1.2f, m.m_f_powerBuff));
		Assert.Equal(language_row(75, 0), notice);
		Assert.Equal(1f, Time.timeScale);
		c.on_punch(0);
		// The punch's power 30 is the base 25 × 1.2.
		Assert.Equal(30, c.m_obj_fire.m_i_power);

		// After a scene change the buff is switched on again, and still ends 1800 s after the ad.
		battle();
		ad.on_buff_attack();
		each_member(m => Assert.Equal(1.2f, m.m_f_powerBuff));
		Engine.Step(1800);
		Assert.False(G_CLIENT_DATA.instance.g_b_buff_attack);
		Assert.False(ad.m_obj_attackBuff_rotate.activeSelf);
		// Once the buff ends, every member's multiplier is back to 1.
		each_member(m => Assert.Equal(1f, m.m_f_powerBuff));
		no_exceptions();
	}

	[Fact]
	public void defence_and_speed_buffs_act_in_game_and_only_show_in_the_lobby()
	{
		battle();
		ad.on_buff_def();
		ad.on_buff_speed();
		// Defence buff 1.5 on every member, the speed buff seen as time scale 2, and the notice
		// from the last buff, row 74.
		each_member(m => Assert.Equal(1.5f, m.m_f_defBuff));
		Assert.Equal(2f, Time.timeScale);
		Assert.Equal(language_row(74, 0), notice);

		// Both buffs last 1800 s: still on at 900 s, off one frame after the next 900 s, when time
		// scale falls back to 1.
		Engine.Step(900);
		Assert.True(ad.m_b_buff_def);
		Assert.Equal(2f, Time.timeScale);
		Engine.Step(900 + Engine.frame);
		Assert.False(ad.m_b_buff_def);
		Assert.Equal(1f, Time.timeScale);

		// Out of game, with the earned flag cleared, a new defence ad sets the plug-in's flag and
		// its lobby icon but leaves every member's m_f_defBuff at 1.
		ad.inGame = false;
		G_CLIENT_DATA.instance.g_b_buff_def = false;
		ad.on_buff_def();
		Assert.True(ad.m_b_buff_def);
		Assert.True(ad.m_obj_defBuff_rotate2.activeSelf);
		each_member(m => Assert.Equal(1f, m.m_f_defBuff));
	}

	[Fact]
	public void a_buff_button_toggles_an_earned_buff_without_another_ad()
	{
		M_CHARACTER c = battle();
		ad.on_buff_attack();
		// While the buff is on, the first call turns it off and the second on again; the output
		// captured by printed must hold no "Ad ", so neither call shows an ad.
		string shown = printed(() =>
		{
			ad.on_buff_attack();
			Assert.False(ad.m_b_buff_attack);
			Assert.Equal(1f, c.m_f_powerBuff);
			Assert.False(ad.m_obj_attackBuff_rotate.activeSelf);
			ad.on_buff_attack();
		});
		Assert.True(ad.m_b_buff_attack);
		Assert.Equal(1.2f, c.m_f_powerBuff);
		Assert.DoesNotContain("Ad ", shown);
	}

	[Fact]
	public void sausage_ad_removal_and_coupon_rewards_reach_the_game_server()
	{
		battle();
		string id = G_CLIENT_DATA.instance.g_myId;
		// Reward kinds 3, 4 and 5 are expected to add one sausage ad, set special_pack1 and give
		// item 151, as the asserts read them from the game server's user record.
		ad.ShowRewardedAd(3);
		ad.ShowRewardedAd(4);
		ad.ShowRewardedAd(5);
		run(0.1f);

		GameServer.User user = Scenes.game_server.user(id);
		Assert.Equal(1, user.sausage_ads);
		Assert.True(user.special_pack1);
		Assert.Equal(new[] { "151 for 0" }, user.items);
		// The client's login reply afterwards has ErrorCode "1" and the same Time as the user's
		// last_login.
		Assert.Equal("1", G_CLIENT.instance.m_c_login.ErrorCode);
		Assert.Equal(user.last_login, G_CLIENT.instance.m_c_login.Time);
		no_exceptions();
	}

	[Theory]
	[InlineData(ShowResult.Skipped, 77)]
	[InlineData(ShowResult.Failed, 78)]
	public void an_ad_skipped_or_failed_earns_nothing(ShowResult result, int row)
	{
		battle();
		// Skipped and failed views give notice rows 77 and 78; neither sets the buff or its icon,
		// and play resumes at time scale 1.
		Advertisement.viewerResult = result;
		ad.on_buff_def();
		Assert.False(G_CLIENT_DATA.instance.g_b_buff_def);
		Assert.False(ad.m_obj_defBuff_rotate.activeSelf);
		Assert.Equal(language_row(row, 0), notice);
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void no_ad_ready_says_so_and_resumes()
	{
		battle();
		// With no ad left the notice is row 72 and no speed buff starts.
		Advertisement.adLeft = false;
		ad.on_buff_speed();
		Assert.False(G_CLIENT_DATA.instance.g_b_buff_speed);
		Assert.Equal(language_row(72, 0), notice);
		Assert.Equal(1f, Time.timeScale);
	}
}
