// Stand-ins for the device plug-ins: the analytics singleton, Android runtime permissions and the device locale.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace SA.Common.Pattern
{
	public abstract class Singleton<T> : MonoBehaviour where T : MonoBehaviour
	{
		static T g_instance;

		/// <summary>Made on first use, on a kept GameObject.</summary>
		public static T Instance
		{
			get
			{
				if (!g_instance)
				{
					GameObject go = new GameObject(typeof(T).Name);
					DontDestroyOnLoad(go);
					g_instance = go.AddComponent<T>();
				}
				return g_instance;
			}
		}
	}
}

/// <summary>Analytics service stand-in: prints the calls.</summary>
public class AndroidGoogleAnalytics : SA.Common.Pattern.Singleton<AndroidGoogleAnalytics>
{
	public void StartTracking() { Console.WriteLine("Analytics: start tracking"); }
	public void SetTrackerID(string trackerId) { Console.WriteLine("Analytics: tracker " + trackerId); }
	public void SendView(string screenName) { Console.WriteLine("Analytics: view " + screenName); }
	public void EnableAdvertisingIdCollection(bool enabled) { Console.WriteLine("Analytics: advertising id collection " + enabled); }
}

namespace CALRIVAN
{
	/// <summary>Android runtime permissions: the user's answer is a setting, allow unless a test says deny.</summary>
	public static class PermissionManager
	{
		public static bool userAllows = true;
		public static readonly HashSet<string> granted = new HashSet<string>();

		public static bool IsPermissionGranted(string permission) { return granted.Contains(permission); }

		public static void RequestPermission(string permission, Action<string> onGranted, Action<string> onDenied)
		{
			Console.WriteLine("Permission " + permission + ": " + (userAllows ? "granted" : "denied"));
			if (!userAllows)
			{
				onDenied(permission);
				return;
			}
			granted.Add(permission);
			onGranted(permission);
		}
	}
}

/// <summary>The device's region, from LC_ALL, else LANG: "ko_KR.UTF-8" gives "KR"; none gives "".</summary>
public static class PreciseLocale
{
	public static string GetRegion()
	{
		string locale = Environment.GetEnvironmentVariable("LC_ALL");
		if (string.IsNullOrEmpty(locale)) locale = Environment.GetEnvironmentVariable("LANG") ?? "";
		int u = locale.IndexOf('_');
		if (u < 0) return "";
		string region = locale.Substring(u + 1);
		int end = region.IndexOfAny(new[] { '.', '@' });
		return end < 0 ? region : region.Substring(0, end);
	}
}
