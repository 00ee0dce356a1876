using UnityEngine;

/// <summary>
/// Battle-wide flags the characters share: attacking, being hit, and the scrolling background.
/// </summary>
public class ThidPersonExampleController : MonoBehaviour {

	public static ThidPersonExampleController instance;

	public bool b_attack;
	public bool b_suffer;
	public GameObject bg;

	void Awake() {
		instance = this;
	}
}
