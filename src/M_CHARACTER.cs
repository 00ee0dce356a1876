/*
 * Drives the player's fighting character on a UI-sprite battle screen: it builds stats from the
 * client JSON lists, runs punches and skills, takes hits from enemy projectiles and switches
 * sprite animations by state. init_character computes level, power, defence and HP from the
 * owned-character, character-table and equipment lists, then resets sprites, HP bars and state;
 * draw_char_change repeats that rebuild while carrying over damage taken. on_punch dispatches on
 * the skill kind parsed from char_skill_distance, either firing at once through m_obj_fire or
 * scheduling on_fire, and Invoke timers later undo each effect. The shared
 * ThidPersonExampleController flags b_attack and b_suffer gate new attacks, auto movement and the
 * hurt animation. Update re-sorts sprite depth about every 0.2 s and, in auto mode, walks toward
 * the enemy and punches.
 */
using UnityEngine;
using System.Collections;

public class M_CHARACTER : MonoBehaviour {
	/// <summary>
	/// Seconds since the last depth re-sort; Update calls draw_char_char_depth once this passes
	/// m_f_depth_interval and then zeroes it, so sorting runs about five times a second instead of
	/// every frame.
	/// </summary>
	float m_f_depth_time=0f;
	float m_f_depth_interval = 0.2f;

	public GameObject m_obj_char_start_effect;
	public GameObject m_obj_char_suffer_effect;

	/// <summary>
	/// This character's attacks deal damage through this component's on_fire, with a damage value,
	/// a range, an effect value and a kind: kind 0 or 3 on the instant melee path in on_punch, kind
	/// 1 on the delayed on_fire path.
	/// </summary>
	public M_CHARACTER_FIRE m_obj_fire;

	/// <summary>
	/// play_char_ani chooses its animation from this state; DEATH makes on_punch ignore new attacks
	/// and makes the suffer release hand over to V_GAME instead of returning to READY.
	/// </summary>
	public E_CHARSTATE e_state = E_CHARSTATE.READY;
	
	public enum E_CHARSTATE
	{
		READY,
		ATTACK,
		SUFFER,
		DEATH,
		SPECIAL
	}

	/// <summary>
	/// Zero-based character number used to match the JSON rows; asset names use m_i_char_no+1, so
	/// m_i_char_no 4 loads atlas "char5" and sprites named from "char_05_run_01".
	/// </summary>
	public int m_i_char_no;
	/// <summary>
	/// Copy of m_i_char_no taken when skill kind 4 transforms the character; reset_char_change
	/// restores it after 7 s.
	/// </summary>
	public int m_i_char_no_change;

	/// <summary>
	/// Seconds a melee punch or delayed shot keeps b_attack set before resetPunch runs: 0.5
	/// normally, about a third of a second while the case-6 speed skill is active.
	/// </summary>
	public float m_f_char_speed;
	/// <summary>
	/// Count of unlocked skill slots, 0 to 4, set from the level by draw_speicial_punch_slot.
	/// </summary>
	public int m_i_skillPunch_use;

	public int m_i_char_level;
	public int m_i_char_power;
	public int m_i_char_def;
	/// <summary>
	/// Current HP; both HP bars show it divided by m_f_char_hp_first, the full value fixed after
	/// stats are built.
	/// </summary>
	public float m_f_char_hp;
	public float m_f_char_hp_first;
	public int m_i_char_speed;

	public int m_i_now_character;

	public int m_i_attack_case;
	/// <summary>
	/// Range passed to m_obj_fire.on_fire; init_character replaces this default with the first
	/// skill entry's distance, parsed as an integer.
	/// </summary>
	public float m_f_attack_distance = 0.12f;
	/// <summary>
	/// Damage and defence multipliers: every on_fire call scales power by m_f_powerBuff, and
	/// on_char_suffer scales defence by m_f_defBuff.
	/// </summary>
	public float m_f_powerBuff= 1.0f;
	public float m_f_defBuff= 1.0f;

	/// <summary>
	/// Parallel lists of strings from char_skill_distance; the index is the punch kind given to
	/// on_punch, and the kind string found there picks the switch case.
	/// </summary>
	public ArrayList m_arr_skill_kind;
	public ArrayList m_arr_skill_distance;

	/// <summary>
	/// Set by on_punch as distance * 0.08 / 10; a distance of 50 gives 0.4.
	/// </summary>
	public float m_f_fireDistance;

	/// <summary>
	/// Damage multiplier for every third normal melee punch.
	/// </summary>
	public float m_f_skill_power_critical = 1.5f;

	/// <summary>
	/// Damage multipliers for special kinds 1 to 4, used by the instant melee path in on_punch and
	/// by on_fire.
	/// </summary>
	private float m_f_skill_power_up_1 = 2.0f;
	private float m_f_skill_power_up_2 = 2.5f;
	private float m_f_skill_power_up_3 = 3.0f;
	private float m_f_skill_power_up_4 = 4.0f;
	
	public UILabel m_label_score;
	public UISlider m_slider_hp;
	public UISlider m_slider_top_hp;
	
	/// <summary>
	/// Hidden by resetPunch and by every state in play_char_ani.
	/// </summary>
	public GameObject m_obj_effect;

	/// <summary>
	/// Hidden, with its label cleared, by draw_score_reset; the floating damage numbers are
	/// separate SCORE prefabs spawned by draw_score_label.
	/// </summary>
	public GameObject m_obj_score;

	/// <summary>
	/// Buff markers: index 0 is shown during the power skill and index 1 during the speed skill;
	/// draw_speicial_punch_slot hides all of them.
	/// </summary>
	public GameObject[] m_obj_specials;
	/// <summary>
	/// Kind queued by on_punch_special, then the kind of the current attack once on_punch runs;
	/// on_fire and the SPECIAL animation read it, with 0 meaning a normal attack.
	/// </summary>
	public int m_i_special_kind = 0;
	public bool m_b_special_attack;

	/// <summary>
	/// Normal melee punches since the last critical; the third one resets it to 0 and deals
	/// critical damage.
	/// </summary>
	public int m_i_critical_count = 0;

	/// <summary>
	/// 플레이어의 인덱스값
	/// </summary>
	public int m_i_char_index;
	
	void Update () 
	{
		m_f_depth_time+=Time.deltaTime;
		if(m_f_depth_time>m_f_depth_interval)
		{
			draw_char_char_depth();
			m_f_depth_time=0f;
		}

		// In auto mode the character only walks and punches on its own when not attacking, not
		// being hit, and after V_GAME has set m_b_char_firstMove.
		if (G_CLIENT_DATA.instance.g_b_auto)
		{
			if (!ThidPersonExampleController.instance.b_attack && !ThidPersonExampleController.instance.b_suffer && V_GAME.instance.m_b_char_firstMove) 
			{
				play_char_auto_move();
			}
		}
	}

