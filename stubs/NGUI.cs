// Replacement of the NGUI library: widgets, slider, button, sprite animation, the three tweens, NGUITools.
using System.Collections.Generic;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public Color color = Color.white;
	public int depth;
	public float alpha { get { return color.a; } set { color.a = value; } }
}

public class UILabel : UIWidget
{
	public string text = "";
}

public class UIAtlas : MonoBehaviour
{
	/// <summary>The names of the atlas' sprites; a blank placeholder atlas has none.</summary>
	public List<string> spriteList = new List<string>();
}

public class UISprite : UIWidget
{
	public UIAtlas atlas;
	public string spriteName;
	float m_f_fill = 1f;
	public float fillAmount { get { return m_f_fill; } set { m_f_fill = Mathf.Clamp01(value); } }

	/// <summary>Sizes the widget to its sprite; the placeholder atlases hold no pixels, so nothing changes.</summary>
	public void MakePixelPerfect() { }
}

public class UI2DSprite : UIWidget
{
	public Sprite sprite2D;
}

public class UISlider : MonoBehaviour
{
	float m_f_value = 1f;
	public float value { get { return m_f_value; } set { m_f_value = Mathf.Clamp01(value); } }
	public float sliderValue { get { return value; } set { this.value = value; } }
}

public class UIButton : MonoBehaviour
{
	public string normalSprite;
}

/// <summary>Steps through the atlas sprites whose names start with namePrefix.</summary>
public class UISpriteAnimation : MonoBehaviour
{
	public string namePrefix = "";
	public bool loop = true;
	public int framesPerSecond = 30;
	int m_i_index;
	float m_f_delta;
	bool m_b_active = true;

	List<string> names()
	{
		UISprite s = GetComponent<UISprite>();
		List<string> list = s == null || s.atlas == null ? new List<string>() : s.atlas.spriteList.FindAll(n => n.StartsWith(namePrefix));
		list.Sort();
		return list;
	}

	public int frames { get { return names().Count; } }
	public int frameIndex { get { return m_i_index; } }

	public void Play() { m_b_active = true; }

	public void ResetToBeginning()
	{
		m_b_active = true;
		m_i_index = 0;
		m_f_delta = 0;
	}

	void Update()
	{
		List<string> list = names();
		if (!m_b_active || list.Count == 0 || framesPerSecond <= 0) return;
		m_f_delta += Time.deltaTime;
		for (float rate = 1f / framesPerSecond; m_f_delta >= rate; m_f_delta -= rate)
			if (++m_i_index >= list.Count)
			{
				m_i_index = 0;
				m_b_active = loop;
			}
		if (m_b_active) GetComponent<UISprite>().spriteName = list[m_i_index];
	}
}

public abstract class UITweener : MonoBehaviour
{
	public float duration = 1f;
	float m_f_factor;
	bool m_b_playing;

	public void ResetToBeginning()
	{
		m_f_factor = 0;
		sample(0);
	}

	public void PlayForward()
	{
		enabled = true;
		m_b_playing = true;
	}

	void Update()
	{
		// Only a PlayForward call starts the tween here, and it stays enabled when done; in NGUI
		// an enabled tweener plays on its own and turns itself off when a one-shot run ends.
		if (!m_b_playing) return;
		m_f_factor = Mathf.Clamp01(m_f_factor + Time.deltaTime / duration);
		sample(m_f_factor);
		if (m_f_factor >= 1f) m_b_playing = false;
	}

	protected abstract void sample(float factor);
}

public class TweenAlpha : UITweener
{
	public float from = 1f, to = 1f;
	protected override void sample(float factor) { GetComponent<UIWidget>().alpha = Mathf.Lerp(from, to, factor); }
}

public class TweenScale : UITweener
{
	public Vector3 from = Vector3.one, to = Vector3.one;
	protected override void sample(float factor) { transform.localScale = Vector3.Lerp(from, to, factor); }
}

public class TweenPosition : UITweener
{
	public Vector3 from, to;
	protected override void sample(float factor) { transform.localPosition = Vector3.Lerp(from, to, factor); }
}

public static class NGUITools
{
	/// <summary>Adds a copy of the prefab under the parent, at its origin.</summary>
	public static GameObject AddChild(GameObject parent, GameObject prefab)
	{
		GameObject go = Object.Instantiate(prefab, parent.transform);
		go.transform.localPosition = Vector3.zero;
		go.transform.localRotation = Quaternion.identity;
		go.transform.localScale = Vector3.one;
		return go;
	}
}
