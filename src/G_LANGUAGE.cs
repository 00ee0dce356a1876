/*
 * Picks a language column from the device region, caches a comma-separated text resource, and on
 * request writes one column of fixed rows into many UI labels and message strings. Awake must run
 * before draw_menu_language, because the draw reads the cached text. The chosen index is stored on
 * G_CLIENT_DATA.instance and read again for every lookup. Most labels get their whole text
 * replaced. Shop and mission item labels keep their scene text and only have a placeholder token
 * swapped for the translated word.
 */
using UnityEngine;

public class G_LANGUAGE : MonoBehaviour {

	/// <summary>
	/// Set only by the first Awake to run, so a later copy does not take it over. That later copy
	/// still runs the rest of its own Awake, including setting the language index.
	/// </summary>
	public static G_LANGUAGE instance;

	//--------조작소--------//
	private TextAsset m_txt_txtFile;
	/// <summary>
	/// The whole file as one string. It is split again on every draw_menu_language call and stays
	/// null until Awake has run.
	/// </summary>
	private string m_txt_fileText;

	/// <summary>
	/// Single labels: each is overwritten with exactly one field of a fixed row, so any text set in
	/// the scene is lost.
	/// </summary>
	public UILabel m_label_menu_char;
	public UILabel m_label_menu_equip;
	public UILabel m_label_menu_shop;
	public UILabel m_label_menu_mission;
	public UILabel m_label_menu_guild;
	public UILabel m_label_menu_adventure;
	public UILabel m_label_menu_vs;
	/// <summary>
	/// Label arrays: every element receives the same row text, and an empty array simply gets
	/// nothing.
	/// </summary>
	public UILabel[] m_label_menu_equip_up;
	public UILabel[] m_label_menu_equip_sell;
	/// <summary>
	/// Indexed directly at 0 to 3 in draw_menu_language, so it needs at least four elements or that
	/// call throws.
	/// </summary>
	public UILabel[] m_label_shop_tab;
	/// <summary>
	/// These item labels are edited in place by token replacement. A token that is no longer
	/// present, for example after an earlier draw has replaced it, leaves the text unchanged.
	/// </summary>
	public UILabel[] m_label_shop_gold_item;
	public UILabel[] m_label_shop_dia_item;
	public UILabel[] m_label_shop_lightning_item;
	public UILabel[] m_label_shop_unit_item;
	/// <summary>
	/// Only touched when the language index is 2. In other languages these labels keep their scene
	/// text.
	/// </summary>
	public UILabel[] m_label_mission_bonus;
	public UILabel[] m_label_mission_receive;
	public UILabel m_label_character_join;
	public UILabel m_label_character_first;
	public UILabel m_label_character_second;
	public UILabel m_label_character_third;
	public UILabel m_label_menu_equip_success_per;
	public UILabel m_label_menu_equip_gold;
	public UILabel m_label_menu_equip_allsell;
	public UILabel m_label_menu_equip_install;
	public UILabel m_label_menu_equip_uping;
	public UILabel[] m_label_auto_play;
	public UILabel m_label_start;
	public UILabel m_label_go_main;
	public UILabel m_label_map_choice;
	public UILabel m_label_continue;
	public UILabel m_label_replay;
	public UILabel m_label_next;
	public UILabel m_label_click_char_pos;
	/// <summary>
	/// Plain strings, not labels: they are only filled by draw_menu_language and are null before
	/// that call.
	/// </summary>
	public string m_string_sell_gold_get;
	public string m_string_item_install;
	public string m_string_real_buy;
	public UILabel m_label_mission_login;
	public UILabel m_label_mission_adventure;
	public UILabel m_label_mission_vs;
	public UILabel m_label_mission_equip;
	public UILabel m_label_mission_char;
	
	public string m_string_no_buy;
	public string m_string_after_ad;
	public string m_string_6time;
	/// <summary>
	/// Filled from m_string_no_buy and m_string_after_ad rather than straight from a row.
	/// </summary>
	public UILabel m_label_no_buy;
	public UILabel m_label_after_ad;