	/// <summary>
	/// Builds stats for m_i_char_no from the G_CLIENT_DATA lists, which must already be loaded,
	/// then resets visuals and state. Power, defence and HP add up in three passes: owned base,
	/// plus level times the per-level gain from the character table, plus each equipped item's base
	/// plus upgrade count times its per-upgrade gain. Example: base power 10, level 3 and up_power
	/// 4 give 22; one item with power 5, up_power 2 and equip_up 3 adds 11 for 33.
	/// </summary>
	public void init_character()
	{
		for(int a =0; a<G_CLIENT_DATA.instance.g_json_char_get_list.Count;a++)
		{
			// Every matching row overwrites the four fields, so with duplicate rows the last one
			// wins.
			if(System.Convert.ToInt32(G_CLIENT_DATA.instance.g_json_char_get_list[a].GetField("char_no").i)==m_i_char_no)
			{
				m_i_char_level = System.Convert.ToInt32(G_CLIENT_DATA.instance.g_json_char_get_list[a].GetField("char_level").i);
				m_i_char_power = System.Convert.ToInt32(G_CLIENT_DATA.instance.g_json_char_get_list[a].GetField("char_power").i);
				m_i_char_def = System.Convert.ToInt32(G_CLIENT_DATA.instance.g_json_char_get_list[a].GetField("char_def").i);
				m_f_char_hp = System.Convert.ToInt32(G_CLIENT_DATA.instance.g_json_char_get_list[a].GetField("char_hp").i);
			}
		}

		for(int a =0; a<G_CLIENT_DATA.instance.g_json_char_set_list.Count;a++)
		{
			if(System.Convert.ToInt32(G_CLIENT_DATA.instance.g_json_char_set_list[a].GetField("character_no").i) == m_i_char_no)
			{
				m_i_char_power += (m_i_char_level * System.Convert.ToInt32(G_CLIENT_DATA.instance.g_json_char_set_list[a].GetField("character_up_power").i));
				m_i_char_def += (m_i_char_level * System.Convert.ToInt32(G_CLIENT_DATA.instance.g_json_char_set_list[a].GetField("character_up_def").i));
				m_f_char_hp += (m_i_char_level * System.Convert.ToInt32(G_CLIENT_DATA.instance.g_json_char_set_list[a].GetField("character_up_hp").i));

				// Entries are "kind,distance" joined by '&': "0,50&2,0" yields kinds "0","2" and
				// distances "50","0". Every entry needs a comma, since sd[1] is read.
				string[] skillType = G_CLIENT_DATA.instance.g_json_char_set_list[a].GetField("char_skill_distance").str.Split('&');

				// The lists are only rebuilt when a character-table row matches; with no match
				// they keep whatever they held before.
				m_arr_skill_kind = new ArrayList();
				m_arr_skill_distance = new ArrayList();

				for(int b=0; b<skillType.Length;b++)
				{
					string[] sd = skillType[b].Split(',');
					m_arr_skill_kind.Add(sd[0]);
					m_arr_skill_distance.Add(sd[1]);
				}
			}
		}

		for(int a=0;a<G_CLIENT_DATA.instance.g_json_equip_get_list.Count;a++)
		{
			for(int b=0; b<G_CLIENT_DATA.instance.g_json_equip_set_list.Count;b++)
			{
				// An owned item counts only when it is assigned to this character with equip_join
				// 1; it is paired with item-table rows by equip_no, and each matching pair adds
				// its bonus once.
				if(System.Convert.ToInt32(G_CLIENT_DATA.instance.g_json_equip_get_list[a].GetField("equip_char_id").i) == m_i_char_no
				   && System.Convert.ToInt32(G_CLIENT_DATA.instance.g_json_equip_get_list[a].GetField("equip_join").i) == 1
				   && System.Convert.ToInt32(G_CLIENT_DATA.instance.g_json_equip_get_list[a].GetField("equip_no").i) == System.Convert.ToInt32(G_CLIENT_DATA.instance.g_json_equip_set_list[b].GetField("equip_no").i)
				   )
				{
					m_i_char_power += System.Convert.ToInt32(G_CLIENT_DATA.instance.g_json_equip_set_list[b].GetField("equip_power").i) + (System.Convert.ToInt32(G_CLIENT_DATA.instance.g_json_equip_set_list[b].GetField("equip_up_power").i)* System.Convert.ToInt32(G_CLIENT_DATA.instance.g_json_equip_get_list[a].GetField("equip_up").i));
					m_i_char_def += System.Convert.ToInt32(G_CLIENT_DATA.instance.g_json_equip_set_list[b].GetField("equip_def").i) + (System.Convert.ToInt32(G_CLIENT_DATA.instance.g_json_equip_set_list[b].GetField("equip_up_def").i)* System.Convert.ToInt32(G_CLIENT_DATA.instance.g_json_equip_get_list[a].GetField("equip_up").i));
					m_f_char_hp += System.Convert.ToInt32(G_CLIENT_DATA.instance.g_json_equip_set_list[b].GetField("equip_hp").i) + (System.Convert.ToInt32(G_CLIENT_DATA.instance.g_json_equip_set_list[b].GetField("equip_up_hp").i)* System.Convert.ToInt32(G_CLIENT_DATA.instance.g_json_equip_get_list[a].GetField("equip_up").i));
				}
			}
		}


		// The normal attack's range is the first skill entry's distance as a whole number, so the
		// skill lists must hold at least one entry by this point.
		m_f_attack_distance = System.Convert.ToInt32(m_arr_skill_distance[0]);
		// The fully built HP becomes the reference for the HP bars, recovery and
		// draw_char_change's damage carry-over.
		m_f_char_hp_first = m_f_char_hp;	
		m_f_char_speed = 0.5f;
		m_i_attack_case = 0;
		m_i_critical_count = 0;

		if(m_i_char_no==9 || m_i_char_no==10 || m_i_char_no==11)
		{
			transform.Find("hp").transform.localPosition = new Vector3(44f,-15f,0f);
			transform.Find("shadow").transform.localPosition = new Vector3(44f,3f,0f);
		}
		else
		{
			transform.Find("hp").transform.localPosition = new Vector3(44f,-15f,0f);
			transform.Find("shadow").transform.localPosition = new Vector3(44f,3f,0f);
		}
		
		transform.Find("hp").gameObject.SetActive(true);

		// Loads atlas "char" + number with its run frames; character number 0 loads "char1" and
		// "char_01_run_01".
		GetComponent<UISprite>().atlas = Resources.Load("char"+(m_i_char_no+1),typeof(UIAtlas))as UIAtlas;
		GetComponent<UISprite>().spriteName = "char_"+string.Format("{0:00}",(m_i_char_no+1))+"_run_01";
		GetComponent<UISprite>().MakePixelPerfect();
		GetComponent<UISpriteAnimation>().namePrefix = "char_"+string.Format("{0:00}",(m_i_char_no+1))+"_run_";
		GetComponent<UISpriteAnimation>().loop = true;
		
		// GetComponent<M_CHARACTER>() is this same component, so both HP bars are filled here.
		GetComponent<M_CHARACTER>().m_slider_hp.value = 1.0f;
		GetComponent<M_CHARACTER>().m_slider_top_hp.value = 1.0f;
		e_state = E_CHARSTATE.READY;

		// Clears any leftover score display and plays the 0.8 s start effect before setting the
		// projectile sprite.
		draw_score_reset();
		draw_char_start_effect_init();

		init_fire_spr_case();
	}

	/// <summary>
	/// Points m_obj_fire's sprite at "char_NN_attack_effect" only when the one-based number is 2,
	/// 7, 8, 10, 11, 12, 14, 15 or 16; for other characters the sprite is left as it was.
	/// resetPunch calls it after each attack.
	/// </summary>
	public void init_fire_spr_case()
	{
		if(m_i_char_no+1==2)
		{
			m_obj_fire.transform.GetComponent<UISprite>().spriteName = "char_"+string.Format("{0:00}",(m_i_char_no+1))+"_attack_effect";
			m_obj_fire.transform.GetComponent<UISprite>().MakePixelPerfect();
		}
		else if(m_i_char_no+1==7)
		{
			m_obj_fire.transform.GetComponent<UISprite>().spriteName = "char_"+string.Format("{0:00}",(m_i_char_no+1))+"_attack_effect";
			m_obj_fire.transform.GetComponent<UISprite>().MakePixelPerfect();
		}
		else if(m_i_char_no+1==8)
		{
			m_obj_fire.transform.GetComponent<UISprite>().spriteName = "char_"+string.Format("{0:00}",(m_i_char_no+1))+"_attack_effect";
			m_obj_fire.transform.GetComponent<UISprite>().MakePixelPerfect();
		}
		else if(m_i_char_no+1==10)
		{
			m_obj_fire.transform.GetComponent<UISprite>().spriteName = "char_"+string.Format("{0:00}",(m_i_char_no+1))+"_attack_effect";
			m_obj_fire.transform.GetComponent<UISprite>().MakePixelPerfect();
		}
		else if(m_i_char_no+1==11)
		{
			m_obj_fire.transform.GetComponent<UISprite>().spriteName = "char_"+string.Format("{0:00}",(m_i_char_no+1))+"_attack_effect";
			m_obj_fire.transform.GetComponent<UISprite>().MakePixelPerfect();
		}
		else if(m_i_char_no+1==12)
		{
			m_obj_fire.transform.GetComponent<UISprite>().spriteName = "char_"+string.Format("{0:00}",(m_i_char_no+1))+"_attack_effect";
			m_obj_fire.transform.GetComponent<UISprite>().MakePixelPerfect();
		}
		else if(m_i_char_no+1==14)
		{
			m_obj_fire.transform.GetComponent<UISprite>().spriteName = "char_"+string.Format("{0:00}",(m_i_char_no+1))+"_attack_effect";
			m_obj_fire.transform.GetComponent<UISprite>().MakePixelPerfect();
		}
		else if(m_i_char_no+1==15)
		{
			m_obj_fire.transform.GetComponent<UISprite>().spriteName = "char_"+string.Format("{0:00}",(m_i_char_no+1))+"_attack_effect";
			m_obj_fire.transform.GetComponent<UISprite>().MakePixelPerfect();
		}
		else if(m_i_char_no+1==16)
		{
			m_obj_fire.transform.GetComponent<UISprite>().spriteName = "char_"+string.Format("{0:00}",(m_i_char_no+1))+"_attack_effect";
			m_obj_fire.transform.GetComponent<UISprite>().MakePixelPerfect();
		}
	}

	/// <summary>
	/// Sets the same attack-effect sprite for any character number, without the number filter of
	/// init_fire_spr_case; on_punch calls it before a delayed skill shot.
	/// </summary>
	public void init_skill_fire_spr_case(int a_skill_num)
	{
		m_obj_fire.transform.GetComponent<UISprite>().spriteName = "char_"+string.Format("{0:00}",(m_i_char_no+1))+"_attack_effect";
		m_obj_fire.transform.GetComponent<UISprite>().MakePixelPerfect();

	}

