/*
 * Shows a rate prompt until the user chooses to rate. The need_ask flag is stored in PlayerPrefs
 * and defaults to 1 on first run, and AskRate displays the dialog only while it is set.
 */
using UnityEngine;

public class RateMeDialog : MonoBehaviour 
{
    public static RateMeDialog Instance;
    public GameObject dialog;

    public string package_name;

    bool enable;
    bool need_ask;

    string ask_key = "need_ask";

    private void Awake()
    {
        Instance = this;
    }

    private void Start()
    {
        Init();
    }

    public void Init()
    {
        enable = false;
        dialog.SetActive(false);

        if (PlayerPrefs.HasKey(ask_key))
        {
            need_ask = PlayerPrefs.GetInt(ask_key) == 1;
        }
        else
        {
            need_ask = true;
            // Stores the default so later launches read the saved value.
            PlayerPrefs.SetInt(ask_key, need_ask ? 1 : 0);
        }
    }

    public bool IsEnabled()
    {
        return enable;
    }

    public void EnableDialog(bool _enable)
    {
        enable = _enable;
        dialog.SetActive(enable);
    }

    public void AskRate()
    {
        EnableDialog(need_ask);
    }

    /// <summary>
    /// Hides the dialog without clearing the flag, so the next AskRate shows it again.
    /// </summary>
    public void RateLater()
    {
        EnableDialog(false);
    }

    public void RateNow()
    {
        // Clearing and storing the flag before opening the store means AskRate never shows the
        // dialog again.
        need_ask = false;
        PlayerPrefs.SetInt(ask_key, need_ask?1:0);
        Application.OpenURL("market://details?id=" + package_name);
        EnableDialog(false);
    }

    /// <summary>
    /// Opens the store page but leaves the flag unchanged, so later AskRate calls still prompt.
    /// </summary>
    public void GoToRate()
    {
        Application.OpenURL("market://details?id=" + package_name);
        EnableDialog(false);
    }
}
