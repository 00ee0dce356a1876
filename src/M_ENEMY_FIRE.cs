using UnityEngine;

/// <summary>
/// An enemy projectile: the power and kind of the hit it deals (kind 0 knocks back furthest).
/// </summary>
public class M_ENEMY_FIRE : MonoBehaviour {

	public int m_i_power;
	public int m_i_attack_kind;
}
