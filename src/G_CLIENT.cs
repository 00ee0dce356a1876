/*
 * Sends the player's login through G_HTTP and stores the JSON reply, parsed, in m_c_login.
 */
using UnityEngine;

public class G_CLIENT : MonoBehaviour {

	public static G_CLIENT instance;

	public C_Login m_c_login;

	void Awake() {
		instance = this;
	}

	public void send_cs_login() {
		G_HTTP.instance.send("login.php?id=" + WWW.EscapeURL(G_CLIENT_DATA.instance.g_myId), on_sc_login);
	}

	void on_sc_login(string a_text) {
		m_c_login = JsonUtility.FromJson<C_Login>(a_text);
	}
}
