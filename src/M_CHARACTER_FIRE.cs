using UnityEngine;

/// <summary>
/// The player's attack object. It keeps the power and kind of the attack for what it hits, and
/// stands a_distance ahead of the character along its facing.
/// </summary>
public class M_CHARACTER_FIRE : MonoBehaviour {

	public int m_i_power;
	public int m_i_attack_kind;

	public void on_fire(Transform a_char, int a_power, float a_distance, float a_eff, int a_kind)
	{
		m_i_power = a_power;
		m_i_attack_kind = a_kind;
		transform.position = a_char.position + a_char.rotation * Vector3.right * a_distance;
		gameObject.SetActive(true);
	}
}
