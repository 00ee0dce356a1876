/*
 * Caches textures as files named a_name under the persistent data path: it checks that a file
 * exists, loads its bytes into a texture whose 2×2 size LoadImage replaces, and saves textures as
 * PNG.
 */
using System.IO;
using UnityEngine;

/// <summary>
/// Keeps downloaded images as PNG files under Application.persistentDataPath.
/// </summary>
public class ImageTool {

	string get_path(string a_name) {
		return Path.Combine(Application.persistentDataPath, a_name);
	}

	public bool IsCacheExist(string a_name) {
		return File.Exists(get_path(a_name));
	}

	public Texture2D LoadTextureFromCache(string a_name) {
		Texture2D t_texture = new Texture2D(2, 2);
		t_texture.LoadImage(File.ReadAllBytes(get_path(a_name)));
		return t_texture;
	}

	public void SaveTexture(string a_name, Texture2D a_texture) {
		File.WriteAllBytes(get_path(a_name), a_texture.EncodeToPNG());
	}
}
