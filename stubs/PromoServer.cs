// Stand-in for the cross-promotion server: ad.php answers from the list of games it is given; admin/upload/cross/ serves blank banners.
using System;
using System.Collections.Generic;

public class PromoServer : StubServer
{
	public class Game
	{
		public bool showing;
		public string file;
		public string store;
	}

	/// <summary>A blank 320x100 PNG, the placeholder banner.</summary>
	static readonly byte[] g_banner = Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAUAAAABkAQAAAADfodSTAAAAJ0lEQVR42u3KMQ0AAAwDoPo33VrYuwRu0qOIoiiKoiiKoiiKovg5Dn6rkULld0DiAAAAAElFTkSuQmCC");

	readonly Dictionary<string, Game> m_games;
	int m_i_downloads;

	public PromoServer(Dictionary<string, Game> games) { m_games = games; }

	/// <summary>How many banner images were downloaded.</summary>
	public int downloads { get { lock (this) return m_i_downloads; } }

	protected override byte[] answer(string path, Dictionary<string, string> query, out string contentType)
	{
		contentType = null;
		if (path.EndsWith("/ad.php"))
		{
			if (!query.TryGetValue("name", out string name) || !m_games.TryGetValue(name, out Game game))
				return json(new Dictionary<string, string> { ["ErrorCode"] = "2" }, out contentType);
			if (!game.showing)
				return json(new Dictionary<string, string> { ["ErrorCode"] = "0" }, out contentType);
			return json(new Dictionary<string, string> { ["ErrorCode"] = "1", ["Image"] = "/upload/cross/" + game.file + ".png", ["LINK"] = game.store }, out contentType);
		}
		const string images = "/admin/upload/cross/";
		int at = path.IndexOf(images);
		if (at < 0 || !path.EndsWith(".png")) return null;
		string file = path.Substring(at + images.Length, path.Length - at - images.Length - 4);
		foreach (Game g in m_games.Values)
			if (g.file == file)
			{
				m_i_downloads++;
				contentType = "image/png";
				return g_banner;
			}
		return null;
	}
}