	/// <summary>
	/// Maps level to unlocked slots: 0 or less none, 1–2 one, 3–6 two, 7–9 three, 10 and up all
	/// four. Each slot gets the same icon in three places: its sprite, its first child's sprite and
	/// the button's normal sprite. Locked slots show "skill_icon_0", lose m_special_active and have
	/// their fill zeroed; unlocked slots keep their current fill.
	/// </summary>
	public void draw_speicial_punch_slot()
	{
		// Buff markers are hidden on every call, including when draw_char_change redraws the
		// slots.
		for(int a=0; a<m_obj_specials.Length; a++)
		{
			m_obj_specials[a].SetActive(false);
		}

		if(m_i_char_level <= 0)
		{
			V_GAME.instance.m_obj_skillSlot[0].transform.GetComponent<UISprite>().spriteName ="skill_icon_0";
			V_GAME.instance.m_obj_skillSlot[1].transform.GetComponent<UISprite>().spriteName ="skill_icon_0";
			V_GAME.instance.m_obj_skillSlot[2].transform.GetComponent<UISprite>().spriteName ="skill_icon_0";
			V_GAME.instance.m_obj_skillSlot[3].transform.GetComponent<UISprite>().spriteName ="skill_icon_0";

			V_GAME.instance.m_obj_skillSlot[0].transform.GetChild(0).transform.GetComponent<UISprite>().spriteName ="skill_icon_0";
			V_GAME.instance.m_obj_skillSlot[1].transform.GetChild(0).transform.GetComponent<UISprite>().spriteName ="skill_icon_0";
			V_GAME.instance.m_obj_skillSlot[2].transform.GetChild(0).transform.GetComponent<UISprite>().spriteName ="skill_icon_0";
			V_GAME.instance.m_obj_skillSlot[3].transform.GetChild(0).transform.GetComponent<UISprite>().spriteName ="skill_icon_0";

			V_GAME.instance.m_btn_skillSlot[0].normalSprite = "skill_icon_0";
			V_GAME.instance.m_btn_skillSlot[1].normalSprite = "skill_icon_0";
			V_GAME.instance.m_btn_skillSlot[2].normalSprite = "skill_icon_0";
			V_GAME.instance.m_btn_skillSlot[3].normalSprite = "skill_icon_0";

			V_GAME.instance.m_btn_skillSlot[0].transform.GetComponent<M_FILLAMOUNT>().m_special_active = false;
			V_GAME.instance.m_btn_skillSlot[1].transform.GetComponent<M_FILLAMOUNT>().m_special_active = false;
			V_GAME.instance.m_btn_skillSlot[2].transform.GetComponent<M_FILLAMOUNT>().m_special_active = false;
			V_GAME.instance.m_btn_skillSlot[3].transform.GetComponent<M_FILLAMOUNT>().m_special_active = false;

			V_GAME.instance.m_btn_skillSlot[0].transform.GetComponent<M_FILLAMOUNT>().draw_zero();
			V_GAME.instance.m_btn_skillSlot[1].transform.GetComponent<M_FILLAMOUNT>().draw_zero();
			V_GAME.instance.m_btn_skillSlot[2].transform.GetComponent<M_FILLAMOUNT>().draw_zero();
			V_GAME.instance.m_btn_skillSlot[3].transform.GetComponent<M_FILLAMOUNT>().draw_zero();

			V_GAME.instance.m_btn_skillSlot[0].transform.GetComponent<M_FILLAMOUNT>().m_f_fillAmount = 0f;
			V_GAME.instance.m_btn_skillSlot[1].transform.GetComponent<M_FILLAMOUNT>().m_f_fillAmount = 0f;
			V_GAME.instance.m_btn_skillSlot[2].transform.GetComponent<M_FILLAMOUNT>().m_f_fillAmount = 0f;
			V_GAME.instance.m_btn_skillSlot[3].transform.GetComponent<M_FILLAMOUNT>().m_f_fillAmount = 0f;

			// In each branch m_i_skillPunch_use is set to the number of slots that branch unlocks.
			m_i_skillPunch_use = 0;
		}
		else if(0 < m_i_char_level && m_i_char_level < 3)
		{
			V_GAME.instance.m_obj_skillSlot[0].transform.GetComponent<UISprite>().spriteName ="skill_icon_1_1";
			V_GAME.instance.m_obj_skillSlot[1].transform.GetComponent<UISprite>().spriteName ="skill_icon_0";
			V_GAME.instance.m_obj_skillSlot[2].transform.GetComponent<UISprite>().spriteName ="skill_icon_0";
			V_GAME.instance.m_obj_skillSlot[3].transform.GetComponent<UISprite>().spriteName ="skill_icon_0";
			
			V_GAME.instance.m_obj_skillSlot[0].transform.GetChild(0).transform.GetComponent<UISprite>().spriteName ="skill_icon_1_1";
			V_GAME.instance.m_obj_skillSlot[1].transform.GetChild(0).transform.GetComponent<UISprite>().spriteName ="skill_icon_0";
			V_GAME.instance.m_obj_skillSlot[2].transform.GetChild(0).transform.GetComponent<UISprite>().spriteName ="skill_icon_0";
			V_GAME.instance.m_obj_skillSlot[3].transform.GetChild(0).transform.GetComponent<UISprite>().spriteName ="skill_icon_0";
			
			V_GAME.instance.m_btn_skillSlot[0].normalSprite = "skill_icon_1_1";
			V_GAME.instance.m_btn_skillSlot[1].normalSprite = "skill_icon_0";
			V_GAME.instance.m_btn_skillSlot[2].normalSprite = "skill_icon_0";
			V_GAME.instance.m_btn_skillSlot[3].normalSprite = "skill_icon_0";

			V_GAME.instance.m_btn_skillSlot[0].transform.GetComponent<M_FILLAMOUNT>().m_special_active = true;
			V_GAME.instance.m_btn_skillSlot[1].transform.GetComponent<M_FILLAMOUNT>().m_special_active = false;
			V_GAME.instance.m_btn_skillSlot[2].transform.GetComponent<M_FILLAMOUNT>().m_special_active = false;
			V_GAME.instance.m_btn_skillSlot[3].transform.GetComponent<M_FILLAMOUNT>().m_special_active = false;

			// Slot 0 is unlocked here, so only slots 1 to 3 are zeroed and slot 0 keeps its fill.
			V_GAME.instance.m_btn_skillSlot[1].transform.GetComponent<M_FILLAMOUNT>().draw_zero();
			V_GAME.instance.m_btn_skillSlot[2].transform.GetComponent<M_FILLAMOUNT>().draw_zero();
			V_GAME.instance.m_btn_skillSlot[3].transform.GetComponent<M_FILLAMOUNT>().draw_zero();
			
			V_GAME.instance.m_btn_skillSlot[1].transform.GetComponent<M_FILLAMOUNT>().m_f_fillAmount = 0f;
			V_GAME.instance.m_btn_skillSlot[2].transform.GetComponent<M_FILLAMOUNT>().m_f_fillAmount = 0f;
			V_GAME.instance.m_btn_skillSlot[3].transform.GetComponent<M_FILLAMOUNT>().m_f_fillAmount = 0f;

			m_i_skillPunch_use = 1;
		}
		else if(3 <= m_i_char_level && m_i_char_level < 7)
		{
			V_GAME.instance.m_obj_skillSlot[0].transform.GetComponent<UISprite>().spriteName ="skill_icon_1_1";
			V_GAME.instance.m_obj_skillSlot[1].transform.GetComponent<UISprite>().spriteName ="skill_icon_1_2";
			V_GAME.instance.m_obj_skillSlot[2].transform.GetComponent<UISprite>().spriteName ="skill_icon_0";
			V_GAME.instance.m_obj_skillSlot[3].transform.GetComponent<UISprite>().spriteName ="skill_icon_0";
			
			V_GAME.instance.m_obj_skillSlot[0].transform.GetChild(0).transform.GetComponent<UISprite>().spriteName ="skill_icon_1_1";
			V_GAME.instance.m_obj_skillSlot[1].transform.GetChild(0).transform.GetComponent<UISprite>().spriteName ="skill_icon_1_2";
			V_GAME.instance.m_obj_skillSlot[2].transform.GetChild(0).transform.GetComponent<UISprite>().spriteName ="skill_icon_0";
			V_GAME.instance.m_obj_skillSlot[3].transform.GetChild(0).transform.GetComponent<UISprite>().spriteName ="skill_icon_0";
			
			V_GAME.instance.m_btn_skillSlot[0].normalSprite = "skill_icon_1_1";
			V_GAME.instance.m_btn_skillSlot[1].normalSprite = "skill_icon_1_2";
			V_GAME.instance.m_btn_skillSlot[2].normalSprite = "skill_icon_0";
			V_GAME.instance.m_btn_skillSlot[3].normalSprite = "skill_icon_0";

			V_GAME.instance.m_btn_skillSlot[0].transform.GetComponent<M_FILLAMOUNT>().m_special_active = true;
			V_GAME.instance.m_btn_skillSlot[1].transform.GetComponent<M_FILLAMOUNT>().m_special_active = true;
			V_GAME.instance.m_btn_skillSlot[2].transform.GetComponent<M_FILLAMOUNT>().m_special_active = false;
			V_GAME.instance.m_btn_skillSlot[3].transform.GetComponent<M_FILLAMOUNT>().m_special_active = false;
			
			V_GAME.instance.m_btn_skillSlot[2].transform.GetComponent<M_FILLAMOUNT>().draw_zero();
			V_GAME.instance.m_btn_skillSlot[3].transform.GetComponent<M_FILLAMOUNT>().draw_zero();
			
			V_GAME.instance.m_btn_skillSlot[2].transform.GetComponent<M_FILLAMOUNT>().m_f_fillAmount = 0f;
			V_GAME.instance.m_btn_skillSlot[3].transform.GetComponent<M_FILLAMOUNT>().m_f_fillAmount = 0f;

			m_i_skillPunch_use = 2;
		}
		else if(7 <= m_i_char_level && m_i_char_level < 10)
		{
			V_GAME.instance.m_obj_skillSlot[0].transform.GetComponent<UISprite>().spriteName ="skill_icon_1_1";
			V_GAME.instance.m_obj_skillSlot[1].transform.GetComponent<UISprite>().spriteName ="skill_icon_1_2";
			V_GAME.instance.m_obj_skillSlot[2].transform.GetComponent<UISprite>().spriteName ="skill_icon_1_3";
			V_GAME.instance.m_obj_skillSlot[3].transform.GetComponent<UISprite>().spriteName ="skill_icon_0";
			
			V_GAME.instance.m_obj_skillSlot[0].transform.GetChild(0).transform.GetComponent<UISprite>().spriteName ="skill_icon_1_1";
			V_GAME.instance.m_obj_skillSlot[1].transform.GetChild(0).transform.GetComponent<UISprite>().spriteName ="skill_icon_1_2";
			V_GAME.instance.m_obj_skillSlot[2].transform.GetChild(0).transform.GetComponent<UISprite>().spriteName ="skill_icon_1_3";
			V_GAME.instance.m_obj_skillSlot[3].transform.GetChild(0).transform.GetComponent<UISprite>().spriteName ="skill_icon_0";
			
			V_GAME.instance.m_btn_skillSlot[0].normalSprite = "skill_icon_1_1";
			V_GAME.instance.m_btn_skillSlot[1].normalSprite = "skill_icon_1_2";
			V_GAME.instance.m_btn_skillSlot[2].normalSprite = "skill_icon_1_3";
			V_GAME.instance.m_btn_skillSlot[3].normalSprite = "skill_icon_0";

			V_GAME.instance.m_btn_skillSlot[0].transform.GetComponent<M_FILLAMOUNT>().m_special_active = true;
			V_GAME.instance.m_btn_skillSlot[1].transform.GetComponent<M_FILLAMOUNT>().m_special_active = true;
			V_GAME.instance.m_btn_skillSlot[2].transform.GetComponent<M_FILLAMOUNT>().m_special_active = true;
			V_GAME.instance.m_btn_skillSlot[3].transform.GetComponent<M_FILLAMOUNT>().m_special_active = false;
			
			V_GAME.instance.m_btn_skillSlot[3].transform.GetComponent<M_FILLAMOUNT>().draw_zero();
			
			V_GAME.instance.m_btn_skillSlot[3].transform.GetComponent<M_FILLAMOUNT>().m_f_fillAmount = 0f;

			m_i_skillPunch_use = 3;
		}
		else if(10 <= m_i_char_level)
		{
			V_GAME.instance.m_obj_skillSlot[0].transform.GetComponent<UISprite>().spriteName ="skill_icon_1_1";
			V_GAME.instance.m_obj_skillSlot[1].transform.GetComponent<UISprite>().spriteName ="skill_icon_1_2";
			V_GAME.instance.m_obj_skillSlot[2].transform.GetComponent<UISprite>().spriteName ="skill_icon_1_3";
			V_GAME.instance.m_obj_skillSlot[3].transform.GetComponent<UISprite>().spriteName ="skill_icon_1_4";

			V_GAME.instance.m_obj_skillSlot[0].transform.GetChild(0).transform.GetComponent<UISprite>().spriteName ="skill_icon_1_1";
			V_GAME.instance.m_obj_skillSlot[1].transform.GetChild(0).transform.GetComponent<UISprite>().spriteName ="skill_icon_1_2";
			V_GAME.instance.m_obj_skillSlot[2].transform.GetChild(0).transform.GetComponent<UISprite>().spriteName ="skill_icon_1_3";
			V_GAME.instance.m_obj_skillSlot[3].transform.GetChild(0).transform.GetComponent<UISprite>().spriteName ="skill_icon_1_4";

			V_GAME.instance.m_btn_skillSlot[0].normalSprite = "skill_icon_1_1";
			V_GAME.instance.m_btn_skillSlot[1].normalSprite = "skill_icon_1_2";
			V_GAME.instance.m_btn_skillSlot[2].normalSprite = "skill_icon_1_3";
			V_GAME.instance.m_btn_skillSlot[3].normalSprite = "skill_icon_1_4";

			V_GAME.instance.m_btn_skillSlot[0].transform.GetComponent<M_FILLAMOUNT>().m_special_active = true;
			V_GAME.instance.m_btn_skillSlot[1].transform.GetComponent<M_FILLAMOUNT>().m_special_active = true;
			V_GAME.instance.m_btn_skillSlot[2].transform.GetComponent<M_FILLAMOUNT>().m_special_active = true;
			V_GAME.instance.m_btn_skillSlot[3].transform.GetComponent<M_FILLAMOUNT>().m_special_active = true;
			
			// All slots are unlocked, so no fill is reset in this branch.
			m_i_skillPunch_use = 4;
		}
	}

