using UnityEngine;
using System.Collections;

public class G_LOADING : MonoBehaviour {

	public UISlider m_slider_progress;
	public UILabel m_label_progress;

	private bool check;
	// Update is called once per frame
	void Update () {
		
		if (Time.timeScale != 0 && check == false) {
			check = true;
			StartCoroutine("loadAsync");
		}
	}

	//=========================
	//코루틴 함수
	//현재 비동기 프로세스가 처리한 양에 따라서
	//슬라이더의 진행 상황을 변경한다.
	//=========================
	IEnumerator loadAsync()
	{
		// Loads the scene by name; it must be listed in the build settings.
		AsyncOperation operation = Application.LoadLevelAsync("1_Game");

		while (!operation.isDone)
		{
			// progress reaches 0.9 while the new scene is still activating, so the bar may not
			// reach 100% before the switch.
			m_slider_progress.value = operation.progress;
			m_label_progress.text = System.Convert.ToInt32((operation.progress * 100)) + "%";
			yield return operation.isDone;
		}
	}

}
