// Stand-in for the game's server: each request is recorded per user, in memory, and answered.
using System;
using System.Collections.Generic;

public class GameServer : StubServer
{
	public class User
	{
		public int sausage_ads;
		public bool special_pack1;
		public List<string> items = new List<string>();
		public string last_login;
	}

	readonly Dictionary<string, User> m_users = new Dictionary<string, User>();

	/// <summary>What the server recorded for the user, or null.</summary>
	public User user(string id) { lock (this) return m_users.TryGetValue(id, out User u) ? u : null; }

	protected override byte[] answer(string path, Dictionary<string, string> query, out string contentType)
	{
		contentType = null;
		if (!query.TryGetValue("id", out string id)) return null;
		if (!m_users.TryGetValue(id, out User u)) m_users[id] = u = new User();
		Dictionary<string, string> reply = new Dictionary<string, string> { ["ErrorCode"] = "1" };
		switch (path)
		{
			case "/sausage_ad.php": u.sausage_ads++; break;
			case "/special_pack1.php": u.special_pack1 = true; break;
			case "/buy_item.php": u.items.Add(query.GetValueOrDefault("item") + " for " + query.GetValueOrDefault("price")); break;
			case "/login.php":
				u.last_login = DateTime.UtcNow.ToString("yyyy-MM-dd HH:mm:ss");
				reply["Time"] = u.last_login;
				reply["Ver"] = "1.0.0";
				break;
			default: return null;
		}
		return json(reply, out contentType);
	}
}