	/// <summary>
	/// Applies one hit: cancels any pending release, plays a sound, flags b_suffer, knocks V_GAME's
	/// character back in x, subtracts damage, updates both HP bars and schedules
	/// draw_char_suffer_release 0.5 s later. a_fire_kind 0 gets the larger knockback.
	/// </summary>
	public void on_char_suffer(int a_power, GameObject a_enemy_obj, int a_fire_kind, Transform suffer_effect_pos)
	{
		// Each new hit cancels the pending release, so the hurt state lasts until 0.5 s after the
		// last hit.
		CancelInvoke("draw_char_suffer_release");

		float power = a_power;
		float def = m_i_char_def * m_f_defBuff;


		int gameSoundRandom = Random.Range(0,2);

		if(gameSoundRandom == 0)
		{
			G_SOUND.instance.play_character_sound(9);
		}
		else
		{
			G_SOUND.instance.play_character_sound(9);
		}

		// b_suffer is set even when the animation is not switched, which stops auto movement until
		// the release.
		ThidPersonExampleController.instance.b_suffer = true;

		// A running attack or queued special keeps its animation; only an idle character switches
		// to SUFFER.
		if(!ThidPersonExampleController.instance.b_attack && !m_b_special_attack)
		{
			e_state = E_CHARSTATE.SUFFER;
			play_char_ani();
		}
		

		float pos_x_m = 0f;

		//방향 결정 
		if(a_fire_kind == 0)
		{
			Quaternion t_qt = a_enemy_obj.transform.rotation;
			// A quaternion y of exactly 1 means a 180° turn about Y, (0,1,0,0). Such an enemy
			// pushes the character 7 units toward negative x on a kind-0 hit, otherwise 5 toward
			// positive x; other fire kinds push 3 or 1.
			if(t_qt.y == 1f)
			{
				pos_x_m = -7f;
			}
			else
			{
				pos_x_m = 5f;
			}
		}
		else
		{
			if(a_enemy_obj.transform.rotation.y == 1f)
			{
				pos_x_m = -3f;
			}
			else
			{
				pos_x_m = 1f;
			}
		}


		// Only the x of V_GAME's character object's local position changes.
		V_GAME.instance.m_obj_character.transform.localPosition = new Vector3(V_GAME.instance.m_obj_character.transform.localPosition.x+pos_x_m,V_GAME.instance.m_obj_character.transform.localPosition.y,V_GAME.instance.m_obj_character.transform.localPosition.z);

		// Damage is 0.1*power + 0.8*(power - def). Power 100 against defence 50 deals 10 + 40 =
		// 50; power 20 against 100 gives 2 - 64 = -62, so no HP is lost and "0" is shown. Damage
		// turns positive once power exceeds about 0.89 times defence.
		if(0.1f*power + 0.8f*(power-def) > 0f)
		{
			m_f_char_hp -= 0.1f*power + 0.8f*(power-def);
			
			// The shown number is rounded, while HP loses the exact float.
			draw_score_label(Mathf.RoundToInt(0.1f*power + 0.8f*(power-def)));
			
			m_slider_hp.sliderValue = m_f_char_hp/m_f_char_hp_first;
			m_slider_top_hp.sliderValue = m_f_char_hp/m_f_char_hp_first;
		}
		else
		{
			m_slider_hp.sliderValue = m_f_char_hp/m_f_char_hp_first;
			m_slider_top_hp.sliderValue = m_f_char_hp/m_f_char_hp_first;
			draw_score_label(0);
		}
		
		// Death is only flagged here; the death animation and V_GAME's character change happen in
		// the release 0.5 s later.
		if(m_f_char_hp <=0)
		{
			e_state = E_CHARSTATE.DEATH;
			G_SOUND.instance.play_character_sound(1);
		}

		Invoke("draw_char_suffer_release",0.5f);
	}

	/// <summary>
	/// Runs 0.5 s after the last hit. A living character clears b_suffer, returns to READY and
	/// replays the run animation unless attacking; a dead one clears both controller flags, plays
	/// the death animation, reports m_i_char_index to V_GAME and cancels any pending resetPunch so
	/// it can't switch back to the run animation.
	/// </summary>
	void draw_char_suffer_release()
	{
		// The score display is cleared in both outcomes.
		draw_score_reset();

		if(e_state!=E_CHARSTATE.DEATH)
		{
			ThidPersonExampleController.instance.b_suffer = false;
			
			CancelInvoke("draw_char_suffer_release");
			e_state = E_CHARSTATE.READY;

			if(!ThidPersonExampleController.instance.b_attack && !m_b_special_attack)
			{
				play_char_ani();
			}
		}
		else
		{
			ThidPersonExampleController.instance.b_suffer = false;
			ThidPersonExampleController.instance.b_attack = false;

			e_state = E_CHARSTATE.DEATH;
			play_char_ani();

			V_GAME.instance.on_char_change_after_death(m_i_char_index);
			CancelInvoke("draw_char_suffer_release");
			CancelInvoke("resetPunch");
		}
	}
	
	/// <summary>
	/// Spawns a SCORE prefab showing a_score, rewinds its alpha, scale and position tweens and
	/// plays them forward. It is created under this object, then moved under the grandparent, so it
	/// no longer moves with the character's parent.
	/// </summary>
	public void draw_score_label(int a_score)
	{
		GameObject go_score = NGUITools.AddChild(gameObject, Resources.Load("SCORE") as GameObject);
		go_score.transform.GetComponent<UILabel>().text = a_score.ToString();
		
		go_score.transform.GetComponent<TweenAlpha>().ResetToBeginning();
		go_score.transform.GetComponent<TweenScale>().ResetToBeginning();
		go_score.transform.GetComponent<TweenPosition>().ResetToBeginning();
		
		// Setting world rotation to identity keeps the text upright and unmirrored when the
		// character is turned 180° about Y.
		go_score.transform.rotation = Quaternion.Euler(0,0,0);
		go_score.transform.parent = (this.gameObject.transform.parent.parent);
		
		go_score.transform.GetComponent<TweenAlpha>().PlayForward();
		go_score.transform.GetComponent<TweenScale>().PlayForward();
		// The number floats from 50 to 180 units above the parent's local position, both in the
		// grandparent's space.
		go_score.transform.GetComponent<TweenPosition>().to = new Vector3(this.gameObject.transform.parent.localPosition.x,this.gameObject.transform.parent.localPosition.y+180f,0f);
		go_score.transform.GetComponent<TweenPosition>().from = new Vector3(this.gameObject.transform.parent.localPosition.x,this.gameObject.transform.parent.localPosition.y+50f,0f);
		go_score.transform.GetComponent<TweenPosition>().PlayForward();
	}

