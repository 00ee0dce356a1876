/*
 * Fills a UISprite gauge from empty to full over about m_f_time seconds and switches on an
 * attached object once the gauge is full. Update drives the fill in 0.1-second steps while the
 * gauge is neither dead nor inactive. draw_death empties the gauge, tints the parent sprite red
 * and stops the fill. draw_init sets the gauge full and tints the parent grey. draw_zero empties
 * only a gauge that is already full, and draw_max_check makes the object's active state match the
 * fill. m_fill_max is a latch that stops the full-gauge activation from repeating on every step.
 */
using UnityEngine;

public class M_FILLAMOUNT : MonoBehaviour {

    public UISprite us;
    public float m_f_fillAmount;
    public float m_f_time = 15;
    float m_f_fill_elapsed;
    float m_f_fill_interval = 0.1f;
    public bool m_b_death, m_special_active, m_fill_max;
    public GameObject m_obj_autoring;

    private void Awake()
    {
        m_b_death = false;
        m_special_active = true;
        m_fill_max = false;

        us = transform.GetComponent<UISprite>();


    }
    public void draw_fill(float a_param)
    {
        if (us.fillAmount < 1.0f)
        {
            // Each step adds a_param / m_f_time. With a 0.1 step and m_f_time at 15, that is about
            // 0.00667 per step, so about 150 steps (about 15 seconds) to go from 0 to 1.
            us.fillAmount += a_param / m_f_time;
            m_f_fillAmount = us.fillAmount;

            
        }
        else
        {
            if(m_obj_autoring!=null && !m_fill_max)
            {
                m_obj_autoring.SetActive(true);
                m_fill_max = true;
            }
        }
        
    }
    public void draw_death()
    {
        us.fillAmount = 0.0f;
        m_f_fillAmount = 0.0f;
        if (m_obj_autoring != null)
        {
            m_obj_autoring.SetActive(false);
        }
        // The frame colour lives on the parent's UISprite, so the parent must carry one or this
        // line throws. draw_init later sets the colour back to grey.
        us.transform.parent.transform.GetComponent<UISprite>().color = new Color32(255, 0, 0, 255);
        m_b_death = true;
    }
    public void draw_init()
    {
        us.fillAmount = 1.0f;
        m_fill_max = true;
        m_b_death = false;
        us.transform.parent.transform.GetComponent<UISprite>().color = new Color32(81, 81, 81, 255);
    }
    public void draw_max_check()
    {
        if (m_obj_autoring != null && us.fillAmount<1.0f)
        {
            m_obj_autoring.SetActive(false);
        }
        else if (m_obj_autoring != null && us.fillAmount >= 1.0f)
        {
            m_obj_autoring.SetActive(true);
            
        }
        // The latch is cleared whatever the fill is. If the gauge is already full, the next
        // draw_fill step activates the object again.
        m_fill_max = false;
    }
    public void draw_zero()
    {
        if (us.fillAmount >= 1.0f)
        {
            us.fillAmount = 0.0f;
            m_f_fillAmount = 0.0f;
            if (m_obj_autoring != null)
            {
                m_obj_autoring.SetActive(false);
                m_fill_max = false;
            }
            
        }
    }
    // Update is called once per frame
    void Update () {

        if (!m_b_death && m_special_active)
        {
            m_f_fill_elapsed += Time.deltaTime;
            // A step fires only when the elapsed time passes the interval, and the counter then
            // resets to zero. Any time beyond 0.1 is dropped, so the real fill runs slightly
            // slower than m_f_time.
            if (m_f_fill_elapsed > m_f_fill_interval)
            {
                draw_fill(m_f_fill_interval);
                m_f_fill_elapsed = 0;
            }
        }
     
    }
}
