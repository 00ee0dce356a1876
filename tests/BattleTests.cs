/*
 * Checks the battle-scene character, its skill slots and gauges, its helpers and the hits it
 * takes. Each test first sets the shared client data where needed, then starts a battle and
 * advances the engine clock with run or Engine.Step. Stats are worked out from the JSON lists in
 * G_CLIENT_DATA: base values, plus level growth, plus the items joined to the character. Damage is
 * expected to be a tenth of the hit plus 0.8 of what exceeds defence, and a hit keeps the
 * character in SUFFER for half a second after it. Timed effects are checked at their edges, one
 * frame before or after they end.
 */
using System.Collections;
using Defective.JSON;
using UnityEngine;
using Xunit;

/// <summary>
/// The battle scene: stats, skill slots and gauges, hits, attacks, auto play, recovery. The team
/// member in play is character 0: power 25, defence 10, HP 270 (the example's data).
/// </summary>
public class BattleTests : GameTest
{
	/// <summary>
	/// One engine frame, used to check timers just before and just after they end.
	/// </summary>
	const float frame = Engine.frame;

	[Fact]
	public void init_character_adds_level_growth_and_joined_items()
	{
		G_CLIENT_DATA d = G_CLIENT_DATA.instance;
		// Character 0: level 3, base power 10, defence 4, HP 100; growth per level 2, 1 and 10.
		d.g_json_char_get_list = JSONObject.Create(@"[{""char_no"":0,""char_level"":3,""char_power"":10,""char_def"":4,""char_hp"":100}]").list;
		d.g_json_char_set_list = JSONObject.Create(@"[{""character_no"":0,""character_up_power"":2,""character_up_def"":1,""character_up_hp"":10,""char_skill_distance"":""0,50""}]").list;
		// Only the first row counts: the second is not joined and the third belongs to character
		// 1.
		d.g_json_equip_get_list = JSONObject.Create(@"[
			{""equip_char_id"":0,""equip_join"":1,""equip_no"":7,""equip_up"":4,""equip_level"":0},
			{""equip_char_id"":0,""equip_join"":0,""equip_no"":7,""equip_up"":9,""equip_level"":0},
			{""equip_char_id"":1,""equip_join"":1,""equip_no"":7,""equip_up"":9,""equip_level"":0}]").list;
		d.g_json_equip_set_list = JSONObject.Create(@"[{""equip_no"":7,""equip_power"":5,""equip_up_power"":1,""equip_def"":2,""equip_up_def"":1,""equip_hp"":20,""equip_up_hp"":5}]").list;

		M_CHARACTER c = battle();

		// Power 25 = 10 + 3 × 2 growth + item power 5 + item up 4 × 1.
		Assert.Equal(25, c.m_i_char_power);
		// Defence: base 4, growth 3 × 1, item 2, item up 4 × 1.
		Assert.Equal(4 + 3 + 2 + 4, c.m_i_char_def);
		// HP: 100 + 3 × 10 + item 20 + 4 × 5 = 170.
		Assert.Equal(100 + 30 + 20 + 20, c.m_f_char_hp_first);
		// The attack distance is expected from the second value of "0,50".
		Assert.Equal(50, c.m_f_attack_distance);
		no_exceptions();
	}

	[Theory]
	[InlineData(0, 0)]
	[InlineData(2, 1)]
	[InlineData(6, 2)]
	[InlineData(9, 3)]
	[InlineData(10, 4)]
	public void skill_slots_unlock_by_level(int level, int unlocked)
	{
		// Levels 0, 2, 6, 9 and 10 are expected to open 0 to 4 slots, so 2 opens one, 6 two, 9
		// three and 10 four.
		M_CHARACTER c = battle();
		c.m_i_char_level = level;
		c.draw_speicial_punch_slot();

		Assert.Equal(unlocked, c.m_i_skillPunch_use);
		for (int i = 0; i < 4; i++)
		{
			// Open slot i shows skill_icon_1_(i+1) on both the sprite and the button's normal
			// sprite; closed slots show skill_icon_0, and only open ones are marked
			// special-active.
			string icon = i < unlocked ? "skill_icon_1_" + (i + 1) : "skill_icon_0";
			Assert.Equal(icon, V_GAME.instance.m_obj_skillSlot[i].GetComponent<UISprite>().spriteName);
			Assert.Equal(icon, V_GAME.instance.m_btn_skillSlot[i].normalSprite);
			Assert.Equal(i < unlocked, V_GAME.instance.m_btn_skillSlot[i].GetComponent<M_FILLAMOUNT>().m_special_active);
		}
	}

