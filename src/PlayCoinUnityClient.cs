/*
 * Wraps a Java-side SDK object. Each public method forwards to that object by its Java method
 * name, and most return whatever the Java side returns. The private handlers receive strings,
 * split the pipe-separated ones into typed values and pass them to callbacks stored by the setOn…
 * and request methods. Awake destroys the hosting GameObject as soon as it loads. LogInSuccess
 * loads scene 1 and then asks for a voucher check. CheckVoucher sets isVoucher when a voucher is
 * available.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

public class PlayCoinUnityClient : MonoBehaviour
{
    public enum Status
    {
        Playing,
        Stop
    }

    public static PlayCoinUnityClient instance;

    /// <summary>
    /// This flag only gates debugLog output on the Unity side. setVerbose also forwards the flag to
    /// the Java object.
    /// </summary>
    private bool verbose_ = true;  // turn on logging utility.
    private Action<string> onSignInSucceeded_;
    private Action<bool, bool, string> onVoucherChecked_;
    private Action onSignInModalClosed_;
    private Action<bool, int> onInitialDataResponsed_;
    private Action<string> sdkLogListener_;

    [HideInInspector]
    public bool isVoucher = false;

    private AndroidJavaObject playCoinJavaObject_;

    void Awake()
    {
        Destroy(gameObject);
    }

    public void Init()
    {
    }

    void LogInSuccess(string email)
    {
        // LoadScene by index finishes loading in the next frame, so checkVoucher runs while the
        // current scene is still active.
        SceneManager.LoadScene(1);
        checkVoucher();
    }
    void CloseModal()
    {

    }
    void CheckVoucher(bool needsVoucherFlow,bool voucherAvailable,string missingVoucherAppId)
    {
        if (voucherAvailable)
        {
            isVoucher = true;
        }
    }
    void Destroy()
    {

    }
    public void setAppInfo(string appId, string appVersion)
    {
        playCoinJavaObject_.Call("setAppInfo", new object[] { appId, appVersion });
    }

    public bool start()
    {
        return playCoinJavaObject_.Call<bool>("start");
    }

    public void prepare()
    {
        playCoinJavaObject_.Call("prepare");
    }

    public void prepareWithCredential(string email, string password)
    {
        playCoinJavaObject_.Call("prepareWithCredential", email, password);
    }

    public bool finish()
    {
        return playCoinJavaObject_.Call<bool>("finish");
    }

    public void showAboutPopup()
    {
        playCoinJavaObject_.Call("showAboutPopup");
    }

    /// <summary>
    /// When no credentials are passed, empty strings go through. The Java method called is the
    /// Unity-specific login popup, not one named showLoginPopup.
    /// </summary>
    public void showLoginPopup(string email = "", string password = "")
    {
        playCoinJavaObject_.Call("showLoginPopupForUnity", email, password);
    }

    public void signIn(string email, string password)
    {
        // The bool the Java side returns is discarded, so callers cannot see whether sign-in was
        // accepted.
        playCoinJavaObject_.Call<bool>("signIn", new object[] { email, password });
    }

    public void signUp(string email, string password)
    {
        playCoinJavaObject_.Call("signUp", new object[] { email, password });
    }

    public void setVerbose(bool isVerbose)
    {
        verbose_ = isVerbose;
        playCoinJavaObject_.Call("setVerbose", isVerbose);
    }

    public void setLogListener(Action<string> listener)
    {
        sdkLogListener_ = listener;
        playCoinJavaObject_.Call("enableListenLogs");
    }

    public bool checkVoucher()
    {
        return playCoinJavaObject_.Call<bool>("sendVoucherCheckForUnity");
    }

    public bool startStage()
    {
        return playCoinJavaObject_.Call<bool>("startStage");
    }

    public bool finishStage()
    {
        return playCoinJavaObject_.Call<bool>("finishStage");
    }

    public void openBuyPage()
    {
        playCoinJavaObject_.Call("openBuyUrl");
    }

    public bool changeStatus(Status status)
    {
        // The status is sent by enum name, "Playing" or "Stop". getStatus parses the name back,
        // and Enum.Parse throws if the Java side returns any other text.
        return playCoinJavaObject_.Call<bool>("changeStatusByName", new object[] { status.ToString() });
    }

    public Status getStatus()
    {
        return (Status)System.Enum.Parse(typeof(Status), playCoinJavaObject_.Call<string>("getStatusByName"));
    }

    public void stop()
    {
        playCoinJavaObject_.Call("stop");
    }

    public void _dev_setToken(string token)
    {
        playCoinJavaObject_.Call("_dev_setToken", new object[] { token });
    }

    public string _dev_getToken()
    {
        return playCoinJavaObject_.Call<string>("_dev_getToken");
    }

    public void _dev_requestInitialConfigs(Action<bool, int> callback)
    {
        onInitialDataResponsed_ = callback;
        // The callback is stored before the request, so it is in place when onInitialDataResponse
        // fires. A later request replaces the earlier callback.
        playCoinJavaObject_.Call("_dev_initialData");
    }

    public void _dev_sendStatus(string status)
    {
        playCoinJavaObject_.Call<bool>("sendPlayStatus", new object[] { status });
    }

    public void _dev_clearCredential()
    {
        playCoinJavaObject_.Call("_dev_clearCredential");
    }

    public int _dev_statusCount()
    {
        return playCoinJavaObject_.Call<int>("_dev_statusCount");
    }

    public void _dev_setAutoOkFlag(bool enabled)
    {
        playCoinJavaObject_.Call("_dev_setAutoOkFlag", new object[] { enabled });
    }

    public void _dev_setInterval(int intervalMills)
    {
        playCoinJavaObject_.Call("_dev_setInterval", new object[] { intervalMills });
    }

    public void _dev_test(string param)
    {
    }
    public string getVersion()
    {
        // This is a static call on the Java object's class, so it needs no instance state on the
        // Java side.
        return playCoinJavaObject_.CallStatic<string>("getVersion");
    }
    public void setOnSignInSucceeded(Action<string> callback)
    {
        debugLog("setOnSignInSucceeded() called");
        onSignInSucceeded_ = callback;
    }

    public void setOnVoucherChecked(Action<bool, bool, string> callback)
    {
        debugLog("setOnVoucherChecked() called");

        onVoucherChecked_ = callback;
    }

    public void setOnSignInModalClosed(Action callback)
    {
        debugLog("setOnSignInModalClosed() called");

        onSignInModalClosed_ = callback;
    }

    private void onSignInSucceeded(string email)
    {
        if (onSignInSucceeded_ != null)
        {
            onSignInSucceeded_(email);
        }
    }

    private void onVoucherChecked(string parameters)
    {
        debugLog("onVoucherChecked(" + parameters + ")");

        // For example, "1|0" gives needsVoucherFlow true, voucherAvailable false and an empty app
        // id, and "1|1|x" gives both flags true and the id "x". A string with no '|' throws at
        // index 1.
        var params_splited = parameters.Split('|');
        var needsVoucherFlow = params_splited[0] == "1";
        var voucherAvailable = params_splited[1] == "1";
        var missingVoucherAppId = params_splited.Length < 3 ? string.Empty : params_splited[2];

        if (onVoucherChecked_ != null)
        {
            onVoucherChecked_(needsVoucherFlow, voucherAvailable, missingVoucherAppId);
        }
    }

    private void onSignInModalClosed(string a)
    {
        if (onSignInModalClosed_ != null)
        {
            onSignInModalClosed_();
        }
    }

    private void onInitialDataResponse(string parameters)
    {
        // For example, "1|3" gives isReady true and status 3. A non-numeric second field makes
        // int.Parse throw before the callback is reached.
        var paramsSplited = parameters.Split('|');
        var isReady = paramsSplited[0] == "1";
        var status = int.Parse(paramsSplited[1]);

        if (onInitialDataResponsed_ != null)
        {
            onInitialDataResponsed_(isReady, status);
        }
    }

    private void onSdkLogMessage(string logMessage)
    {
        // Unlike the other handlers, this one has no null check. setLogListener must be called
        // before any log message arrives.
        sdkLogListener_(logMessage);
    }

    private void debugLog(string text)
    {
        if (!verbose_)
            return;

        Debug.Log("[Unity][playcoin-sdk] " + text);
    }
}
