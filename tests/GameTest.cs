using System;
using System.IO;
using CALRIVAN;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts a closed app with a fresh data folder, a Korean device, a user who allows the
/// permission and watches ads to the end, and the example's player data; the example's scenes and
/// servers serve every test.
/// </summary>
public abstract class GameTest : IDisposable
{
	readonly string m_s_data = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));

	static GameTest()
	{
		Scenes.start_servers();
		Scenes.register();
	}

	protected GameTest()
	{
		Engine.Reset();
		Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", m_s_data);
		Environment.SetEnvironmentVariable("LC_ALL", "ko_KR.UTF-8");
		PermissionManager.userAllows = true;
		PermissionManager.granted.Clear();
		Advertisement.adLeft = true;
		Advertisement.viewerResult = ShowResult.Finished;
		Scenes.load_player_data();
		G_CLIENT_DATA.instance.g_myId = Guid.NewGuid().ToString("N");
	}

	public void Dispose()
	{
		Engine.Reset();
		if (Directory.Exists(m_s_data)) Directory.Delete(m_s_data, true);
	}

	/// <summary>No message threw (Unity would only log it).</summary>
	protected static void no_exceptions() { Assert.Empty(Engine.exceptions); }

	protected static void run(float seconds) { Engine.Run(seconds); }

	protected static string language_row(int row, int column)
	{
		return File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Resources", "language.txt")).Split('\n')[row].Split(',')[column];
	}

	/// <summary>The battle scene after its first frame; manual play unless auto is asked for.</summary>
	protected static M_CHARACTER battle(bool auto = false)
	{
		G_CLIENT_DATA.instance.g_b_auto = auto;
		SceneManager.LoadScene(1);
		Engine.Step(Engine.frame);
		return playing;
	}

	protected static M_CHARACTER playing
	{
		get { return V_GAME.instance.m_obj_chars[G_CLIENT_DATA.instance.g_i_gamePlay_char].GetComponent<M_CHARACTER>(); }
	}

	/// <summary>The host's physics: an enemy projectile of this power and kind, turned by turn_y, reaches the character in play.</summary>
	protected static void hit(int power, int kind = 0, float turn_y = 180f)
	{
		M_ENEMY_FIRE fire = Scenes.enemy_fire.GetComponent<M_ENEMY_FIRE>();
		fire.m_i_power = power;
		fire.m_i_attack_kind = kind;
		fire.transform.localRotation = Quaternion.Euler(0, turn_y, 0);
		fire.gameObject.SetActive(true);
		playing.gameObject.SendMessage("OnTriggerEnter", fire.GetComponent<Collider>());
	}

	/// <summary>What the action printed.</summary>
	protected static string printed(Action action)
	{
		TextWriter console = Console.Out;
		StringWriter output = new StringWriter();
		Console.SetOut(output);
		try { action(); }
		finally { Console.SetOut(console); }
		return output.ToString();
	}
}