	/// <summary>
	/// Sets sprite depth to -(int)y of V_GAME's character, so lower on screen draws in front: y 120
	/// gives depth -120, y -40 gives 40. Both branches produce the same -(int)y, with truncation
	/// toward zero.
	/// </summary>
	public void draw_char_char_depth()
	{
		if(V_GAME.instance.m_obj_character.transform.localPosition.y>0)
		{
			gameObject.GetComponent<UISprite>().depth = -(int)(V_GAME.instance.m_obj_character.transform.localPosition.y);
		}
		else
		{
			gameObject.GetComponent<UISprite>().depth = Mathf.Abs((int)(V_GAME.instance.m_obj_character.transform.localPosition.y));
		}
	}

	/// <summary>
	/// Only queues the kind; the next on_punch call uses it in place of its own argument.
	/// </summary>
	public void on_punch_special(int a_punch_special_kind)
	{
		m_i_special_kind = a_punch_special_kind;
		m_b_special_attack = true;
	}


	/// <summary>
	/// Runs a punch or skill. a_punch_kind indexes m_arr_skill_kind and m_arr_skill_distance, and
	/// the kind string found there selects the case: 0 instant melee, 1 delayed shot through
	/// on_fire, 2 power, 3 friends, 4 transform, 6 speed. Other kinds match no case.
	/// </summary>
	public void on_punch(int a_punch_kind)
	{
		// Any resetPunch still pending from an earlier attack is cancelled before anything else.
		CancelInvoke("resetPunch");
		if(m_b_special_attack)
		{
			a_punch_kind = m_i_special_kind;
		}

		// In auto mode a queued special of kind 0 leaves the call doing nothing, and the special
		// stays queued.
		if(a_punch_kind == 0 && G_CLIENT_DATA.instance.g_b_auto && m_b_special_attack)
		{

		}else{
		
		// From here m_i_special_kind holds the kind actually used, so on_fire and the SPECIAL
		// animation see it.
		m_b_special_attack = false;

		m_i_special_kind = a_punch_kind;
		
		int skill_use=System.Convert.ToInt32(m_arr_skill_kind[a_punch_kind]);
		// A distance string "50" gives m_f_fireDistance 0.4.
		m_f_fireDistance = System.Convert.ToInt32(m_arr_skill_distance[a_punch_kind]) * 0.08f/10;

		// In manual play a skill clears b_attack, so it can cut into a normal attack still
		// running.
		if(m_i_special_kind != 0 && !G_CLIENT_DATA.instance.g_b_auto)
		{
			ThidPersonExampleController.instance.b_attack = false;
		}

		// Dead characters and attacks already in progress ignore the call. Cases 2, 3, 4 and 6 set
		// neither b_attack nor e_state, and each schedules its own undo.
		if(!ThidPersonExampleController.instance.b_attack && e_state != E_CHARSTATE.DEATH)
		{
			switch(skill_use)
			{
			case 0: //기본펀치
			{
				if(!ThidPersonExampleController.instance.b_attack)
				{
					ThidPersonExampleController.instance.b_attack = true;
					GetComponent<UISpriteAnimation>().ResetToBeginning();

					if(m_i_special_kind == 0)
					{
						// The counter advances only on normal punches, so the 3rd, 6th, 9th and so
						// on are critical: power 40 with buff 1 deals 60 and shakes the
						// background.
						m_i_critical_count ++;
						

						if(m_i_critical_count >=3)
						{
							m_i_critical_count = 0;
							V_GAME.instance.on_bg_shake(1);
							m_obj_fire.on_fire(gameObject.transform,(int)(m_i_char_power*m_f_powerBuff*m_f_skill_power_critical),m_f_attack_distance,0.2f,3); //크리티컬
							G_SOUND.instance.play_character_sound(5);
						}else{
							m_obj_fire.on_fire(gameObject.transform,(int)(m_i_char_power*m_f_powerBuff),m_f_attack_distance,0.2f,0);
							G_SOUND.instance.play_character_sound(3);
						}
						
						e_state = E_CHARSTATE.ATTACK;
					}
					else
					{
						// Melee skills fire at once with the kind's multiplier: power 40 at kind 3
						// deals 120. A kind outside 1 to 4 fires nothing but still shakes, plays a
						// sound and enters SPECIAL.
						if(m_i_special_kind == 1)
						{
							m_obj_fire.on_fire(gameObject.transform,(int)(m_i_char_power*m_f_powerBuff*m_f_skill_power_up_1),m_f_attack_distance,0.2f,0);
						}
						else if(m_i_special_kind == 2)
						{
							m_obj_fire.on_fire(gameObject.transform,(int)(m_i_char_power*m_f_powerBuff*m_f_skill_power_up_2),m_f_attack_distance,0.2f,0);
						}
						else if(m_i_special_kind == 3)
						{
							m_obj_fire.on_fire(gameObject.transform,(int)(m_i_char_power*m_f_powerBuff*m_f_skill_power_up_3),m_f_attack_distance,0.2f,0);
						}
						else if(m_i_special_kind == 4)
						{
							m_obj_fire.on_fire(gameObject.transform,(int)(m_i_char_power*m_f_powerBuff*m_f_skill_power_up_4),m_f_attack_distance,0.2f,0);
						}
						V_GAME.instance.on_bg_shake(1);

						play_skill_sound(a_punch_kind);

						e_state = E_CHARSTATE.SPECIAL;
					}
					play_char_ani();
					
					
					// b_attack stays set until resetPunch runs m_f_char_speed seconds later.
					Invoke("resetPunch",m_f_char_speed);
					
				}
				break;
			}
			case 1:
			{
				if(!ThidPersonExampleController.instance.b_attack)
				{
					ThidPersonExampleController.instance.b_attack = true;
					
					GetComponent<UISpriteAnimation>().ResetToBeginning();

					if(m_i_special_kind == 0)
					{
						e_state = E_CHARSTATE.ATTACK;

						G_SOUND.instance.play_character_sound(6);
						// Here on_fire itself schedules resetPunch, so b_attack stays set from now
						// until the shot plus m_f_char_speed. The delay is divided by
						// Time.timeScale: at timeScale 2, 0.1 becomes 0.05.
						Invoke("on_fire", 0.1f/Time.timeScale);
					}
					else
					{
						V_GAME.instance.on_bg_shake(1);
						play_skill_sound(a_punch_kind);
						init_skill_fire_spr_case(a_punch_kind);
						
						e_state = E_CHARSTATE.SPECIAL;

						// One-based characters 3, 5, 6, 8, 9, 12 and 15 wait 0.7 s before a skill
						// shot; the others wait 0.3 s.
						if(m_i_char_no+1==3 || m_i_char_no+1==5 || m_i_char_no+1==6 || m_i_char_no+1==8 || m_i_char_no+1==9 || m_i_char_no+1==12 || m_i_char_no+1==15)
						{
							Invoke("on_fire", 0.7f/Time.timeScale);
						}
						else
						{
							Invoke("on_fire", 0.3f/Time.timeScale);
						}
					}
					
					play_char_ani();
				}
				break;
			}
			case 2: //권능상승
			{
				GetComponent<UISpriteAnimation>().ResetToBeginning();
				V_GAME.instance.on_bg_shake(1);
				G_SOUND.instance.play_skill_sound(0);
				G_SOUND.instance.on_vivrator();
				// Power-up skill: power is doubled and halved back after 4 s. A rebuild during
				// those 4 s (draw_char_change) keeps it doubled.
				m_i_char_power *=2;
				
				// Casting again within 4 s doubles twice, 40 to 80 to 160, and the two pending
				// halvings bring it back to 40.
				Invoke("reset_power_buff",4f);
				
				m_obj_specials[0].SetActive(true);
				
				break;
			}
			case 3:
			{
				GetComponent<UISpriteAnimation>().ResetToBeginning();
				V_GAME.instance.on_bg_shake(1);
				G_SOUND.instance.play_skill_sound(2); 

				V_GAME.instance.m_b_friend_enable = true;
				
				V_GAME.instance.on_auto_enemy_get_friend1();
				V_GAME.instance.on_auto_enemy_get_friend2();
				
				G_SOUND.instance.on_vivrator();
				int i_friedn_no=0;
				// Each roster index other than the playing one fills the next friend slot: with
				// three roster entries and the player at index 1, entries 0 and 2 go to friend
				// slots 0 and 1. m_char_friend must have a slot for each.
				for(int a = 0; a<V_GAME.instance.m_i_charList.Length;a++)
				{
					if(a!=G_CLIENT_DATA.instance.g_i_gamePlay_char)
					{
						V_GAME.instance.m_char_friend[i_friedn_no].transform.position = transform.position;
						V_GAME.instance.m_char_friend[i_friedn_no].SetActive(true);
						V_GAME.instance.m_char_friend[i_friedn_no].GetComponent<M_CHARACTER_FRIEND>().m_i_char_no = V_GAME.instance.m_i_charList[a];
						V_GAME.instance.m_char_friend[i_friedn_no].GetComponent<M_CHARACTER_FRIEND>().init_character();
						V_GAME.instance.m_char_friend[i_friedn_no].GetComponent<M_CHARACTER_FRIEND>().draw_auto_enemy_get_case(i_friedn_no);

						i_friedn_no ++;
					}
				}

				// After 5 s reset_friend hides every friend and clears m_b_friend_enable.
				Invoke("reset_friend",5.0f);
				
				break;
			}
			case 4:
			{
				
				GetComponent<UISpriteAnimation>().ResetToBeginning();
				V_GAME.instance.on_bg_shake(1);
				G_SOUND.instance.play_skill_sound(23);

				G_SOUND.instance.on_vivrator();

				// Only zero-based numbers 9 and 10 transform, into 10 and 11. Other characters
				// still get the effects and the 7 s timer, whose reset rebuilds the same
				// character.
				m_i_char_no_change = m_i_char_no;
		
				if(m_i_char_no_change == 9)
				{
					m_i_char_no = m_i_char_no_change + 1;
					draw_char_change(m_i_char_no);
				}
				else if(m_i_char_no_change == 10)
				{
					m_i_char_no = m_i_char_no_change + 1;
					draw_char_change(m_i_char_no);
				}

				Invoke("reset_char_change",7.0f);
				
				break;
			}
			case 6:
			{
				GetComponent<UISpriteAnimation>().ResetToBeginning();
				V_GAME.instance.on_bg_shake(1);
				G_SOUND.instance.play_skill_sound(1);
				
				G_SOUND.instance.on_vivrator();
				// About a third of a second, down from 0.5, for 7 s; the sprite animation also
				// gains 3 frames per second.
				m_f_char_speed = 0.33333334f;
				
				GetComponent<UISpriteAnimation>().framesPerSecond +=3;

				Invoke("reset_speed_buff",7f);
				m_obj_specials[1].SetActive(true);
				
				break;
			}
			} 
		}
		}
	}
	
