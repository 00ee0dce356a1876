/*
 * Components that choose objects, atlases or sprites by the client's language setting, treating
 * value 2 as one case and anything else as the default.
 */
using UnityEngine;

public class DeaciveByLocale : MonoBehaviour
{
	void Start ()
	{
		// Checked only in Start, so a later language change won't reactivate the object.
		if (G_CLIENT_DATA.instance.getset_langauge == 2)
			this.gameObject.SetActive (false);
	}
}

public class DisableByPlayCoin : MonoBehaviour
{
	void OnEnable ()
	{
	}
}

public class EnableByPlayCoin : MonoBehaviour
{
	public UIButton button;

	void OnEnable ()
	{
		this.gameObject.SetActive (false);
		if (button != null)
			button.enabled = false;
	}
}

public class G_ChangeObjectByLocale : MonoBehaviour
{
	public GameObject origin, china;
	public bool isGameObjectActive, isResourcesLoad;
	public string path;

	void Start ()
	{
		if (isGameObjectActive) {
			if (G_CLIENT_DATA.instance.getset_langauge == 2) {
				origin.SetActive (false);
				china.SetActive (true);
			} else {
				origin.SetActive (true);
				china.SetActive (false);
			}
		}

		if (isResourcesLoad) {
			// Needs a UISprite on this object; path "Main" loads "CN/Main", otherwise "KR/Main".
			if (G_CLIENT_DATA.instance.getset_langauge == 2)
				gameObject.GetComponent<UISprite> ().atlas = Resources.Load<UIAtlas> ("CN/" + path);
			
			else
				gameObject.GetComponent<UISprite> ().atlas = Resources.Load<UIAtlas> ("KR/" + path);

		}
	}
}
public class G_ChangeSpriteByLocale:MonoBehaviour{
	public UI2DSprite sprite;
	public Sprite origin,china;
	void Start ()
	{
		if (G_CLIENT_DATA.instance.getset_langauge == 2) {
			sprite.sprite2D = china;
		}else {
			sprite.sprite2D = origin;
		}
	}
}
