/*
 * Holds an enemy's state, READY at first; V_GAME skips enemies in DEATH.
 */
using UnityEngine;

public class M_ENEMY : MonoBehaviour {

	public E_ENEMYSTATE e_state = E_ENEMYSTATE.READY;

	public enum E_ENEMYSTATE
	{
		READY,
		ATTACK,
		SUFFER,
		DEATH
	}
}
