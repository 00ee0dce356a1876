using UnityEngine;
using System.Collections;

/// <summary>
/// Client of the game server. Each call sends one request; m_s_url is the server's address for
/// G_DB and G_CLIENT too.
/// </summary>
public class G_HTTP : MonoBehaviour {

	public static G_HTTP instance;

	public string m_s_url;

	void Awake() {
		instance = this;
	}

	public void buy_Item(int a_item, int a_price) {
		send("buy_item.php?id=" + WWW.EscapeURL(G_CLIENT_DATA.instance.g_myId) + "&item=" + a_item + "&price=" + a_price, null);
	}

	/// <summary>
	/// Sends a_query to the server; a_reply, when given, gets the reply's text.
	/// </summary>
	public void send(string a_query, System.Action<string> a_reply) {
		StartCoroutine(play_send(a_query, a_reply));
	}

	IEnumerator play_send(string a_query, System.Action<string> a_reply) {
		using WWW www = new WWW(m_s_url + a_query);
		yield return www;

		if (!string.IsNullOrEmpty(www.error)) {
			Debug.LogError(a_query + ": " + www.error);
		} else if (a_reply != null) {
			a_reply(www.text);
		}
	}
}