	[Fact]
	public void the_skill_gauge_fills_over_its_time_and_shows_the_auto_ring()
	{
		battle();
		// Slot 1 is open for the member in play and slot 2 closed, as the asserts show.
		M_FILLAMOUNT unlocked = V_GAME.instance.m_btn_skillSlot[1].GetComponent<M_FILLAMOUNT>();
		M_FILLAMOUNT locked = V_GAME.instance.m_btn_skillSlot[2].GetComponent<M_FILLAMOUNT>();

		// Half the fill time gives a fill between 0.4 and 0.5, still short of the auto ring, while
		// the closed slot stays empty.
		run(unlocked.m_f_time / 2);
		Assert.InRange(unlocked.m_f_fillAmount, 0.4f, 0.5f);
		Assert.False(unlocked.m_obj_autoring.activeSelf);
		Assert.Equal(0f, locked.us.fillAmount);

		// 3 s past the full time the gauge is full and shows the ring; the closed slot never does.
		run(unlocked.m_f_time / 2 + 3);
		Assert.Equal(1f, unlocked.us.fillAmount);
		Assert.True(unlocked.m_obj_autoring.activeSelf);
		Assert.False(locked.m_obj_autoring.activeSelf);
	}

	[Fact]
	public void the_skill_gauge_death_init_max_check_and_zero()
	{
		battle();
		M_FILLAMOUNT f = V_GAME.instance.m_btn_skillSlot[0].GetComponent<M_FILLAMOUNT>();
		UISprite slot = V_GAME.instance.m_obj_skillSlot[0].GetComponent<UISprite>();
		f.us.fillAmount = 0.5f;

		// Here draw_zero leaves the half-filled gauge unchanged; after draw_init below it empties
		// it.
		f.draw_zero();
		Assert.Equal(0.5f, f.us.fillAmount);
		// After a death the gauge is expected at zero within a second, with the slot turned red.
		f.draw_death();
		run(1);
		Assert.Equal(0f, f.us.fillAmount);
		Assert.Equal(new Color(1, 0, 0, 1), slot.color);

		// draw_init refills the gauge, clears the death mark and sets the slot's red back to
		// 81/255.
		f.draw_init();
		Assert.Equal(1f, f.us.fillAmount);
		Assert.False(f.m_b_death);
		Assert.Equal(81 / 255f, slot.color.r, 4);
		// On a full gauge draw_max_check shows the auto ring and leaves m_fill_max false; on an
		// empty one it keeps the ring hidden.
		f.draw_max_check();
		Assert.True(f.m_obj_autoring.activeSelf);
		Assert.False(f.m_fill_max);

		f.draw_zero();
		Assert.Equal(0f, f.us.fillAmount);
		Assert.False(f.m_obj_autoring.activeSelf);
		f.draw_max_check();
		Assert.False(f.m_obj_autoring.activeSelf);
	}

	[Fact]
	public void a_hit_deals_damage_knocks_back_and_is_released_after_half_a_second()
	{
		M_CHARACTER c = battle();
		// Reference x before the knock-back.
		float x = Scenes.character.transform.localPosition.x;

		hit(150);

		// 150 against defence 10: 0.1 × 150 + 0.8 × 140 = 127 damage, leaving 143 of 270 HP; the
		// slider shows the ratio.
		Assert.Equal(270 - (0.1f * 150 + 0.8f * (150 - 10)), c.m_f_char_hp, 3);
		Assert.Equal(c.m_f_char_hp / 270, c.m_slider_hp.value, 4);
		// A hit with the default arguments pushes the character 7 units left and puts it in
		// SUFFER.
		Assert.Equal(x - 7, Scenes.character.transform.localPosition.x, 3);
		Assert.Equal(M_CHARACTER.E_CHARSTATE.SUFFER, c.e_state);
		run(0.3f);
		hit(150);
		// At 0.8 s less a frame, past half a second from the first hit but not from the second,
		// the character still suffers; two frames later it is READY, so each hit restarts the
		// half-second.
		run(0.5f - frame);
		Assert.True(ThidPersonExampleController.instance.b_suffer);
		Assert.Equal(M_CHARACTER.E_CHARSTATE.SUFFER, c.e_state);
		run(2 * frame);
		Assert.False(ThidPersonExampleController.instance.b_suffer);
		Assert.Equal(M_CHARACTER.E_CHARSTATE.READY, c.e_state);
		no_exceptions();
	}