	public UILabel m_label_vs_find;
	public UILabel m_label_vs;
	public UILabel m_label_reward_vs;
	public UILabel m_label_reset_vs;
	public UILabel m_label_fail;
	public UILabel m_label_attack;
	public UILabel m_label_defense;
	public UILabel m_label_hp;

	public string m_string_levelup_gold;
	public string m_string_levelup_candy;
	public string m_string_levelup_sossage;
	public string m_string_sossage_get;
	public string m_string_sossage_short;

	public string m_string_key_ok;
	public string m_string_special_ok;
	public string m_string_bring_ok;
	public string m_string_equip_full;
	public string m_string_mission_reward_ok;
	public string m_string_quit;
	public string m_string_get_char;
	public string m_string_candy_buy;
	public string m_string_pack_buy;
	public string m_string_gold_buy;

	//광고 메시지
	public string m_string_ad_def;
	public string m_string_ad_speed;
	public string m_string_ad_attack;
	public string m_string_ad_sossage;
	public string m_string_buy_sossage;


	public string m_string_no_key;
	public string m_string_full_equip;
	public string m_string_no_sossage;
	public string m_string_go_equip;
	public string m_string_no_gold;
	public string m_string_check_internet;
	public string m_string_stage_clear;
	public string m_string_no_candy;
	public string m_string_no_cash;
	public string m_string_buy_ok;
	public string m_string_already_get;
	public string m_string_today_get;
	public string m_string_already_nick;
	public string m_string_def_version;
	public string m_string_no_internet;
	public string m_string_vs_data_x;
	
	//광고 메시지 2
	public string m_string_ad_no_more;
	public string m_string_ad_view_def;
	public string m_string_ad_view_speed;
	public string m_string_ad_view_attack;
	public string m_string_ad_view_sossage;
	public string m_string_ad_no_view;
	public string m_string_ad_fail;

	public UILabel m_label_loading;

	public UILabel m_label_youlose;


	//튜토리얼 관련
	public UILabel m_label_tutorial_congraturation;
	public UILabel m_label_tutorial_nick;
	public UILabel m_label_tutorial_kind;
	public UILabel m_label_tutorial_team;
	public UILabel m_label_tutorial_equip;
	public UILabel m_label_tutorial_shop;
	public UILabel m_label_tutorial_menu_click;
	public UILabel m_label_tutorial_island_click;
	public UILabel m_label_tutorial_stage_click;
	public UILabel m_label_tutorial_stage2_click;
	public UILabel m_label_tutorial_joystic;
	public UILabel m_label_tutorial_attack_click;
	public UILabel m_label_tutorial_change;
	public UILabel m_label_tutorial_auto;
	public UILabel m_label_tutorial_bye;



