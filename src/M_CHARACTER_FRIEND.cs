using UnityEngine;

/// <summary>
/// A helper that joins the battle for a while (skill kind 3), shown as one of the team's
/// characters, with the enemy V_GAME picked for it.
/// </summary>
public class M_CHARACTER_FRIEND : MonoBehaviour {

	public int m_i_char_no;
	public GameObject m_obj_auto_enemy;

	public void init_character()
	{
		GetComponent<UISprite>().atlas = Resources.Load("char"+(m_i_char_no+1),typeof(UIAtlas))as UIAtlas;
		GetComponent<UISprite>().spriteName = "char_"+string.Format("{0:00}",(m_i_char_no+1))+"_run_01";
		GetComponent<UISpriteAnimation>().namePrefix = "char_"+string.Format("{0:00}",(m_i_char_no+1))+"_run_";
		GetComponent<UISprite>().MakePixelPerfect();
		GetComponent<UISpriteAnimation>().Play();
		GetComponent<UISpriteAnimation>().loop = true;
	}

	/// <summary>
	/// 0 takes the enemy picked for helper 1, any other case the one picked for helper 2.
	/// </summary>
	public void draw_auto_enemy_get_case(int a_case)
	{
		m_obj_auto_enemy = a_case == 0 ? V_GAME.instance.m_obj_auto_enemy_friend1 : V_GAME.instance.m_obj_auto_enemy_friend2;
	}
}
