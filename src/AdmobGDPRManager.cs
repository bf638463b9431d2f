/*
 * Shows a consent form on first run, stores the player's answer in PlayerPrefs, then swaps to the
 * main UI and asks AdBanner to show a banner. Start branches on the stored flag: when it is set,
 * the form is skipped and the banner follows after half a second. When it is not, the form stays
 * up until OnYes or OnNO records a choice, shows the banner and swaps the panels.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class AdmobGDPRManager : MonoBehaviour
{
    public static AdmobGDPRManager instance;

    public GameObject consentform;
    public GameObject mainUI;


    public string privacyLink = string.Empty;

    /// <summary>
    /// Reads 0 when the key is missing (first run) and 1 once either answer button is pressed;
    /// Start handles only these two values, so any other leaves both panels untouched. Save writes
    /// to disk at once, so the answer survives a quit.
    /// </summary>
    public static int UserConsentSet
    {
        get
        {
            return PlayerPrefs.GetInt("UserConsentSet", 0);
        }

        set
        {
            PlayerPrefs.SetInt("UserConsentSet", value);
            PlayerPrefs.Save();
        }

    }

    /// <summary>
    /// OnYes stores 0 and OnNO stores 1; nothing in this class reads it back.
    /// </summary>
    public static int UserConsentChoice
    {
        get
        {
            return PlayerPrefs.GetInt("UserConsentChoice", 0);
        }

        set
        {
            PlayerPrefs.SetInt("UserConsentChoice", value);
            PlayerPrefs.Save();
        }

    }

    public void GoToPrivacyLink()
    {
        Application.OpenURL(privacyLink);
    }
    // Start is called before the first frame update
    IEnumerator Start()
    {
        instance = this;

        if (UserConsentSet == 1) // submited
        {

            consentform.SetActive(false);
            mainUI.SetActive(true);
            yield return new WaitForSeconds(0.5f);
            ShowBanner();
        }
        else if (UserConsentSet == 0) // first time
        {

            consentform.SetActive(true);
            mainUI.SetActive(false);
        }
    }

    public void OnYes()
    {

        UserConsentSet = 1;
        UserConsentChoice = 0;
        ShowBanner();
        consentform.SetActive(false);
        mainUI.SetActive(true);

    }

    public void OnNO()
    {
        UserConsentSet = 1;
        UserConsentChoice = 1;
        ShowBanner();
        consentform.SetActive(false);
        mainUI.SetActive(true);
    }




    public void ShowInterstitial()
    {
        AdBanner.current.ShowInterstital();
    }

    /// <summary>
    /// Written by ShowBanner and HideBanner but not read in this class.
    /// </summary>
    bool is_Banner_Visible;

    public void ShowBanner()
    {
        AdBanner.current.ShowBanner();
        is_Banner_Visible = true;
    }
    public void HideBanner()
    {
        AdBanner.current.HideBanner();
        is_Banner_Visible = false;
    }

}