	/// <summary>
	/// Ends an attack: restores the projectile sprite, plays the looping run animation, hides the
	/// effect and clears b_attack so the next punch can start.
	/// </summary>
	public void resetPunch()
	{
		init_fire_spr_case();
		draw_char_ani(0);
		m_obj_effect.SetActive(false);
		ThidPersonExampleController.instance.b_attack = false;
	}
	
	/// <summary>
	/// Fires the delayed shot for skill case 1. Damage scales with m_i_special_kind (plain power
	/// for 0, then 2, 2.5, 3, 4), and the effect value passed to m_obj_fire starts at 10 but is
	/// raised to 30, 45, 60 or 70 for certain character and kind pairs. Example: kind 0 with
	/// m_i_char_no 1 passes 60.
	/// </summary>
	public void on_fire()
	{
		float eff_b = 10f;
		float eff_2 = 30;
		float eff_3 = 45;
		float eff_4 = 60f;
		float eff_6 = 70f;
		if(m_i_special_kind == 0)
		{
			
			if(m_i_char_no == 1)
			{
				eff_b = eff_4;
			}
			else if(m_i_char_no == 2)
			{
				eff_b = eff_3;
			}
			else if(m_i_char_no == 6)
			{
				eff_b = eff_3;
			}
			else if(m_i_char_no == 8)
			{
				eff_b = eff_3;
			}
			else if(m_i_char_no == 12)
			{
				eff_b = eff_2;
			}
			else if(m_i_char_no == 14)
			{
				eff_b = eff_3;
			}
			
			m_obj_fire.on_fire(gameObject.transform,(int)(m_i_char_power*m_f_powerBuff),m_f_attack_distance,eff_b,1);
			
		}
		else if(m_i_special_kind == 1)
		{
			// The two if-chains for kind 1 share no character number, so at most one sets eff_b:
			// m_i_char_no 8 at kind 1 passes 60 with double damage.
			if(m_i_char_no == 2)
			{
				eff_b = eff_6;
			}
			else if(m_i_char_no == 4)
			{
				eff_b = eff_3;
			}
			else if(m_i_char_no == 5)
			{
				eff_b = eff_2;
			}
			
			if(m_i_char_no == 7)
			{
				eff_b = eff_6;
			}
			else if(m_i_char_no == 1)
			{
				eff_b = eff_2;
			}
			else if(m_i_char_no == 8)
			{
				eff_b = eff_4;
			}
			else if(m_i_char_no == 11)
			{
				eff_b = eff_3;
			}
			else if(m_i_char_no == 12)
			{
				eff_b = eff_4;
			}
			else if(m_i_char_no == 14)
			{
				eff_b = eff_2;
			}

			m_obj_fire.on_fire(gameObject.transform,(int)(m_i_char_power*m_f_powerBuff*m_f_skill_power_up_1),m_f_attack_distance,eff_b,1);
			
		}
		else if(m_i_special_kind == 2)
		{
			
			if(m_i_char_no == 7)
			{
				eff_b = eff_6;
			}

			if(m_i_char_no == 4)
			{
				eff_b = eff_3;
			}
			else if(m_i_char_no == 8)
			{
				eff_b = eff_3;
			}
			
			
			m_obj_fire.on_fire(gameObject.transform,(int)(m_i_char_power*m_f_powerBuff*m_f_skill_power_up_2),m_f_attack_distance,eff_b,1);
			
		}
		else if(m_i_special_kind == 3)
		{
			if(m_i_char_no == 7)
			{
				eff_b = eff_3;
			}
			else if(m_i_char_no == 11)
			{
				eff_b = eff_4;
			}
			
			m_obj_fire.on_fire(gameObject.transform,(int)(m_i_char_power*m_f_powerBuff*m_f_skill_power_up_3),m_f_attack_distance,eff_b,1);
			
		}
		
		else if(m_i_special_kind == 4)
		{

			if(m_i_char_no == 7)
			{
				eff_b = eff_6;
			}
			else if(m_i_char_no == 4)
			{
				eff_b = eff_3;
			}
			else if(m_i_char_no == 11)
			{
				eff_b = eff_4;
			}

			m_obj_fire.on_fire(gameObject.transform,(int)(m_i_char_power*m_f_powerBuff*m_f_skill_power_up_4),m_f_attack_distance,eff_b,1);

		}
		
		// The cooldown counts from the shot, not from the button press.
		Invoke("resetPunch",m_f_char_speed);
	}

	/// <summary>
	/// Rebuilds stats and skills for m_i_char_no and swaps sprites to a_char_no. Callers set
	/// m_i_char_no first, so both are the same. Full HP is rebuilt too, and the damage taken so far
	/// is kept. A power-up still running stays doubled. Skill slots are redrawn for the new level.
	/// </summary>
	public void draw_char_change(int a_char_no)
	{
		// Full HP 500 with 320 left means 180 lost; if the rebuild gives 600, the character
		// resumes at 420.
		float f_hp_lost = m_f_char_hp_first - m_f_char_hp;
		for(int a =0; a<G_CLIENT_DATA.instance.g_json_char_get_list.Count;a++)
		{
			if(System.Convert.ToInt32(G_CLIENT_DATA.instance.g_json_char_get_list[a].GetField("char_no").i)==m_i_char_no)
			{
				m_i_char_level = System.Convert.ToInt32(G_CLIENT_DATA.instance.g_json_char_get_list[a].GetField("char_level").i);
				m_i_char_power = System.Convert.ToInt32(G_CLIENT_DATA.instance.g_json_char_get_list[a].GetField("char_power").i);
				m_i_char_def = System.Convert.ToInt32(G_CLIENT_DATA.instance.g_json_char_get_list[a].GetField("char_def").i);
				m_f_char_hp = System.Convert.ToInt32(G_CLIENT_DATA.instance.g_json_char_get_list[a].GetField("char_hp").i);
			}
		}

		for(int a =0; a<G_CLIENT_DATA.instance.g_json_char_set_list.Count;a++)
		{
			if(System.Convert.ToInt32(G_CLIENT_DATA.instance.g_json_char_set_list[a].GetField("character_no").i) == m_i_char_no)
			{
				m_i_char_power += (m_i_char_level * System.Convert.ToInt32(G_CLIENT_DATA.instance.g_json_char_set_list[a].GetField("character_up_power").i));
				m_i_char_def += (m_i_char_level * System.Convert.ToInt32(G_CLIENT_DATA.instance.g_json_char_set_list[a].GetField("character_up_def").i));
				m_f_char_hp += (m_i_char_level * System.Convert.ToInt32(G_CLIENT_DATA.instance.g_json_char_set_list[a].GetField("character_up_hp").i));
				
				string[] skillType = G_CLIENT_DATA.instance.g_json_char_set_list[a].GetField("char_skill_distance").str.Split('&');
				
				m_arr_skill_kind = new ArrayList();
				m_arr_skill_distance = new ArrayList();
				
				for(int b=0; b<skillType.Length;b++)
				{
					string[] sd = skillType[b].Split(',');
					m_arr_skill_kind.Add(sd[0]);
					m_arr_skill_distance.Add(sd[1]);
				}
			}
		}

		for(int a=0;a<G_CLIENT_DATA.instance.g_json_equip_get_list.Count;a++)
		{
			for(int b=0; b<G_CLIENT_DATA.instance.g_json_equip_set_list.Count;b++)
			{
				if(System.Convert.ToInt32(G_CLIENT_DATA.instance.g_json_equip_get_list[a].GetField("equip_char_id").i) == m_i_char_no
				   && System.Convert.ToInt32(G_CLIENT_DATA.instance.g_json_equip_get_list[a].GetField("equip_join").i) == 1
				   && System.Convert.ToInt32(G_CLIENT_DATA.instance.g_json_equip_get_list[a].GetField("equip_no").i) == System.Convert.ToInt32(G_CLIENT_DATA.instance.g_json_equip_set_list[b].GetField("equip_no").i)
				   )
				{
					m_i_char_power += System.Convert.ToInt32(G_CLIENT_DATA.instance.g_json_equip_set_list[b].GetField("equip_power").i) + (System.Convert.ToInt32(G_CLIENT_DATA.instance.g_json_equip_set_list[b].GetField("equip_up_power").i)* System.Convert.ToInt32(G_CLIENT_DATA.instance.g_json_equip_get_list[a].GetField("equip_up").i));
					m_i_char_def += System.Convert.ToInt32(G_CLIENT_DATA.instance.g_json_equip_set_list[b].GetField("equip_def").i) + (System.Convert.ToInt32(G_CLIENT_DATA.instance.g_json_equip_set_list[b].GetField("equip_up_def").i)* System.Convert.ToInt32(G_CLIENT_DATA.instance.g_json_equip_get_list[a].GetField("equip_up").i));
					m_f_char_hp += System.Convert.ToInt32(G_CLIENT_DATA.instance.g_json_equip_set_list[b].GetField("equip_hp").i) + (System.Convert.ToInt32(G_CLIENT_DATA.instance.g_json_equip_set_list[b].GetField("equip_up_hp").i)* System.Convert.ToInt32(G_CLIENT_DATA.instance.g_json_equip_get_list[a].GetField("equip_up").i));
				}
			}
		}
		
		m_f_char_hp_first = m_f_char_hp;
		m_f_char_hp -= f_hp_lost;
		// IsInvoking is true while reset_power_buff is still pending, so the freshly rebuilt power
		// is doubled to match the halving still due.
		if(IsInvoking("reset_power_buff"))
		{
			m_i_char_power *= 2;
		}
		
		// Sprites use a_char_no while stats use m_i_char_no.
		GetComponent<UISprite>().atlas = Resources.Load("char"+(a_char_no+1),typeof(UIAtlas))as UIAtlas;
		GetComponent<UISprite>().spriteName = "char_"+string.Format("{0:00}",(a_char_no+1))+"_run_01";
		GetComponent<UISpriteAnimation>().namePrefix = "char_"+string.Format("{0:00}",(a_char_no+1))+"_run_";
		
		e_state = E_CHARSTATE.READY;

		draw_score_reset();
		draw_char_start_effect_init();
		init_fire_spr_case();
		// The level may differ after the rebuild, so slots and m_i_skillPunch_use are redrawn.
		draw_speicial_punch_slot();
	}

