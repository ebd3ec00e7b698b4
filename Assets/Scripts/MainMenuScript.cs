/*
 * Runs the main menu. On Android, Awake fetches the current activity through the Unity player
 * class. Start keeps the screen awake and hooks the four callbacks to each button's DialogButton
 * touch-down event. Update sends the Escape (back) key to the activity's exit dialog. The
 * callbacks open a store page for rating, open the privacy page, or load the Selection or Store
 * scene.
 */
using UnityEngine;

public class MainMenuScript : MonoBehaviour
{
    public GameObject rateButton;
    public GameObject privacyPolicy;
    public GameObject playButton;
    public GameObject storeButton;

    /// <summary>
    /// When true, RateButton_OnClickListener returns before opening any store page.
    /// </summary>
    private bool RateUsDisabled = false;     //After rateUs is Clicked Disable RateUs option is false now.

    AndroidJavaClass exitClass;
    AndroidJavaObject exitClassObject;

    #region life_cycle_management
    void OnApplicationQuit()
    {
        Debug.Log("   *****   Unity3D :     OnApplicationQuit()    called");
    }

    #endregion

    #region RateUs_Features

    private void SetRateUsDisabled(bool rate)
    {
        RateUsDisabled = rate;
    }
    #endregion

    #region Advertising_Features
    public void PrivacyPolicyButtonClicked(GameObject sender)
    {
        Application.OpenURL("http://studio.example/privacy/");
    }
    #endregion

    #region CSharp_default_functions

    // Use this for initialization
    void Start()
    {
        // Keeps the screen from dimming or locking while the menu is shown.
        Screen.sleepTimeout = SleepTimeout.NeverSleep;

        // Each button must carry a DialogButton, or GetComponent returns null and Start throws.
        rateButton.GetComponent<DialogButton>().TouchDown_Click_Event += RateButton_OnClickListener;
        privacyPolicy.GetComponent<DialogButton>().TouchDown_Click_Event += PrivacyPolicyButtonClicked;
        playButton.GetComponent<DialogButton>().TouchDown_Click_Event += PlayButton_OnClick;
        storeButton.GetComponent<DialogButton>().TouchDown_Click_Event += StoreButton_OnClick;
    }

    void Awake()
    {
        // The exit dialog lives in the Android activity.
        if (Application.platform == RuntimePlatform.Android)
        {
            // Awake runs before Update, so the activity handle exists before the first back press.
            // On other platforms it stays null, which is why Update checks the platform again
            // before calling it.
            exitClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            exitClassObject = exitClass.GetStatic<AndroidJavaObject>("currentActivity");
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Android's back button arrives as Escape, and GetKeyUp fires once per release rather than
        // every frame it is held.
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            if (Application.platform == RuntimePlatform.Android)
            {
                Debug.Log("Showing Exit Dialog"); 
                exitClassObject.Call("ShowExitDialog"); //to Show Dialog we call This function.
            }
        }
    }
    #endregion

    #region CALLBACKS
    public void RateButton_OnClickListener(GameObject sender)
    {
        if (RateUsDisabled)
            return;
        Debug.Log("Rate Us");
        if (Application.platform == RuntimePlatform.Android)
        {
            // Android opens the store app through the market scheme with the package name; every
            // other platform uses the App Store URL.
            Application.OpenURL("market://details?id=" + AdNetworkID_Android.PACKAGE_NAME);
        }
        else
        {
            Application.OpenURL(AdNetworkID_IOS.APP_STORE_URL);
        }
    }

    public void PlayButton_OnClick(GameObject sender)
    {
        // The scene is loaded by name, so "Selection" and "Store" must match scenes included in
        // the build.
        Application.LoadLevel("Selection");
    }

    public void StoreButton_OnClick(GameObject sender)
    {
        Application.LoadLevel("Store");
    }
    #endregion
}
