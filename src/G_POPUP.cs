/*
 * Pauses play by setting the time scale to zero, and shows the notice object with the given text.
 */
using UnityEngine;

public class G_POPUP : MonoBehaviour {

	public static G_POPUP instance;

	public int m_i_first_char_no;
	public GameObject m_obj_notice;
	public UILabel m_label_notice;

	void Awake() {
		instance = this;
	}

	/// <summary>
	/// Pauses the game under a popup.
	/// </summary>
	public void pop_timescale() {
		Time.timeScale = 0;
	}

	public void pop_notice_ok_open(string a_text) {
		m_obj_notice.SetActive(true);
		m_label_notice.text = a_text;
	}
}
