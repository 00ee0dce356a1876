/*
 * Runs three timed buffs (defence, speed, attack) that the player earns by watching rewarded Unity
 * ads, plus other ad rewards chosen by case number. Each buff has an owned flag in G_CLIENT_DATA
 * and an on/off flag here. on_buff_* toggles an owned buff or shows an ad to earn it.
 * HandleShowResult pays the reward and stamps an end time 1800 real seconds ahead. Update clears a
 * buff once real time passes that end time. on_buff_check makes the icons, the character
 * multipliers and Time.timeScale match the flags, and every ad outcome, including no ad being
 * ready, ends with it.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using SA.Common.Pattern;

public class Plugin_UnityAD : MonoBehaviour {

    public static Plugin_UnityAD instance;
    public bool inGame;
    public GameObject m_obj_defBuff_rotate;
    public GameObject m_obj_speedBuff_rotate;
    public GameObject m_obj_attackBuff_rotate;
    public GameObject m_obj_defBuff_rotate2;
    public GameObject m_obj_speedBuff_rotate2;
    public GameObject m_obj_attackBuff_rotate2;
    public bool m_b_buff_def;
    public bool m_b_buff_speed;
    public bool m_b_buff_attack;
    /// <summary>
    /// Set by ShowRewardedAd and read when the ad's result callback arrives. Cases 0–5 pay
    /// something; any other value only runs on_buff_check.
    /// </summary>
    int m_case;
    /// <summary>
    /// 1800 seconds is 30 minutes of real time for each buff.
    /// </summary>
    float f_buff_time = 1800.0f;
    // Real time at which each buff won by an ad ends (def, speed, attack); kept across scenes, as the client's flags are.
    static float[] g_f_buff_end = new float[3];

    void Awake()
    {
        Singleton<AndroidGoogleAnalytics>.Instance.StartTracking();
        Singleton<AndroidGoogleAnalytics>.Instance.SetTrackerID("YOUR_TRACKER_ID");
        Singleton<AndroidGoogleAnalytics>.Instance.SendView("Home Screen");
        Singleton<AndroidGoogleAnalytics>.Instance.EnableAdvertisingIdCollection(false);

        // The first instance stays the singleton, and later ones do not replace it. Later
        // instances still run the tracking calls above and their own Update.
        if (!instance) instance = this;
        if (!Advertisement.isInitialized) Advertisement.Initialize("YOUR_GAME_ID", false);
    }
    void Update()
    {
        // realtimeSinceStartup ignores Time.timeScale, so the 2x speed buff does not shorten any
        // buff. For example, an ad finished at 100 s gives an end of 1900 s, and the first frame
        // at or after 1900 s clears that buff. End times start at 0, so an owned flag set with no
        // stamped end is cleared on the first frame.
        if (G_CLIENT_DATA.instance.g_b_buff_def && Time.realtimeSinceStartup >= g_f_buff_end[0]) reset_buff_def();
        if (G_CLIENT_DATA.instance.g_b_buff_speed && Time.realtimeSinceStartup >= g_f_buff_end[1]) reset_buff_speed();
        if (G_CLIENT_DATA.instance.g_b_buff_attack && Time.realtimeSinceStartup >= g_f_buff_end[2]) reset_buff_attack();
    }
    public void ShowRewardedAd(int a_case)
    {
        m_case = a_case;
        G_POPUP.instance.pop_timescale();
        G_SOUND.instance.play_click_sound(0);
        if (Advertisement.IsReady("rewardedVideo"))
        {
            // The reward is paid later in HandleShowResult using m_case. A second ShowRewardedAd
            // call before that callback overwrites the case, and the later case is the one paid.
            var options = new ShowOptions { resultCallback = HandleShowResult };
            Advertisement.Show("rewardedVideo", options);
        }
        else
        {
            G_POPUP.instance.pop_notice_ok_open(G_LANGUAGE.instance.m_string_ad_no_more);
            on_buff_check();
        }
    }

    void HandleShowResult(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
                G_SOUND.instance.play_click_sound(0);
                if (m_case == 0)//buff
                {
                    G_CLIENT_DATA.instance.g_b_buff_def = true;

                    // The owned flag is already true here, so on_buff_def takes its toggle path
                    // and, with the local flag off, switches the buff on and applies it to the
                    // characters. Outside a game, only the icons and the local flag are set.
                    if (inGame)
                    {
                        on_buff_def();
                    }
                    else
                    {
                        m_obj_defBuff_rotate2.SetActive(true);
                        m_obj_defBuff_rotate.SetActive(true);
                        m_b_buff_def = true;
                    }
                    G_POPUP.instance.pop_notice_ok_open(G_LANGUAGE.instance.m_string_ad_view_def);
                    // The end time counts from now, so watching again while a buff runs restarts
                    // the full 30 minutes instead of adding to what is left.
                    g_f_buff_end[0] = Time.realtimeSinceStartup + f_buff_time;
                }
                else if (m_case == 1)
                {
                    G_CLIENT_DATA.instance.g_b_buff_speed = true;

                    if (inGame)
                    {
                        on_buff_speed();
                    }
                    else
                    {
                        m_obj_speedBuff_rotate2.SetActive(true);
                        m_obj_speedBuff_rotate.SetActive(true);
                        m_b_buff_speed = true;
                    }
                    G_POPUP.instance.pop_notice_ok_open(G_LANGUAGE.instance.m_string_ad_view_speed);
                    g_f_buff_end[1] = Time.realtimeSinceStartup + f_buff_time;
                }
                else if (m_case == 2)
                {
                    G_CLIENT_DATA.instance.g_b_buff_attack = true;

                    if (inGame)
                    {
                        on_buff_attack();
                    }
                    else
                    {
                        m_obj_attackBuff_rotate.SetActive(true);
                        m_obj_attackBuff_rotate2.SetActive(true);
                        m_b_buff_attack = true;
                    }
                    G_POPUP.instance.pop_notice_ok_open(G_LANGUAGE.instance.m_string_ad_view_attack);
                    g_f_buff_end[2] = Time.realtimeSinceStartup + f_buff_time;
                }
                else if (m_case == 3)//sausage charge
                {
                    G_DB.instance.update_sausage_ad(G_CLIENT_DATA.instance.g_myId);
                    G_CLIENT.instance.send_cs_login();
                    G_POPUP.instance.pop_notice_ok_open(G_LANGUAGE.instance.m_string_ad_view_sossage);
                }
                else if (m_case == 4)//ad remove
                {
                    G_DB.instance.update_special_pack1();
                }
                else if (m_case == 5)//coupon ad
                {
                    G_HTTP.instance.buy_Item(151, 0);
                }
                // For cases 0–2 in a game, this is the second on_buff_check call after the one
                // inside the toggle; it reapplies the same values.
                on_buff_check();
                break;
            case ShowResult.Skipped:
                on_buff_check();
                G_POPUP.instance.pop_notice_ok_open(G_LANGUAGE.instance.m_string_ad_no_view);
                break;
            case ShowResult.Failed:
                on_buff_check();
                G_POPUP.instance.pop_notice_ok_open(G_LANGUAGE.instance.m_string_ad_fail);
                break;
            default:
                on_buff_check();
                break;
        }
    }
    public void reset_buff_def()
    {
        G_CLIENT_DATA.instance.g_b_buff_def = false;
        m_b_buff_def = false;
        on_buff_check();
    }
    public void reset_buff_speed()
    {
        G_CLIENT_DATA.instance.g_b_buff_speed = false;
        m_b_buff_speed = false;
        on_buff_check();
    }
    public void reset_buff_attack()
    {
        G_CLIENT_DATA.instance.g_b_buff_attack = false;
        m_b_buff_attack = false;
        on_buff_check();
    }
    public void on_buff_def()
    {
        // An owned buff toggles on or off with no new ad. An unowned buff starts the defence ad
        // (case 0).
        if (G_CLIENT_DATA.instance.g_b_buff_def)
        {
            G_SOUND.instance.play_click_sound(0);
            if (!m_b_buff_def)
            {
                m_obj_defBuff_rotate2.SetActive(true);
                m_obj_defBuff_rotate.SetActive(true);
                m_b_buff_def = true;
                if (inGame)
                {
                    on_buff_check();
                }
            }
            else
            {
                m_obj_defBuff_rotate2.SetActive(false);
                m_obj_defBuff_rotate.SetActive(false);
                m_b_buff_def = false;

                if (inGame)
                {
                    on_buff_check();
                }
            }
        }
        else
        {
            ShowRewardedAd(0);
        }
    }
    public void on_buff_speed()
    {
        // Unlike def and attack, speed plays the click before it checks ownership. The ad path
        // then plays a second click inside ShowRewardedAd.
        G_SOUND.instance.play_click_sound(0);

        if (G_CLIENT_DATA.instance.g_b_buff_speed)
        {
            if (!m_b_buff_speed)
            {
                m_obj_speedBuff_rotate2.SetActive(true);
                m_obj_speedBuff_rotate.SetActive(true);
                m_b_buff_speed = true;

                if (inGame)
                {
                    on_buff_check();
                }
            }
            else
            {
                m_obj_speedBuff_rotate2.SetActive(false);
                m_obj_speedBuff_rotate.SetActive(false);
                m_b_buff_speed = false;

                if (inGame)
                {
                    on_buff_check();
                }
            }
        }
        else
        {
            ShowRewardedAd(1);
        }
        
    }
    public void on_buff_attack()
    {
        if (G_CLIENT_DATA.instance.g_b_buff_attack)
        {
            G_SOUND.instance.play_click_sound(0);

            if (!m_b_buff_attack)
            {
                m_obj_attackBuff_rotate.SetActive(true);
                m_obj_attackBuff_rotate2.SetActive(true);
                m_b_buff_attack = true;

                if (inGame)
                {
                    on_buff_check();
                }
            }
            else
            {
                m_obj_attackBuff_rotate.SetActive(false);
                m_obj_attackBuff_rotate2.SetActive(false);
                m_b_buff_attack = false;

                if (inGame)
                {
                    on_buff_check();
                }
            }
        }
        else
        {
            ShowRewardedAd(2);
        }
    }
    public void on_buff_check()
    {

        // If the local flag is off, the icons are hidden and each character's defence multiplier
        // returns to 1.0. If it is on and owned, the multiplier is 1.5. If it is on but not owned,
        // nothing changes. Every entry in V_GAME's character array must carry an M_CHARACTER.
        if (!m_b_buff_def)
        {
            m_obj_defBuff_rotate.SetActive(false);
            m_obj_defBuff_rotate2.SetActive(false);

            if (inGame)
            {
                for (int i = 0; i < V_GAME.instance.m_obj_chars.Length; i++)
                {
                    V_GAME.instance.m_obj_chars[i].transform.GetComponent<M_CHARACTER>().m_f_defBuff = 1.0f;
                }
            }

        }
        else if (G_CLIENT_DATA.instance.g_b_buff_def)
        {
            m_obj_defBuff_rotate.SetActive(true);
            m_obj_defBuff_rotate2.SetActive(true);

            if (inGame)
            {
                for (int i = 0; i < V_GAME.instance.m_obj_chars.Length; i++)
                {
                    V_GAME.instance.m_obj_chars[i].transform.GetComponent<M_CHARACTER>().m_f_defBuff = 1.5f;
                }
            }
        }

        if (!m_b_buff_speed)
        {
            m_obj_speedBuff_rotate.SetActive(false);
            m_obj_speedBuff_rotate2.SetActive(false);

            // Speed works through the global Time.timeScale, so it applies in and out of a game.
            // At 2.0, game time runs twice as fast.
            Time.timeScale = 1.0f;
        }
        else if (G_CLIENT_DATA.instance.g_b_buff_speed)
        {
            m_obj_speedBuff_rotate.SetActive(true);
            m_obj_speedBuff_rotate2.SetActive(true);

            Time.timeScale = 2.0f;
        }

        if (!m_b_buff_attack)
        {
            m_obj_attackBuff_rotate.SetActive(false);
            m_obj_attackBuff_rotate2.SetActive(false);

            if (inGame)
            {
                for (int i = 0; i < V_GAME.instance.m_obj_chars.Length; i++)
                {
                    V_GAME.instance.m_obj_chars[i].transform.GetComponent<M_CHARACTER>().m_f_powerBuff = 1.0f;
                }
            }

        }
        else if (G_CLIENT_DATA.instance.g_b_buff_attack)
        {
            m_obj_attackBuff_rotate.SetActive(true);
            m_obj_attackBuff_rotate2.SetActive(true);

            if (inGame)
            {
                for (int i = 0; i < V_GAME.instance.m_obj_chars.Length; i++)
                {
                    // The attack buff multiplies each character's power by 1.2. Turning it off
                    // restores 1.0 in the branch above.
                    V_GAME.instance.m_obj_chars[i].transform.GetComponent<M_CHARACTER>().m_f_powerBuff = 1.2f;
                }
            }
        }
    }
}