	/// <summary>
	/// Restores the number saved by skill kind 4 and rebuilds stats and sprites for it, keeping the
	/// damage taken.
	/// </summary>
	public void reset_char_change()
	{
		m_i_char_no = m_i_char_no_change;
		draw_char_change(m_i_char_no);
	}

	public void reset_friend()
	{
		V_GAME.instance.m_b_friend_enable = false;
		for(int a = 0; a<V_GAME.instance.m_char_friend.Length; a++)
		{
			V_GAME.instance.m_char_friend[a].SetActive(false);
		}
	}

	public void reset_power_buff()
	{
		m_obj_specials[0].SetActive(false);
		// Doubling always yields an even number, so this integer halving restores the exact power.
		m_i_char_power /= 2;
	}
	
	public void reset_speed_buff()
	{
		m_obj_specials[1].SetActive(false);
		
		// Removes the 3 frames per second added by the speed skill and restores the 0.5 s punch
		// time.
		GetComponent<UISpriteAnimation>().framesPerSecond -= 3;

		m_f_char_speed = 0.5f;
	}



	/// <summary>
	/// 0 sets the looping run frames and 1 the one-shot attack frames, both from the atlas for
	/// m_i_char_no; other values change nothing.
	/// </summary>
	public void draw_char_ani(int a_state)
	{
		if(a_state == 0)//기본상태 
		{
			GetComponent<UISprite>().atlas = Resources.Load("char"+(m_i_char_no+1),typeof(UIAtlas))as UIAtlas;
			GetComponent<UISprite>().spriteName = "char_"+string.Format("{0:00}",(m_i_char_no+1))+"_run_01";
			GetComponent<UISpriteAnimation>().namePrefix = "char_"+string.Format("{0:00}",(m_i_char_no+1))+"_run_";
			GetComponent<UISprite>().MakePixelPerfect();
			GetComponent<UISpriteAnimation>().Play();
			GetComponent<UISpriteAnimation>().loop = true;
		}
		else if(a_state == 1)
		{
			GetComponent<UISprite>().atlas = Resources.Load("char"+(m_i_char_no+1),typeof(UIAtlas))as UIAtlas;
			GetComponent<UISprite>().spriteName = "char_"+string.Format("{0:00}",(m_i_char_no+1))+"_attack_01";
			GetComponent<UISpriteAnimation>().namePrefix = "char_"+string.Format("{0:00}",(m_i_char_no+1))+"_attack_";
			GetComponent<UISprite>().MakePixelPerfect();
			GetComponent<UISpriteAnimation>().loop = false;
			GetComponent<UISpriteAnimation>().Play();
		}
	}

	//이동 
	public void play_char_auto_move()
	{
		// Auto-play step that moves V_GAME's character toward m_obj_auto_enemy. It turns to face
		// the enemy and closes the vertical gap at 0.1 units/s; when not attacking it either walks
		// straight at 0.5 units/s while scrolling the background, or punches kind 0 once in range.
		// Nothing moves once V_GAME flags the ending.
		if(V_GAME.instance.m_b_ending)
		{
			return;
		}

		// m_b_posX_change records which way the character already faces, so the flip and the hp
		// bar's rotateY run only when the enemy changes side.
		if(V_GAME.instance.m_obj_character.transform.position.x < V_GAME.instance.m_obj_auto_enemy.transform.position.x)
		{
			if(!V_GAME.instance.m_b_posX_change)
			{
				V_GAME.instance.m_obj_character.transform.rotation = Quaternion.Euler(V_GAME.instance.m_obj_character.transform.rotation.x,0f,0f);
				transform.Find("hp").transform.GetComponent<M_ROTATIONY>().rotateY();
				V_GAME.instance.m_b_posX_change = true;
			}
		}else if(V_GAME.instance.m_b_posX_change){
			V_GAME.instance.m_obj_character.transform.rotation = Quaternion.Euler(V_GAME.instance.m_obj_character.transform.rotation.x,180f,0f);
			transform.Find("hp").transform.GetComponent<M_ROTATIONY>().rotateY();
			V_GAME.instance.m_b_posX_change = false;
		}

		// Upward steps stop within 0.01 of the enemy's y; downward steps run whenever the
		// character is higher.
		if(V_GAME.instance.m_obj_character.transform.position.y < V_GAME.instance.m_obj_auto_enemy.transform.position.y
		   && Mathf.Abs(V_GAME.instance.m_obj_character.transform.position.y - V_GAME.instance.m_obj_auto_enemy.transform.position.y) > 0.01f)
		{
			V_GAME.instance.m_obj_character.transform.Translate(Vector3.up*Time.deltaTime*0.1f);
		}

		else if(V_GAME.instance.m_obj_character.transform.position.y > V_GAME.instance.m_obj_auto_enemy.transform.position.y)
		{
			if(Mathf.Abs(V_GAME.instance.m_obj_character.transform.position.y - V_GAME.instance.m_obj_auto_enemy.transform.position.y) > 0f)
			{
				V_GAME.instance.m_obj_character.transform.Translate(Vector3.down*Time.deltaTime*0.1f);
			}
		}

		if(!ThidPersonExampleController.instance.b_attack)
		{
			//가까워지면 멈추기 위함
			float tl_width;
			// Stop distance is 0.4 when the first skill entry is kind 0, otherwise 0.7.
			if(System.Convert.ToInt32(m_arr_skill_kind[0])==0)
			{
				tl_width=0.4f;
			}
			else
			{
				tl_width=0.7f;
			}
			
			
			if(tl_width < Vector3.Distance(V_GAME.instance.m_obj_character.transform.position,V_GAME.instance.m_obj_auto_enemy.transform.position))
			{
				V_GAME.instance.m_obj_character.transform.position = Vector3.MoveTowards(V_GAME.instance.m_obj_character.transform.position,new Vector3(V_GAME.instance.m_obj_auto_enemy.transform.position.x,V_GAME.instance.m_obj_auto_enemy.transform.position.y,V_GAME.instance.m_obj_auto_enemy.transform.position.z),Time.deltaTime*0.5f);
				play_bg_move();
			}
			else
			{
				// A dead enemy in range gets no further punches.
				if(V_GAME.instance.m_obj_auto_enemy.transform.GetComponent<M_ENEMY>().e_state != M_ENEMY.E_ENEMYSTATE.DEATH)
				{
					on_punch(0);
				}
			}
		}
	}


	/// <summary>
	/// Scrolls the background in x at 0.9 units/s while its local x is within -1280 to 0; outside
	/// that range it is snapped back to the nearer bound, so an overshoot lasts until the next
	/// call.
	/// </summary>
	public void play_bg_move()
	{
		if(ThidPersonExampleController.instance.bg.transform.localPosition.x >= -1280 && ThidPersonExampleController.instance.bg.transform.localPosition.x <= 0)
		{
			int a_dir;

			// A local rotation y of 0 means the character is unturned, and the background moves
			// toward negative x; when turned it moves toward positive x.
			if(V_GAME.instance.m_obj_character.transform.localRotation.y == 0)
			{
				a_dir = -1;
			}
			else
			{
				a_dir = 1;
			}

			ThidPersonExampleController.instance.bg.transform.Translate(a_dir*(Time.deltaTime)*0.9f,0f,0f);

		}

		else if(ThidPersonExampleController.instance.bg.transform.localPosition.x < -1280)
		{
			ThidPersonExampleController.instance.bg.transform.localPosition = new Vector3(-1280,0f,0f);
		}
		
		else if(ThidPersonExampleController.instance.bg.transform.localPosition.x > 0)
		{
			ThidPersonExampleController.instance.bg.transform.localPosition = new Vector3(0f,0f,0f);
		}
	}


