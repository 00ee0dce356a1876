/*
 * Freezes game time on load and waits for the GET_ACCOUNTS permission before play resumes. If the
 * permission is missing, it shows a rationale dialog with text chosen by region, and the dialog's
 * OK button starts the system permission request. A grant restores the time scale and enables the
 * button. A denial leaves the time scale at zero.
 */
using SA.Common.Pattern;
using System;
using UnityEngine;
using UnityEngine.UI;

public class TestRationaleDialogExample : MonoBehaviour
{

    private const string READ_CONTACTS = "android.permission.GET_ACCOUNTS";
    [SerializeField]
    private Canvas mainCanvas;
    [SerializeField]
    private GameObject rationaleDialogPrefab;

    public UIButton button;

    private void Awake()
    {
        // Time is frozen before the check. If the permission is already granted,
        // TestRequestPermission restores it within this same Awake.
        Time.timeScale = 0;
        TestRequestPermission();

    }
    public void TestRequestPermission()
    {
        if (!CALRIVAN.PermissionManager.IsPermissionGranted(READ_CONTACTS))
        {
            ShowRationaleDialog(RequestPermission);
        }
        else
        {
            button.enabled=true;
            Time.timeScale = 1;
        }
    }

    private void ShowRationaleDialog(Action onOkPressed)
    {
        GameObject rationaleDialogObject = Instantiate(rationaleDialogPrefab, mainCanvas.transform);
        ExampleRationaleDialog rationaleDialog = rationaleDialogObject.GetComponent<ExampleRationaleDialog>();
        // A region other than CN, KR or EN keeps the prefab's default text. GetRegion is called
        // again for each comparison.
        if (PreciseLocale.GetRegion() == "CN")
        {

            rationaleDialog.text.text = "如果您没有权限，则无法玩游戏。";

        }
        else if (PreciseLocale.GetRegion() == "KR")
        {
            rationaleDialog.text.text = "로그인을 위해 주소록 권한이 필요합니다.\n\n 권한을 거절할 경우 게임이 종료됩니다.";
        }
        else if (PreciseLocale.GetRegion() == "EN")
        {

            rationaleDialog.text.text = "We need to Contacts Permission for Login.\n\nIf you deny permission, you can not play games.";
        }

        
        // The OK callback is RequestPermission, so the system prompt appears only after the player
        // accepts this dialog.
        rationaleDialog.SetOkCallback(onOkPressed);
    }

    private void RequestPermission()
    {
        CALRIVAN.PermissionManager.RequestPermission(READ_CONTACTS, OnPermissionGranted, OnPermissionDenied);
    }

    private void OnPermissionGranted(string grantedPermission)
    {
        Time.timeScale = 1;
        button.enabled = true;
    }

    private void OnPermissionDenied(string deniedPermission)
    {
    }

}