	[Fact]
	public void a_hit_that_defence_outweighs_takes_no_hp()
	{
		M_CHARACTER c = battle();
		hit(13);
		// 13 against defence 10: 1.3 + 2.4 = 3.7 damage.
		Assert.Equal(270 - (0.1f * 13 + 0.8f * (13 - 10)), c.m_f_char_hp, 3);

		c.m_f_char_hp = 270;
		// The buff makes defence 10 × 1.5 = 15, above the hit of 13; HP is expected to stay 270
		// with the bar full, so not even the tenth of the hit is taken.
		c.m_f_defBuff = 1.5f;
		hit(13);
		Assert.Equal(270f, c.m_f_char_hp);
		Assert.Equal(1f, c.m_slider_hp.value);
	}

	[Theory]
	[InlineData(0, 0f, 5f)]
	[InlineData(1, 180f, -3f)]
	[InlineData(1, 0f, 1f)]
	public void knock_back_depends_on_the_kind_and_the_enemy_facing(int kind, float turn_y, float moved)
	{
		// Attack kind and the enemy's turn_y set the push: kind 0 facing 0 moves 5 right; kind 1
		// moves 3 left facing 180 and 1 right facing 0.
		battle();
		float x = Scenes.character.transform.localPosition.x;
		hit(150, kind, turn_y);
		Assert.Equal(x + moved, Scenes.character.transform.localPosition.x, 3);
	}

	[Fact]
	public void a_death_hands_over_to_the_next_member_and_the_last_ends_the_battle()
	{
		M_CHARACTER first = battle();
		// A hit of 1000 kills; half a second and a frame later the next member takes over.
		hit(1000);
		Assert.Equal(M_CHARACTER.E_CHARSTATE.DEATH, first.e_state);
		run(0.5f + frame);

		// Member 1 is character 1, power 12 + 3; the third is character 9, and its death sets
		// m_b_ending.
		M_CHARACTER next = playing;
		Assert.Equal(1, G_CLIENT_DATA.instance.g_i_gamePlay_char);
		Assert.False(first.gameObject.activeSelf);
		Assert.True(next.gameObject.activeSelf);
		Assert.Equal(1, next.m_i_char_no);
		Assert.Equal(12 + 3, next.m_i_char_power);
		Assert.False(V_GAME.instance.m_b_ending);

		hit(1000);
		run(0.5f + frame);
		Assert.Equal(9, playing.m_i_char_no);
		hit(1000);
		run(0.5f + frame);
		Assert.True(V_GAME.instance.m_b_ending);
		no_exceptions();
	}

	[Fact]
	public void every_third_basic_punch_is_a_critical()
	{
		M_CHARACTER c = battle();
		// Four basic punches, each half a second and a frame apart.
		int[] powers = new int[4], kinds = new int[4];
		for (int i = 0; i < 4; i++)
		{
			c.on_punch(0);
			powers[i] = c.m_obj_fire.m_i_power;
			kinds[i] = c.m_obj_fire.m_i_attack_kind;
			Assert.True(c.m_obj_fire.gameObject.activeSelf);
			run(0.5f + frame);
		}
		// The third punch is 25 × 1.5 = 37.5, kept as 37, with attack kind 3.
		Assert.Equal(new[] { 25, 25, 37, 25 }, powers);
		Assert.Equal(new[] { 0, 0, 3, 0 }, kinds);
	}

	[Fact]
	public void specials_1_to_4_multiply_the_punch()
	{
		M_CHARACTER c = battle();
		// All skills set to kind 0 and distance 50.
		c.m_arr_skill_kind = new ArrayList { "0", "0", "0", "0", "0" };
		c.m_arr_skill_distance = new ArrayList { "50", "50", "50", "50", "50" };
		int[] powers = new int[4];
		// After an opening punch, each loop arms special kind 1 to 4 and throws a basic punch
		// whose power is read.
		c.on_punch(0);
		run(0.25f);
		for (int kind = 1; kind <= 4; kind++)
		{
			c.on_punch_special(kind);
			c.on_punch(0);
			powers[kind - 1] = c.m_obj_fire.m_i_power;
			Assert.False(c.m_b_special_attack);
			run(0.5f + frame);
		}
		// 25 × 2, × 2.5 (62.5 kept as 62), × 3 and × 4.
		Assert.Equal(new[] { 50, 62, 75, 100 }, powers);
	}

