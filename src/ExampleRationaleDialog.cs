using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The permission rationale dialog: its OK button runs the given action and closes the dialog.
/// </summary>
public class ExampleRationaleDialog : MonoBehaviour {

	public Text text;
	public Button m_btn_ok;
	Action m_ok_callback;

	void Awake() {
		m_btn_ok.onClick.AddListener(on_ok);
	}

	public void SetOkCallback(Action a_callback) {
		m_ok_callback = a_callback;
	}

	void on_ok() {
		if (m_ok_callback != null) {
			m_ok_callback();
		}
		Destroy(gameObject);
	}
}
