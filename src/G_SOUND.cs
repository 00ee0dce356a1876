using UnityEngine;

/// <summary>
/// Plays the character, skill and click clips the scene gives it, and vibrates the device.
/// </summary>
public class G_SOUND : MonoBehaviour {

	public static G_SOUND instance;

	public AudioSource m_audio;
	public AudioClip[] m_clip_character;
	public AudioClip[] m_clip_skill;
	public AudioClip[] m_clip_click;

	void Awake() {
		instance = this;
	}

	public void play_character_sound(int a_index) {
		m_audio.PlayOneShot(m_clip_character[a_index]);
	}

	public void play_skill_sound(int a_index) {
		m_audio.PlayOneShot(m_clip_skill[a_index]);
	}

	public void play_click_sound(int a_index) {
		m_audio.PlayOneShot(m_clip_click[a_index]);
	}

	public void on_vivrator() {
		Handheld.Vibrate();
	}
}