	[Fact]
	public void skills_double_power_call_helpers_and_speed_up_for_a_while()
	{
		M_CHARACTER c = battle();
		// The character is moved and enemy 2 marked dead before the skills; both helpers are then
		// expected to target enemy 0.
		Scenes.character.transform.localPosition = new Vector3(-300, -100, 0);
		V_GAME.instance.m_obj_enemys[2].GetComponent<M_ENEMY>().e_state = M_ENEMY.E_ENEMYSTATE.DEATH;

		// Skills 2, 3 and 4 are expected to double power, send the two helpers and speed the
		// character up.
		c.on_punch(2);
		c.on_punch(3);
		c.on_punch(4);

		Assert.Equal(50, c.m_i_char_power);
		Assert.True(c.m_obj_specials[0].activeSelf);
		M_CHARACTER_FRIEND[] friends = { V_GAME.instance.m_char_friend[0].GetComponent<M_CHARACTER_FRIEND>(), V_GAME.instance.m_char_friend[1].GetComponent<M_CHARACTER_FRIEND>() };
		// The helpers are characters 1 and 9; sprite names run one above the character number, so
		// 9 shows char_10.
		Assert.Equal(new[] { 1, 9 }, new[] { friends[0].m_i_char_no, friends[1].m_i_char_no });
		Assert.True(friends[1].gameObject.activeSelf);
		Assert.Equal("char_10_run_01", friends[1].GetComponent<UISprite>().spriteName);
		Assert.Same(V_GAME.instance.m_obj_enemys[0], friends[0].m_obj_auto_enemy);
		Assert.Same(V_GAME.instance.m_obj_enemys[0], friends[1].m_obj_auto_enemy);
		// Speed 1/3 and 33 fps while boosted, against 0.5 and 30 after.
		Assert.Equal(1f / 3f, c.m_f_char_speed, 5);
		Assert.Equal(33, c.GetComponent<UISpriteAnimation>().framesPerSecond);

		// The power-up ends after 4 s, the helpers go a second later, and the speed boost ends 2 s
		// after that.
		run(4 + frame);
		Assert.Equal(25, c.m_i_char_power);
		Assert.False(c.m_obj_specials[0].activeSelf);
		Assert.True(V_GAME.instance.m_b_friend_enable);
		run(1);
		Assert.False(friends[0].gameObject.activeSelf);
		Assert.False(V_GAME.instance.m_b_friend_enable);
		run(2);
		Assert.Equal(0.5f, c.m_f_char_speed);
		Assert.Equal(30, c.GetComponent<UISpriteAnimation>().framesPerSecond);
		no_exceptions();
	}

	[Fact]
	public void skill_kind_4_turns_character_9_into_10_for_7_seconds()
	{
		// Member 2 is character 9; with the added joined item its power is 47 and its HP 400.
		G_CLIENT_DATA.instance.g_i_gamePlay_char = 2;
		G_CLIENT_DATA.instance.g_json_equip_get_list.Add(JSONObject.Create(@"{""equip_char_id"":9,""equip_join"":1,""equip_no"":1,""equip_up"":2,""equip_level"":0}"));
		M_CHARACTER c = battle();
		Assert.Equal(40 + 7, c.m_i_char_power);
		Assert.Equal(400f, c.m_f_char_hp_first);
		c.m_f_char_hp = 300;

		// on_punch(3) turns character 9 into 10, adding 10 × 4 = 40 power and showing char_11.
		c.on_punch(3);
		Assert.Equal(10, c.m_i_char_no);
		Assert.Equal(47 + 10 * 4, c.m_i_char_power);
		Assert.Equal("char_11_run_01", c.GetComponent<UISprite>().spriteName);

		// A power-up 2 s before the revert keeps its doubling over the rebuild, then ends.
		run(5);
		// A power-up at 5 s runs 4 s, past the revert at 7 s, so 47 is doubled to 94 after the
		// rebuild, with HP kept at 300 of 400; at 9 s it drops back to 47.
		c.on_punch(2);
		run(2 + frame);
		Assert.Equal(9, c.m_i_char_no);
		Assert.Equal(47 * 2, c.m_i_char_power);
		Assert.Equal(30, c.m_i_char_def);
		Assert.Equal(400f, c.m_f_char_hp_first);
		Assert.Equal(300f, c.m_f_char_hp);
		Assert.Equal("char_10_run_01", c.GetComponent<UISprite>().spriteName);
		run(2);
		Assert.Equal(47, c.m_i_char_power);
	}

