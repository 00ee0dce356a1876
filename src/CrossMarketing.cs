/*
 * Shows a cross-promotion banner loaded from a web service on every run where a launch counter
 * stored in PlayerPrefs has reached a threshold, and destroys itself otherwise. Awake checks the
 * counter, keeps a single persistent instance and picks a layout from the screen orientation.
 * Start then fetches JSON, downloads or reads a cached image, and wires the buttons. The banner
 * slides in either at once or after enough scene loads. Closing or clicking it destroys the
 * object, and OnDestroy advances the counter for the next run.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using Boomlagoon.JSON;
using DG.Tweening;


/// <summary>
/// Layout variant: SHRINK is used in portrait, EXPAND in landscape.
/// </summary>
public enum MODE
{
    SHRINK,
    EXPAND
}

public class CrossMarketing : MonoBehaviour
{

    public static CrossMarketing instance;
    MODE mode;
    /// <summary>
    /// Counts scene loads after OnSceneLoaded is subscribed; it is compared with
    /// howManyCountChangeSceneAndShow.
    /// </summary>
    int sceneChangeCount = 0;
    ImageTool imageTool;
    [Header("Shrink")]
    public GameObject shrink_object;
    public Button b_shrink_main;
    public Button b_shrink_close;

    [Header("EXPAND")]
    public GameObject expand_object;
    public Button b_expand_main;
    public Button b_expand_close;

    [Header("EDIT")]
    public float image_moving_time = 0.4f;
    public int howManyCountChangeSceneAndShow = 1;
    public int howManyCountRepeatShow = 2;

    [Space(10)]
    Button b_main;
    Button b_close;
    private string url;
    private RectTransform rectTransform;
    public bool immediatelyShow;
    public string gameId;

    int countApplicationQuit;

    private void Awake()
    {
        Application.targetFrameRate = 60;
        // Missing key defaults to 1. With howManyCountRepeatShow = 2, the first run reads 1 and is
        // destroyed, and OnDestroy saves 2. The next run reads 2, shows the banner and saves 0, so
        // the banner appears every other run.
        countApplicationQuit = PlayerPrefs.GetInt("Quit", 1);

        if (countApplicationQuit >= howManyCountRepeatShow)
        {
            countApplicationQuit = 0;
            PlayerPrefs.SetInt("Quit", 0);
            imageTool = new ImageTool();
            if (instance == null)
            {
                instance = this;
                DontDestroyOnLoad(this);
            }
            else if (instance != this)
            {
                Destroy(gameObject);
            }

            // A square screen falls to SHRINK.
            if (Screen.width > Screen.height)
            {
                mode = MODE.EXPAND;
            }
            else
            {
                mode = MODE.SHRINK;
            }
            // Must run before Start, because LoadCrossMarketingInfo uses b_main and MovingImage
            // uses rectTransform.
            SettingMode();
        }
        else
        {
            Destroy(gameObject);
        }

    }

    private void OnDestroy()
    {
        SceneManager.sceneLoaded -= OnSceneLoaded;
        // The prefix increment stores the incremented value.
        PlayerPrefs.SetInt("Quit", countApplicationQuit += 1);
    }

    IEnumerator Start()
    {
        yield return StartCoroutine(LoadCrossMarketingInfo());
    }

    IEnumerator LoadCrossMarketingInfo()
    {
        // cross 로 정보를 불러옴
        string urlStr = "http://cdn.promo.example/cross/ad.php?store=1&name=" + gameId + "&ct=82";

        using WWW www = new WWW(urlStr);
        yield return www;

        if (string.IsNullOrEmpty(www.error))
        {
            // jsonData 파싱후 이미지 데이터를 wwww에서 다운
            var jsonData = JSONObject.Parse(www.text);

            // A missing or empty ErrorCode takes the final else and destroys the banner.
            string errorcode = jsonData == null ? null : jsonData.GetString("ErrorCode");
            if (!string.IsNullOrEmpty(errorcode))
            {
                if (errorcode.Equals("1"))
                {
                    yield return StartCoroutine(LoadImage(b_main.GetComponent<RawImage>(), jsonData.GetString("Image")));
                    url = jsonData.GetString("LINK");
                    SettingListener();

                    if (immediatelyShow)
                    {
                        StartCoroutine(MovingImage());
                    }
                    else
                    {
                        // Defers showing until OnSceneLoaded has counted enough loads.
                        SceneManager.sceneLoaded += OnSceneLoaded;
                    }
                }
                else if (errorcode.Equals("0"))
                {
                    Debug.LogWarning("송출하지 않도록 설정됨");
                    Destroy(gameObject);
                }
                else
                {
                    Debug.LogError("잘못된 파라미터 (해당 게임 정보가 존재하지 않음");
                    Destroy(gameObject);
                }
            }
            else
            {
                Destroy(gameObject);
            }
        }
        yield return null;
    }

    void OnSceneLoaded(Scene scene, LoadSceneMode mode)
    {
        sceneChangeCount += 1;

        // Once the threshold is reached, every later load also passes this check and starts
        // MovingImage again.
        if (sceneChangeCount >= howManyCountChangeSceneAndShow)
        {
            StartCoroutine(MovingImage());
        }
    }

    IEnumerator MovingImage()
    {
        if (mode == MODE.EXPAND)
        {
            expand_object.SetActive(true);
            shrink_object.SetActive(false);
        }
        else
        {
            expand_object.SetActive(false);
            shrink_object.SetActive(true);
        }

        // Slides the chosen button to anchored x = 0 with an overshooting ease.
        rectTransform.DOAnchorPosX(0, image_moving_time).SetEase(Ease.OutBack);
        yield return null;
    }

    IEnumerator LoadImage(RawImage ri, string url)
    {
        string[] temp = url.Split('/');
        // Uses the fourth '/'-separated segment as the cache file name. For "/a/b/c.png" the parts
        // are "", "a", "b" and "c.png", so the name is "c.png".
        string cacheName = temp.Length > 3 ? temp[3] : null;
        bool cacheable = IsValidCacheName(cacheName);
        // A cached texture skips the download.
        if (cacheable && imageTool.IsCacheExist(cacheName))
        {
            ri.texture = imageTool.LoadTextureFromCache(cacheName);
        }
        else
        {
            string urlStr = "http://cdn.promo.example/cross/admin" + url;
            using WWW www = new WWW(urlStr.Replace("\\", string.Empty));
            yield return www;

            if (string.IsNullOrEmpty(www.error))
            {
                ri.texture = www.texture;
                if (cacheable)
                {
                    imageTool.SaveTexture(cacheName, www.texture);
                }
            }
            else
            {
                Destroy(gameObject);
            }
        }

        // Sizes the RawImage to its texture in both the cached and the downloaded path.
        ri.SetNativeSize();
    }

    /// <summary>
    /// Accepts a name only if it is a single plain file name: not empty, not "." or "..", with no
    /// invalid file-name characters and no path separators.
    /// </summary>
    private static bool IsValidCacheName(string name)
    {
        if (string.IsNullOrEmpty(name) || name == "." || name == "..")
        {
            return false;
        }
        if (name.IndexOfAny(System.IO.Path.GetInvalidFileNameChars()) >= 0)
        {
            return false;
        }
        return name.IndexOf('\\') < 0 && name.IndexOf('/') < 0;
    }

    void SettingMode()
    {
        if (mode == MODE.EXPAND)
        {
            b_main = b_expand_main;
            b_close = b_expand_close;
            rectTransform = b_expand_main.GetComponent<RectTransform>();
        }
        else
        {
            b_main = b_shrink_main;
            b_close = b_shrink_close;
            rectTransform = b_shrink_main.GetComponent<RectTransform>();
        }
    }

    void SettingListener()
    {
        b_main.onClick.AddListener(B_URL);
        b_close.onClick.AddListener(B_Close);
    }

    private void B_Close()
    {
        // Slides the banner back to x = -1440 and destroys the object only after the tween
        // finishes.
        rectTransform.DOAnchorPosX(-1440, image_moving_time).SetEase(Ease.InBack)
            .OnComplete(
                () =>
                {
                    Destroy(gameObject);
                }
            );
    }

    private void B_URL()
    {
        // The LINK value from the JSON is appended as the store listing id.
        Application.OpenURL("market://details?id=" + url);
        Destroy(gameObject);

    }
}