	public void on_char_first_change()
	{
		// Copies the popup's first character number, then replays the run animation for the
		// current m_i_char_no.
		m_i_now_character = G_POPUP.instance.m_i_first_char_no;
		draw_char_ani(0);
	}

	public void draw_char_start_effect_init()
	{
		// Shown and played now, then hidden and rewound 0.8 s later by
		// draw_char_start_effect_reset.
		m_obj_char_start_effect.SetActive(true);
		m_obj_char_start_effect.transform.GetComponent<UISpriteAnimation>().Play();
		Invoke("draw_char_start_effect_reset",0.8f);
	}

	public void draw_char_start_effect_reset()
	{
		m_obj_char_start_effect.SetActive(false);
		m_obj_char_start_effect.transform.GetComponent<UISpriteAnimation>().ResetToBeginning();
	}

	/// <summary>
	/// 상태 지속 재생 
	/// </summary>
	
	public void play_char_ani()
	{
		// Each state sets a frame-name prefix, rewinds and plays the sprite animation, and hides
		// m_obj_effect; only READY loops. Character number 4 in SPECIAL with kind 2 uses
		// "char_05_skill02_", since the kind follows a literal "0".
		switch(e_state)
		{
		case E_CHARSTATE.READY:
		{
			// The READY prefix "char_NN_run" has no trailing underscore, unlike the run prefixes
			// set in init_character and draw_char_ani.
			GetComponent<UISpriteAnimation>().namePrefix = "char_"+string.Format("{0:00}",(m_i_char_no+1))+"_run";
			GetComponent<UISpriteAnimation>().ResetToBeginning();
			GetComponent<UISpriteAnimation>().Play();
			GetComponent<UISpriteAnimation>().loop = true;
			m_obj_effect.SetActive(false);
			break;
		}
		case E_CHARSTATE.ATTACK:
		{
			GetComponent<UISpriteAnimation>().namePrefix = "char_"+string.Format("{0:00}",(m_i_char_no+1))+"_attack_";
			GetComponent<UISpriteAnimation>().ResetToBeginning();
			GetComponent<UISpriteAnimation>().Play();
			GetComponent<UISpriteAnimation>().loop = false;
			m_obj_effect.SetActive(false);

			if(GetComponent<UISpriteAnimation>().frames<=GetComponent<UISpriteAnimation>().frameIndex)
				{
					e_state = E_CHARSTATE.READY;
				}

			break;
		}
		case E_CHARSTATE.SPECIAL:
		{
			GetComponent<UISpriteAnimation>().loop = false;
			GetComponent<UISpriteAnimation>().namePrefix = "char_"+string.Format("{0:00}",(m_i_char_no+1))+"_skill0"+m_i_special_kind+"_";
			GetComponent<UISpriteAnimation>().ResetToBeginning();
			GetComponent<UISpriteAnimation>().Play();
			m_obj_effect.SetActive(false);

			if(GetComponent<UISpriteAnimation>().frames<=GetComponent<UISpriteAnimation>().frameIndex)
				{
					e_state = E_CHARSTATE.READY;
				}

			break;
		}
		case E_CHARSTATE.SUFFER:
		{
			GetComponent<UISpriteAnimation>().loop = false;
			GetComponent<UISpriteAnimation>().namePrefix = "char_"+string.Format("{0:00}",(m_i_char_no+1))+"_damage_";
			GetComponent<UISpriteAnimation>().ResetToBeginning();
			GetComponent<UISpriteAnimation>().Play();
			m_obj_effect.SetActive(false);
			break;
		}
		case E_CHARSTATE.DEATH:
		{
			GetComponent<UISpriteAnimation>().loop = false;
			GetComponent<UISpriteAnimation>().namePrefix = "char_"+string.Format("{0:00}",(m_i_char_no+1))+"_death";
			GetComponent<UISpriteAnimation>().ResetToBeginning();
			GetComponent<UISpriteAnimation>().Play();
			m_obj_effect.SetActive(false);
			break;
		}
		}
	}

	
	public void draw_score_reset()
	{
		m_obj_score.SetActive(false);
		m_label_score.text = string.Empty;
	}

	/// <summary>
	/// Maps the one-based character number and the slot index a_skillslot_case to a G_SOUND skill
	/// sound; pairs not listed play nothing. Example: m_i_char_no 4 with slot 3 plays sound 10.
	/// </summary>
	public void play_skill_sound(int a_skillslot_case)
	{
		if(m_i_char_no + 1 == 1)
		{
			if(a_skillslot_case == 1)
				G_SOUND.instance.play_skill_sound(3);
			else if(a_skillslot_case == 2)
				G_SOUND.instance.play_skill_sound(3);
			else if(a_skillslot_case == 3)
				G_SOUND.instance.play_skill_sound(4);
		}

		if(m_i_char_no+1==2 && a_skillslot_case == 1)
		{
			G_SOUND.instance.play_skill_sound(5);
		}

		if(m_i_char_no+1==3 && a_skillslot_case == 1)
		{
			G_SOUND.instance.play_skill_sound(6);
		}

		if(m_i_char_no+1==4 && a_skillslot_case == 1)
		{
			G_SOUND.instance.play_skill_sound(7);
		}

		if(m_i_char_no+1==5)
		{
			if(a_skillslot_case == 1)
				G_SOUND.instance.play_skill_sound(8);
			else if(a_skillslot_case == 2)
				G_SOUND.instance.play_skill_sound(9);
			else if(a_skillslot_case == 3)
				G_SOUND.instance.play_skill_sound(10);
			else if(a_skillslot_case == 4)
				G_SOUND.instance.play_skill_sound(11);
		}

		if(m_i_char_no+1==6)
		{
			if(a_skillslot_case == 1)
				G_SOUND.instance.play_skill_sound(12);
			else if(a_skillslot_case == 3)
				G_SOUND.instance.play_skill_sound(13); 
		}

		if(m_i_char_no+1==7 && a_skillslot_case == 1)
		{
			G_SOUND.instance.play_skill_sound(14);
		}

		if(m_i_char_no+1 ==8)
		{
			if(a_skillslot_case == 1)
				G_SOUND.instance.play_skill_sound(15);
			else if(a_skillslot_case == 2)
				G_SOUND.instance.play_skill_sound(16);
			else if(a_skillslot_case == 3)
				G_SOUND.instance.play_skill_sound(17);
			else if(a_skillslot_case == 4)
				G_SOUND.instance.play_skill_sound(18);
		}

		if(m_i_char_no+1==9)
		{
			if(a_skillslot_case == 1)
				G_SOUND.instance.play_skill_sound(19);
			else if(a_skillslot_case == 2)
				G_SOUND.instance.play_skill_sound(20);
			else if(a_skillslot_case == 3)
				G_SOUND.instance.play_skill_sound(21);
			else if(a_skillslot_case == 4)
				G_SOUND.instance.play_skill_sound(22);
		}

		if(m_i_char_no+1==10 && a_skillslot_case == 1)
		{
			G_SOUND.instance.play_skill_sound(23);
		}

		if(m_i_char_no+1==11 && a_skillslot_case == 1)
		{
			G_SOUND.instance.play_skill_sound(24);
		}

		if(m_i_char_no+1==12)
		{
			if(a_skillslot_case == 1)
				G_SOUND.instance.play_skill_sound(25);
			if(a_skillslot_case == 2)
				G_SOUND.instance.play_skill_sound(26);
			if(a_skillslot_case == 3)
				G_SOUND.instance.play_skill_sound(27);
			if(a_skillslot_case == 4)
				G_SOUND.instance.play_skill_sound(28);
		}

		if(m_i_char_no+1==13 && a_skillslot_case == 1)
		{
			G_SOUND.instance.play_skill_sound(29);
		}

		if(m_i_char_no+1==14 && a_skillslot_case == 1)
		{
			G_SOUND.instance.play_skill_sound(30);
		}

		if(m_i_char_no+1==15 && a_skillslot_case == 1)
		{
			G_SOUND.instance.play_skill_sound(31);
		}

		if(m_i_char_no+1==16 && a_skillslot_case == 1)
		{
			G_SOUND.instance.play_skill_sound(32);
		}
	}

	public void on_char_hp_recover()
	{
		// After 1 s, play_hp_recover runs every second until it cancels itself.
		InvokeRepeating("play_hp_recover",1f,1f);
	}

	public void play_hp_recover()
	{
		// Heals 2% of full HP per tick while at or below 70% and alive. With full HP 1000, 700
		// heals to 720, and the next tick finds 720 above 700 and cancels, so this never lifts HP
		// past 72%.
		if(m_f_char_hp_first*0.7f >= m_f_char_hp && e_state != E_CHARSTATE.DEATH)
		{
			m_f_char_hp += m_f_char_hp_first * 0.02f;

			m_slider_hp.sliderValue = m_f_char_hp/m_f_char_hp_first;
			m_slider_top_hp.sliderValue = m_f_char_hp/m_f_char_hp_first;
		}else{
			on_char_hp_recover_cancel();
		}
	}
	
	public void on_char_hp_recover_cancel()
	{
		CancelInvoke("play_hp_recover");
	}


	private void OnTriggerEnter(Collider other)
	{
		// An enemy projectile tagged ENEMY_FIRE is deactivated before its damage is applied, so it
		// hits once; power and attack kind come from its M_ENEMY_FIRE. A dead character ignores
		// it.
		if(other.tag == "ENEMY_FIRE")//적이 충돌시 이벤트 처리 
		{
			if(e_state!=E_CHARSTATE.DEATH)
			{
				other.gameObject.SetActive(false);
				on_char_suffer(other.gameObject.transform.GetComponent<M_ENEMY_FIRE>().m_i_power, other.gameObject ,other.gameObject.transform.GetComponent<M_ENEMY_FIRE>().m_i_attack_kind,other.transform);
			}
		}
	}

}