	[Fact]
	public void auto_play_turns_to_walks_to_and_punches_the_target()
	{
		M_CHARACTER c = battle(true);
		Transform target = V_GAME.instance.m_obj_auto_enemy.transform;
		// Steps one frame at a time, up to 600 frames, until the controller reports an attack.
		for (int i = 0; i < 600 && !ThidPersonExampleController.instance.b_attack; i++) Engine.Step(frame);

		Assert.True(ThidPersonExampleController.instance.b_attack);
		Assert.Equal(25, c.m_obj_fire.m_i_power);
		// The character ends facing right (rotation y 0), about 0.4 from the target, with the
		// background scrolled left.
		Assert.True(V_GAME.instance.m_b_posX_change);
		Assert.Equal(0f, Scenes.character.transform.rotation.y);
		Assert.InRange(Vector3.Distance(Scenes.character.transform.position, target.position), 0.39f, 0.41f);
		Assert.True(ThidPersonExampleController.instance.bg.transform.localPosition.x < 0);
	}

	[Fact]
	public void auto_play_punches_no_dead_target_and_waits_on_a_pending_special_of_kind_0()
	{
		M_CHARACTER c = battle(true);
		// A dead target draws no punch in 3 s; once it lives, a pending special of kind 0 still
		// holds the punch back for 1 s with its flag set.
		V_GAME.instance.m_obj_auto_enemy.GetComponent<M_ENEMY>().e_state = M_ENEMY.E_ENEMYSTATE.DEATH;
		run(3);
		Assert.False(c.m_obj_fire.gameObject.activeSelf);

		V_GAME.instance.m_obj_auto_enemy.GetComponent<M_ENEMY>().e_state = M_ENEMY.E_ENEMYSTATE.READY;
		c.on_punch_special(0);
		run(1);
		Assert.False(c.m_obj_fire.gameObject.activeSelf);
		Assert.True(c.m_b_special_attack);
	}

	[Fact]
	public void hp_recovers_2_percent_a_second_while_at_or_under_70_percent()
	{
		M_CHARACTER c = battle();
		// 140 of 270 is under 70 % (189); each tick adds 2 % of 270 = 5.4.
		c.m_f_char_hp = 140;
		run(1 + 2 * frame);
		Assert.Equal(140 + 5.4f, c.m_f_char_hp, 3);
		Assert.Equal(c.m_f_char_hp / 270, c.m_slider_top_hp.value, 4);

		// Ten ticks in all: after nine, HP is 188.6, still under 189, so a tenth brings it to 194;
		// above 70 % the recovery stops and play_hp_recover is no longer invoked.
		run(12);
		Assert.Equal(140 + 10 * 5.4f, c.m_f_char_hp, 3);
		Assert.False(c.IsInvoking("play_hp_recover"));
	}

	[Fact]
	public void an_enemy_projectile_hits_a_living_character_once()
	{
		M_CHARACTER c = battle();
		// The projectile hides on contact; 270 − 127 = 143.
		hit(150);
		Assert.False(Scenes.enemy_fire.activeSelf);
		Assert.Equal(143f, c.m_f_char_hp, 3);

		// An untagged collider changes nothing.
		GameObject untagged = new GameObject("rock", typeof(Collider));
		c.gameObject.SendMessage("OnTriggerEnter", untagged.GetComponent<Collider>());
		Assert.Equal(143f, c.m_f_char_hp, 3);
		no_exceptions();
		// A dead character takes no damage and the projectile stays active.
		c.e_state = M_CHARACTER.E_CHARSTATE.DEATH;
		hit(150);
		Assert.True(Scenes.enemy_fire.activeSelf);
		Assert.Equal(143f, c.m_f_char_hp, 3);
	}

	[Fact]
	public void a_hit_floats_its_damage_up_from_the_character()
	{
		battle();
		hit(150);
		Transform panel = Scenes.character.transform.parent;
		Transform score = panel.GetChild(panel.childCount - 1);
		Vector3 at = Scenes.character.transform.localPosition;

		// The last child of the character's panel is the floating score, showing the 127 damage
		// and tweening from 50 to 180 units above the character in one second.
		Assert.Equal("SCORE(Clone)", score.name);
		Assert.Equal("127", score.GetComponent<UILabel>().text);
		Assert.Equal(new Vector3(at.x, at.y + 50, 0), score.GetComponent<TweenPosition>().from);
		run(1 + frame);
		Assert.Equal(new Vector3(at.x, at.y + 180, 0), score.localPosition);
	}
}
