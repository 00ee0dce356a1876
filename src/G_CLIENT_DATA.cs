using System.Collections.Generic;
using Defective.JSON;

/// <summary>
/// The client's data for the whole run: the language, the player's characters and items, and the
/// battle flags. The lists are the player's data, as the server gave them.
/// </summary>
public class G_CLIENT_DATA {

	public static G_CLIENT_DATA instance = new G_CLIENT_DATA();

	/// <summary>
	/// Column of the text table: 0 Korean, 1 English, 2 Chinese.
	/// </summary>
	public int getset_langauge { get; set; }

	//보유 캐릭터: char_no, char_level, char_power, char_def, char_hp
	public List<JSONObject> g_json_char_get_list = new List<JSONObject>();
	//캐릭터 표: character_no, character_up_power, character_up_def, character_up_hp, char_skill_distance
	public List<JSONObject> g_json_char_set_list = new List<JSONObject>();
	//보유 장비: equip_char_id, equip_join, equip_no, equip_up, equip_level
	public List<JSONObject> g_json_equip_get_list = new List<JSONObject>();
	//장비 표: equip_no, equip_power, equip_up_power, equip_def, equip_up_def, equip_hp, equip_up_hp
	public List<JSONObject> g_json_equip_set_list = new List<JSONObject>();

	public bool g_b_auto;
	/// <summary>
	/// Index of the team member in play.
	/// </summary>
	public int g_i_gamePlay_char;
	public bool g_b_buff_def;
	public bool g_b_buff_speed;
	public bool g_b_buff_attack;
	public string g_myId;
}
