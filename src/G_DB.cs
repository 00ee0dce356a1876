/*
 * Posts sausage-ad and special-pack updates for a player id through G_HTTP, ignoring any reply.
 */
using UnityEngine;

public class G_DB : MonoBehaviour {

	public static G_DB instance;

	void Awake() {
		instance = this;
	}

	public void update_sausage_ad(string a_id) {
		G_HTTP.instance.send("sausage_ad.php?id=" + WWW.EscapeURL(a_id), null);
	}

	public void update_special_pack1() {
		G_HTTP.instance.send("special_pack1.php?id=" + WWW.EscapeURL(G_CLIENT_DATA.instance.g_myId), null);
	}
}