	/// <summary>
	/// Awake needs G_CLIENT_DATA.instance to exist already, because it writes the language index
	/// there before anything else reads it.
	/// </summary>
	void Awake() {
		if (!instance) {
			instance = this;
		}
	
		// The region is looked up again for each comparison. For example, "US" fails the first
		// test, matches the second and yields index 1, so every later lookup takes the second
		// comma field of a row.
		if (PreciseLocale.GetRegion().Equals("KR"))
		{
			G_CLIENT_DATA.instance.getset_langauge = 0;
		}
		else if (PreciseLocale.GetRegion().Equals("US"))
		{
			G_CLIENT_DATA.instance.getset_langauge = 1;
		}
		else if (PreciseLocale.GetRegion().Equals("CN"))
		{
			G_CLIENT_DATA.instance.getset_langauge = 2;
		}
		else
		{
			// Any region outside the three listed, including an empty one, falls back to index 0,
			// the same column as "KR".
			G_CLIENT_DATA.instance.getset_langauge = 0;
		}
		
		// The asset must exist in a Resources folder. Resources.Load returns null otherwise, and
		// reading .text from that result throws.
		m_txt_txtFile = (TextAsset)Resources.Load("language");
		m_txt_fileText = m_txt_txtFile.text;  //내가 읽고자 하는 파일의 내용을 string에 Copy
	}
	
	
	/// <summary>
	/// Row 0 is never read. Rows 1 to 93 and 210 to 228 are used, so the file needs at least 229
	/// lines. Each used row needs a field at the current index. A field cannot contain a comma,
	/// because the row is split on ','. Splitting only on '\n' leaves any '\r' at the end of a row
	/// inside its last field.
	/// </summary>
	public void draw_menu_language() {
		// For example, a row "a,b,c" with index 1 splits into three parts, and the lookup yields
		// "b".
		string[] temp = m_txt_fileText.Split('\n');

		m_label_menu_char.text = temp [1].Split (',') [G_CLIENT_DATA.instance.getset_langauge];

		m_label_menu_equip.text = temp [2].Split (',') [G_CLIENT_DATA.instance.getset_langauge];
		m_label_menu_shop.text = temp [3].Split (',') [G_CLIENT_DATA.instance.getset_langauge];
		m_label_menu_mission.text = temp [4].Split (',') [G_CLIENT_DATA.instance.getset_langauge];
		m_label_menu_guild.text = temp [5].Split (',') [G_CLIENT_DATA.instance.getset_langauge];
		m_label_menu_adventure.text = temp [6].Split (',') [G_CLIENT_DATA.instance.getset_langauge];

		// The versus menu caption comes from row 210, not from the run of rows that follows.
		m_label_menu_vs.text = temp [210].Split (',') [G_CLIENT_DATA.instance.getset_langauge];

		
		// Row 7 is split again on each loop pass, and the result is the same for every element.
		for(int i=0;i<m_label_menu_equip_up.Length;i++){
			m_label_menu_equip_up[i].text = temp [7].Split (',') [G_CLIENT_DATA.instance.getset_langauge];
		}

		for(int i=0;i<m_label_menu_equip_sell.Length;i++){
			m_label_menu_equip_sell[i].text = temp [8].Split (',') [G_CLIENT_DATA.instance.getset_langauge];
		}

		m_label_menu_equip_success_per.text = temp [9].Split (',') [G_CLIENT_DATA.instance.getset_langauge];
		m_label_menu_equip_gold.text = temp [10].Split (',') [G_CLIENT_DATA.instance.getset_langauge];
		m_label_menu_equip_allsell.text = temp [11].Split (',') [G_CLIENT_DATA.instance.getset_langauge];
		m_label_menu_equip_install.text = temp [12].Split (',') [G_CLIENT_DATA.instance.getset_langauge];
		m_label_menu_equip_uping.text = temp [13].Split (',') [G_CLIENT_DATA.instance.getset_langauge];

		// Every auto-play label shows row 14.
		for(int i=0;i<m_label_auto_play.Length;i++){
			m_label_auto_play[i].text = temp [14].Split (',') [G_CLIENT_DATA.instance.getset_langauge];
		}

		m_label_start.text = temp [15].Split (',') [G_CLIENT_DATA.instance.getset_langauge];
		m_label_go_main.text = temp [16].Split (',') [G_CLIENT_DATA.instance.getset_langauge];
		m_label_map_choice.text = temp [17].Split (',') [G_CLIENT_DATA.instance.getset_langauge];
		m_label_continue.text = temp [18].Split (',') [G_CLIENT_DATA.instance.getset_langauge];
		m_label_replay.text = temp [19].Split (',') [G_CLIENT_DATA.instance.getset_langauge];
		m_label_next.text = temp [20].Split (',') [G_CLIENT_DATA.instance.getset_langauge];
		m_label_click_char_pos.text = temp [21].Split (',') [G_CLIENT_DATA.instance.getset_langauge];
		// These three are stored only as strings for other code to show. They are not assigned to
		// any label here.
		m_string_sell_gold_get = temp [22].Split (',') [G_CLIENT_DATA.instance.getset_langauge];
		m_string_item_install = temp [23].Split (',') [G_CLIENT_DATA.instance.getset_langauge];
		m_string_real_buy = temp [24].Split (',') [G_CLIENT_DATA.instance.getset_langauge];
		m_label_mission_login.text = temp [25].Split (',') [G_CLIENT_DATA.instance.getset_langauge];
		m_label_mission_adventure.text = temp [26].Split (',') [G_CLIENT_DATA.instance.getset_langauge];
		m_label_mission_vs.text = temp [27].Split (',') [G_CLIENT_DATA.instance.getset_langauge];
		m_label_mission_equip.text = temp [28].Split (',') [G_CLIENT_DATA.instance.getset_langauge];
		m_label_mission_char.text = temp [29].Split (',') [G_CLIENT_DATA.instance.getset_langauge];

		// Row 30 is kept as a string here and later copied into m_label_no_buy, so this line must
		// stay before that copy.
		m_string_no_buy = temp [30].Split (',') [G_CLIENT_DATA.instance.getset_langauge];
		m_string_6time = temp [31].Split (',') [G_CLIENT_DATA.instance.getset_langauge];
		m_label_vs_find.text = temp [32].Split (',') [G_CLIENT_DATA.instance.getset_langauge];
		m_label_vs.text = temp [33].Split (',') [G_CLIENT_DATA.instance.getset_langauge];
		m_label_reward_vs.text = temp [34].Split (',') [G_CLIENT_DATA.instance.getset_langauge];
		m_label_reset_vs.text = temp [35].Split (',') [G_CLIENT_DATA.instance.getset_langauge];
		m_string_levelup_gold = temp [36].Split (',') [G_CLIENT_DATA.instance.getset_langauge];
		m_string_levelup_candy = temp [37].Split (',') [G_CLIENT_DATA.instance.getset_langauge];
		m_string_levelup_sossage = temp [38].Split (',') [G_CLIENT_DATA.instance.getset_langauge];
		m_string_sossage_get = temp [39].Split (',') [G_CLIENT_DATA.instance.getset_langauge];
		m_string_sossage_short = temp [40].Split (',') [G_CLIENT_DATA.instance.getset_langauge];
		m_string_key_ok = temp [41].Split (',') [G_CLIENT_DATA.instance.getset_langauge];
		m_string_special_ok = temp [42].Split (',') [G_CLIENT_DATA.instance.getset_langauge];
		m_string_bring_ok = temp [43].Split (',') [G_CLIENT_DATA.instance.getset_langauge];
		m_string_equip_full = temp [44].Split (',') [G_CLIENT_DATA.instance.getset_langauge];
		m_string_mission_reward_ok = temp [45].Split (',') [G_CLIENT_DATA.instance.getset_langauge];
		m_string_quit = temp [46].Split (',') [G_CLIENT_DATA.instance.getset_langauge];
		m_string_get_char = temp [47].Split (',') [G_CLIENT_DATA.instance.getset_langauge];
		m_string_candy_buy = temp [48].Split (',') [G_CLIENT_DATA.instance.getset_langauge];
		m_string_pack_buy = temp [49].Split (',') [G_CLIENT_DATA.instance.getset_langauge];
		m_string_gold_buy = temp [50].Split (',') [G_CLIENT_DATA.instance.getset_langauge];

		// Rows 51 to 55 hold the first group of ad-related messages, and rows 72 to 78 the second.
		m_string_ad_def = temp [51].Split (',') [G_CLIENT_DATA.instance.getset_langauge];
		m_string_ad_speed = temp [52].Split (',') [G_CLIENT_DATA.instance.getset_langauge];
		m_string_ad_attack = temp [53].Split (',') [G_CLIENT_DATA.instance.getset_langauge];
		m_string_ad_sossage = temp [54].Split (',') [G_CLIENT_DATA.instance.getset_langauge];
		m_string_buy_sossage = temp [55].Split (',') [G_CLIENT_DATA.instance.getset_langauge];
		
		m_string_no_key = temp [56].Split (',') [G_CLIENT_DATA.instance.getset_langauge];
		m_string_full_equip = temp [57].Split (',') [G_CLIENT_DATA.instance.getset_langauge];
		m_string_no_sossage = temp [58].Split (',') [G_CLIENT_DATA.instance.getset_langauge];
		m_string_go_equip = temp [59].Split (',') [G_CLIENT_DATA.instance.getset_langauge];
		m_string_no_gold = temp [60].Split (',') [G_CLIENT_DATA.instance.getset_langauge];
		m_string_check_internet = temp [61].Split (',') [G_CLIENT_DATA.instance.getset_langauge];

		m_string_stage_clear = temp [62].Split (',') [G_CLIENT_DATA.instance.getset_langauge];
		m_string_no_candy = temp [63].Split (',') [G_CLIENT_DATA.instance.getset_langauge];
		m_string_no_cash = temp [64].Split (',') [G_CLIENT_DATA.instance.getset_langauge];
		m_string_buy_ok = temp [65].Split (',') [G_CLIENT_DATA.instance.getset_langauge];
		m_string_already_get = temp [66].Split (',') [G_CLIENT_DATA.instance.getset_langauge];
		m_string_today_get = temp [67].Split (',') [G_CLIENT_DATA.instance.getset_langauge];
		m_string_already_nick = temp [68].Split (',') [G_CLIENT_DATA.instance.getset_langauge];
		
		// Rows 69 to 71 hold connection and versus data messages.
		m_string_def_version = temp [69].Split (',') [G_CLIENT_DATA.instance.getset_langauge];
		m_string_no_internet = temp [70].Split (',') [G_CLIENT_DATA.instance.getset_langauge];
		m_string_vs_data_x = temp [71].Split (',') [G_CLIENT_DATA.instance.getset_langauge];
	
		m_string_ad_no_more = temp [72].Split (',') [G_CLIENT_DATA.instance.getset_langauge];
		m_string_ad_view_def = temp [73].Split (',') [G_CLIENT_DATA.instance.getset_langauge];
		m_string_ad_view_speed = temp [74].Split (',') [G_CLIENT_DATA.instance.getset_langauge];
		m_string_ad_view_attack = temp [75].Split (',') [G_CLIENT_DATA.instance.getset_langauge];
		m_string_ad_view_sossage = temp [76].Split (',') [G_CLIENT_DATA.instance.getset_langauge];
		m_string_ad_no_view = temp [77].Split (',') [G_CLIENT_DATA.instance.getset_langauge];
		m_string_ad_fail = temp [78].Split (',') [G_CLIENT_DATA.instance.getset_langauge];

	////// TUTORIAL
		
		m_label_tutorial_congraturation.text = temp [79].Split (',') [G_CLIENT_DATA.instance.getset_langauge];
		m_label_tutorial_nick.text = temp [80].Split (',') [G_CLIENT_DATA.instance.getset_langauge];
		m_label_tutorial_kind.text = temp [81].Split (',') [G_CLIENT_DATA.instance.getset_langauge];
		m_label_tutorial_team.text = temp [82].Split (',') [G_CLIENT_DATA.instance.getset_langauge];
		m_label_tutorial_equip.text = temp [83].Split (',') [G_CLIENT_DATA.instance.getset_langauge];
		m_label_tutorial_shop.text = temp [84].Split (',') [G_CLIENT_DATA.instance.getset_langauge];
		m_label_tutorial_menu_click.text = temp [85].Split (',') [G_CLIENT_DATA.instance.getset_langauge];
		m_label_tutorial_island_click.text = temp [86].Split (',') [G_CLIENT_DATA.instance.getset_langauge];
		m_label_tutorial_stage_click.text = temp [87].Split (',') [G_CLIENT_DATA.instance.getset_langauge];
		m_label_tutorial_stage2_click.text = temp [88].Split (',') [G_CLIENT_DATA.instance.getset_langauge];
		m_label_tutorial_joystic.text = temp [89].Split (',') [G_CLIENT_DATA.instance.getset_langauge];
		m_label_tutorial_attack_click.text = temp [90].Split (',') [G_CLIENT_DATA.instance.getset_langauge];
		m_label_tutorial_change.text = temp [91].Split (',') [G_CLIENT_DATA.instance.getset_langauge];
		m_label_tutorial_auto.text = temp [92].Split (',') [G_CLIENT_DATA.instance.getset_langauge];
		m_label_tutorial_bye.text = temp [93].Split (',') [G_CLIENT_DATA.instance.getset_langauge];
		

		// 상점, 사탕샵
		//골드상점
		m_label_shop_tab [0].text = temp [211].Split (',') [G_CLIENT_DATA.instance.getset_langauge];
		m_label_shop_tab [1].text = temp [212].Split (',') [G_CLIENT_DATA.instance.getset_langauge];
		m_label_shop_tab [2].text = temp [213].Split (',') [G_CLIENT_DATA.instance.getset_langauge];
		m_label_shop_tab [3].text = temp [214].Split (',') [G_CLIENT_DATA.instance.getset_langauge];
		
		// Every "GOLD" in each label's current text becomes field [index] of row 211. For example,
		// "100 GOLD" with index 0 becomes "100 " followed by field 0 of row 211.
		foreach(UILabel tt in m_label_shop_gold_item){
			tt.text = tt.text.Replace("GOLD",temp [211].Split (',') [G_CLIENT_DATA.instance.getset_langauge]);
		}
		foreach(UILabel tt in m_label_shop_dia_item){
			tt.text = tt.text.Replace("DIA",temp [212].Split (',') [G_CLIENT_DATA.instance.getset_langauge]);
		}
		// The token searched for is "LIGHTING" exactly as written, and it is replaced by row 213.
		foreach(UILabel tt in m_label_shop_lightning_item){
			tt.text = tt.text.Replace("LIGHTING",temp [213].Split (',') [G_CLIENT_DATA.instance.getset_langauge]);
		}
		foreach(UILabel tt in m_label_shop_unit_item){
			// Unit items use row 215, not row 214, which only feeds the fourth shop tab.
			string rep_string = tt.text.Replace("MEDICINE",temp [215].Split (',') [G_CLIENT_DATA.instance.getset_langauge]);
			// At index 2 only, "LEVEL" is also replaced, with a fixed literal instead of a row
			// from the file. In other languages "LEVEL" stays as is.
			if(G_CLIENT_DATA.instance.getset_langauge == 2){
				rep_string = rep_string.Replace("LEVEL","级");
			}
			tt.text = rep_string;
		}

		foreach(UILabel tt in m_label_mission_bonus){
			// The token searched for here is a fixed literal, and the replacement comes from row
			// 216. The whole block is skipped at index 0 and 1.
			if(G_CLIENT_DATA.instance.getset_langauge == 2){	// 중국어
				tt.text = tt.text.Replace("奖金",temp [216].Split (',') [G_CLIENT_DATA.instance.getset_langauge]);
			}

		}
		foreach(UILabel tt in m_label_mission_receive){
			// "Receive" is replaced by row 217 in every language, so the scene text must contain
			// that exact token.
			tt.text = tt.text.Replace("Receive",temp [217].Split (',') [G_CLIENT_DATA.instance.getset_langauge]);
		}

		
		// Rows 218 to 221 give the character join label and the three position labels.
		m_label_character_join.text = temp [218].Split (',') [G_CLIENT_DATA.instance.getset_langauge];
		m_label_character_first.text = temp [219].Split (',') [G_CLIENT_DATA.instance.getset_langauge];
		m_label_character_second.text = temp [220].Split (',') [G_CLIENT_DATA.instance.getset_langauge];
		m_label_character_third.text = temp [221].Split (',') [G_CLIENT_DATA.instance.getset_langauge];
		
		// The stat labels use rows 222 to 224.
		m_label_attack.text = temp [222].Split (',') [G_CLIENT_DATA.instance.getset_langauge];
		m_label_defense.text = temp [223].Split (',') [G_CLIENT_DATA.instance.getset_langauge];
		m_label_hp.text = temp [224].Split (',') [G_CLIENT_DATA.instance.getset_langauge];


		// Row 225 is stored as a string and then shown at once. The no-buy label reuses the row 30
		// string set earlier in this method.
		m_string_after_ad = temp [225].Split (',') [G_CLIENT_DATA.instance.getset_langauge];
		m_label_after_ad.text = m_string_after_ad;
		m_label_no_buy.text = m_string_no_buy;
		m_label_fail.text = temp [226].Split (',') [G_CLIENT_DATA.instance.getset_langauge];
		m_label_loading.text = temp [227].Split (',') [G_CLIENT_DATA.instance.getset_langauge];

		// Row 228 is the last row read, which is what sets the 229-line minimum for the file.
		m_label_youlose.text = temp [228].Split (',') [G_CLIENT_DATA.instance.getset_langauge];
	}

	

}
