using UnityEngine;
using System.Collections;

/// <summary>
/// The battle scene. It starts the team member in play, hands over to the next one after a death,
/// starts HP recovery, shakes the background and picks the helpers' enemies.
/// </summary>
public class V_GAME : MonoBehaviour {

	public static V_GAME instance;

	/// <summary>
	/// The team, one M_CHARACTER each, children of m_obj_character; m_i_charList holds their
	/// character numbers.
	/// </summary>
	public GameObject[] m_obj_chars;
	public int[] m_i_charList;
	public GameObject m_obj_character;

	public GameObject[] m_obj_skillSlot;
	public UIButton[] m_btn_skillSlot;

	public GameObject[] m_char_friend;
	public GameObject[] m_obj_enemys;
	public GameObject m_obj_auto_enemy;
	public GameObject m_obj_auto_enemy_friend1;
	public GameObject m_obj_auto_enemy_friend2;

	public bool m_b_char_firstMove;
	public bool m_b_ending;
	public bool m_b_friend_enable;
	public bool m_b_posX_change;

	void Awake() {
		instance = this;
	}

	void Start() {
		G_LANGUAGE.instance.draw_menu_language();
		play_char(G_CLIENT_DATA.instance.g_i_gamePlay_char);
		m_b_char_firstMove = true;
	}

	/// <summary>
	/// Recovery starts whenever the member in play is alive at or under 70 % HP; it stops itself
	/// above that.
	/// </summary>
	void Update() {
		M_CHARACTER t_char = m_obj_chars[G_CLIENT_DATA.instance.g_i_gamePlay_char].GetComponent<M_CHARACTER>();

		if (t_char.m_f_char_hp <= t_char.m_f_char_hp_first * 0.7f && t_char.e_state != M_CHARACTER.E_CHARSTATE.DEATH && !t_char.IsInvoking("play_hp_recover")) {
			t_char.on_char_hp_recover();
		}
	}

	/// <summary>
	/// Shows team member a_index alone and starts it as its character.
	/// </summary>
	public void play_char(int a_index) {
		G_CLIENT_DATA.instance.g_i_gamePlay_char = a_index;

		for (int a = 0; a < m_obj_chars.Length; a++) {
			m_obj_chars[a].SetActive(a == a_index);
		}

		M_CHARACTER t_char = m_obj_chars[a_index].GetComponent<M_CHARACTER>();
		t_char.m_i_char_no = m_i_charList[a_index];
		t_char.m_i_char_index = a_index;
		t_char.init_character();
		t_char.draw_speicial_punch_slot();
	}

	/// <summary>
	/// The next member after a_index takes over; after the last one the battle ends.
	/// </summary>
	public void on_char_change_after_death(int a_index) {
		if (a_index + 1 < m_obj_chars.Length) {
			play_char(a_index + 1);
		} else {
			m_b_ending = true;
		}
	}

	public void on_bg_shake(int a_power) {
		StartCoroutine(play_bg_shake(a_power));
	}

	/// <summary>
	/// Moves the background up and down for a few frames, then puts it back at its height.
	/// </summary>
	IEnumerator play_bg_shake(int a_power) {
		Transform t_bg = ThidPersonExampleController.instance.bg.transform;
		float t_y = t_bg.localPosition.y;

		for (int a = 0; a < 4; a++) {
			t_bg.localPosition = new Vector3(t_bg.localPosition.x, t_y + (a % 2 == 0 ? 5f : -5f) * a_power, t_bg.localPosition.z);
			yield return null;
		}
		t_bg.localPosition = new Vector3(t_bg.localPosition.x, t_y, t_bg.localPosition.z);
	}

	public void on_auto_enemy_get_friend1() {
		m_obj_auto_enemy_friend1 = get_near_enemy();
	}

	public void on_auto_enemy_get_friend2() {
		m_obj_auto_enemy_friend2 = get_near_enemy();
	}

	/// <summary>
	/// The living enemy nearest the player, or null.
	/// </summary>
	GameObject get_near_enemy() {
		GameObject t_near = null;

		foreach (GameObject t_enemy in m_obj_enemys) {
			if (t_enemy.GetComponent<M_ENEMY>().e_state == M_ENEMY.E_ENEMYSTATE.DEATH) {
				continue;
			}
			if (t_near == null || Vector3.Distance(t_enemy.transform.position, m_obj_character.transform.position) < Vector3.Distance(t_near.transform.position, m_obj_character.transform.position)) {
				t_near = t_enemy;
			}
		}
		return t_near;
	}
}
