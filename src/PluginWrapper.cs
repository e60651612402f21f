/*
 * Sets up the ad, in-app purchase, Facebook, Tapjoy and MAT SDKs at startup, and exposes wrappers
 * that game code calls through the static Instance. Results come back asynchronously. Reward-video
 * outcomes pass through the Heyzap display listener into VideoWatchedCallback, while purchase and
 * restore results go through callbacks stored on GoogleIABEventListener before each request.
 * Facebook features check the login state, and invites log in first when needed. The object
 * persists across scene loads.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;


public class PluginWrapper : MonoBehaviour 
{
    public static PluginWrapper Instance;
    static string ENABLE_LOGGING_IOS = "TJC_OPTION_ENABLE_LOGGING";
    static string ENABLE_LOGGING_ANDROID = "enable_logging";

    void Awake()
    {
        DontDestroyOnLoad(this);
        
        // Only the first instance becomes Instance. Later copies still run DontDestroyOnLoad and
        // their own Start.
        if (Instance == null)
        {
            Instance = this;
        }
    }

    /// <summary>
    /// These IDs are queried at startup and again on every restore.
    /// </summary>
    public string[] ProductIds = new string[7] { "theme_1", "theme_2", "theme_3", "theme_4", "theme_5", "theme_6", "theme_7" };
    public Dictionary<string, string> LocalizedPriceList = new Dictionary<string, string>();
    public static bool localizedPriceInfoReceived = false;

    public delegate void SimpleBooleanMethod(bool success);
    /// <summary>
    /// Set by ShowRewardVideo and called from the Heyzap listener with the video outcome.
    /// </summary>
    public SimpleBooleanMethod VideoWatchedCallback;

    string permission = string.Empty;

            void Start()
            {
                //set up the Ads
                Heyzap.HeyzapAds.Start("YOUR_HEYZAP_PUBLISHER_ID", Heyzap.HeyzapAds.FLAG_NO_OPTIONS);
                //listen to the Ads events
                Heyzap.HZIncentivizedAd.AdDisplayListener listener = delegate (string adState, string adTag) {
                    // Every ad state except the two incentivized results is ignored.
                    if (adState.Equals("show")) { }
                    if (adState.Equals("hide")) { }
                    if (adState.Equals("click")) { }
                    if (adState.Equals("failed")) { }
                    if (adState.Equals("available")) { }
                    if (adState.Equals("fetch_failed")) { }
                    if (adState.Equals("audio_starting")) { }
                    if (adState.Equals("audio_finished")) { }
                    // A completed video reports true and an incomplete one reports false, so the
                    // caller can decide whether to grant the reward.
                    if (adState.Equals("incentivized_result_complete"))
                    {
                        VideoWatchedCallback(true);
                    }
                    if (adState.Equals("incentivized_result_incomplete"))
                    {
                        VideoWatchedCallback(false);
                    }
                };

                Heyzap.HZIncentivizedAd.SetDisplayListener(listener);
                //Load the Ads
                if (Application.internetReachability != NetworkReachability.NotReachable)
                {
                    Heyzap.HZIncentivizedAd.Fetch();
                    Heyzap.HZInterstitialAd.Fetch();                
                }
                
                // The billing plugin is initialised before the inventory query that follows.
                Prime31.GoogleIAB.init("YOUR_GOOGLE_IAB_PUBLIC_KEY");
                RequestProductDetail(ProductIds);

                //invoke the fb init during the callback
                if (!FB.IsInitialized)
                {
                    // CallFBInit also handles the initialised case by only activating the app.
                    CallFBInit();
                }

                //initiliaze the tapjoyplugin
                if (Application.platform == RuntimePlatform.Android)
                {
                    // The current thread is attached to the JVM before the Android-side plugin
                    // calls that follow.
                    AndroidJNI.AttachCurrentThread();
                }

                // Only Android and iOS get a connect request. Each gets its own logging key, and
                // other platforms skip Tapjoy entirely.
                var connectFlags = new Dictionary<string, object>();

                //set the log entries to show-up on the console
                if (Application.platform == RuntimePlatform.Android)
                {
                    connectFlags.Add(ENABLE_LOGGING_ANDROID, true);
                    TapjoyPlugin.RequestTapjoyConnect("YOUR_TAPJOY_ANDROID_APP_ID", "YOUR_TAPJOY_ANDROID_SECRET_KEY", connectFlags);
                }
                else if (Application.platform == RuntimePlatform.IPhonePlayer)
                {
                    connectFlags.Add(ENABLE_LOGGING_IOS, true);
                    connectFlags.Add("TJC_OPTION_COLLECT_MAC_ADDRESS", "1");
                    TapjoyPlugin.RequestTapjoyConnect("YOUR_TAPJOY_IOS_APP_ID", "YOUR_TAPJOY_IOS_SECRET_KEY", connectFlags);
                }

                // Initializing is MAT
                MATSDK.MATBinding.Init("YOUR_MAT_ADVERTISER_ID", "YOUR_MAT_CONVERSION_KEY");
                MATSDK.MATBinding.MeasureSession(); //Measure Session
            }

            public void RequestProductDetail(string[] Ids)
            {
                Prime31.GoogleIAB.queryInventory(Ids);
            }

            #region Public Callback

            /// <summary>
            /// A restore stores the callback and re-queries the inventory. The result arrives later
            /// through the event listener, not from this method.
            /// </summary>
            public void PurchaseRestore(Prime31.GoogleIABEventListener.simpleBooleanMethod callback)
            {
                Prime31.GoogleIABEventListener.RestorePurchaseCallback = callback;
                RequestProductDetail(ProductIds);
            }

            /// <summary>
            /// TransactionDetail is cleared before each purchase, so the listener does not expose
            /// details left from a previous transaction.
            /// </summary>
            public void PurchaseProduct(string productId, Prime31.GoogleIABEventListener.simpleBooleanMethod callback)
            {
                Debug.Log("preparing to purchase product: " + productId);
                Prime31.GoogleIABEventListener.IAPcallback = callback;
                Prime31.GoogleIABEventListener.TransactionDetail = null;
                Prime31.GoogleIAB.purchaseProduct(productId);
            }

            #endregion

            //check to see whether the IAP event is available
            public bool CheckIsIAPAvailable()
            {
                return Prime31.GoogleIABEventListener.isGoogleIABAvaliable;
            }

            //to check whether the reward video from the heyzap  is available
            public bool IsRewardVideoAvaliable()
            {
                return Heyzap.HZIncentivizedAd.IsAvailable();
            }

            public void ShowInterstitialAd()
            {
                Heyzap.HZInterstitialAd.Show();
            }

            #region Public Actions

            /// <summary>
            /// Each call replaces the stored callback, so only the most recent caller receives the
            /// outcome.
            /// </summary>
            public void ShowRewardVideo(SimpleBooleanMethod callback)
            {
                VideoWatchedCallback = callback;
                Heyzap.HZIncentivizedAd.Show();
            }

            #endregion

    #region Facebook
    /// <summary>
    /// When the SDK is already initialised it only logs an app activation; otherwise activation
    /// happens in OnInitComplete.
    /// </summary>
    void CallFBInit()
            {
                if (FB.IsInitialized)
                {
                    FB.ActivateApp();
                }
                else
                {
                    FB.Init(OnInitComplete, OnHideUnity);
                }
            }

            void OnInitComplete()
            {
                FB.ActivateApp();

                if (FB.IsLoggedIn)
                {
                    Debug.Log("FB in Login");
                }
            }

            void OnHideUnity(bool isGameShown)
            {
                Debug.Log("Is game showing? " + isGameShown);
            }

            public void Login()
            {
                FB.Login(permission, LoginCallback);
            }

            public void Login(FacebookDelegate callback)
            {
                FB.Login(permission, callback);
            }

            /// <summary>
            /// The error is checked first. A missing login without an error is treated as the
            /// player cancelling.
            /// </summary>
            void LoginCallback(FBResult result)
            {
                if (result.Error != null)
                    Debug.Log("Error Response:\n" + result.Error);
                else if (!FB.IsLoggedIn)
                    Debug.Log("Login cancelled by Player");
                else
                    Debug.Log("Login was successful!");
            }

            /// <summary>
            /// Does nothing when the player is not logged in.
            /// </summary>
            public void PublishScreenshot()
            {
                if (FB.IsLoggedIn)
                {
                    StartCoroutine(TakeScreenshot());
                }
            }

            IEnumerator TakeScreenshot()
            {
                // Waiting for the end of the frame ensures rendering is finished before ReadPixels
                // copies the screen.
                yield return new WaitForEndOfFrame();
                int width = Screen.width;
                int height = Screen.height;
                // RGB24 with no mipmaps, at full screen size.
                Texture2D tex = new Texture2D(width, height, TextureFormat.RGB24, false);
                // Read screen contents into the texture
                tex.ReadPixels(new Rect(0, 0, width, height), 0, 0);
                // Apply commits the read pixels to the texture before encoding.
                tex.Apply();
                byte[] screenshot = tex.EncodeToPNG();
                // The texture is destroyed once its PNG bytes are taken, so each screenshot does
                // not leave a full-screen texture behind.
                Destroy(tex);
                var wwwForm = new WWWForm();
                wwwForm.AddBinaryData("image", screenshot, "Musici.png");
                wwwForm.AddField("message", string.Empty);
                FB.API("me/photos", Facebook.HttpMethod.POST, ScreenShotCallback, wwwForm);

            }

            void ScreenShotCallback(FBResult result)
            {
                // Checks the error first, then text, then texture. The first one present decides
                // what is logged.
                if (!string.IsNullOrEmpty(result.Error))
                    Debug.Log("Error Response:\n" + result.Error);
                else if (!string.IsNullOrEmpty(result.Text))
                    Debug.Log("Success Response:\n" + result.Text);
                else if (result.Texture != null)
                    Debug.Log("Success Response: texture\n");
                else
                    Debug.Log("Empty Response\n");
            }

            /// <summary>
            /// When logged out, it logs in and calls itself again only after a successful login. An
            /// error or a cancel ends the chain, so it cannot loop.
            /// </summary>
            public void InviteFriends()
            {
                if (FB.IsLoggedIn)
                {
                    string message = "Play Together.";
                    List<object> filters = new List<object>();
                    // The request list is limited to friends who do not use the app yet.
                    filters.Add("app_non_users");
                    FB.AppRequest(message, null, filters, null, 15, string.Empty, "Invite Friends", InviteCallback);
                }
                else
                {
                    Login(delegate (FBResult result)
                         {
                             if (result.Error != null)
                                 Debug.Log("Error Response:\n" + result.Error);
                             else if (!FB.IsLoggedIn)
                                 Debug.Log("Login cancelled by Player");
                             else
                                 InviteFriends();
                         });
                }
            }

            void InviteCallback(FBResult result)
            {
                Debug.Log(result.Text);
            }
            #endregion

            #region more button
            /// <summary>
            /// These three buttons pass a fixed URI to the operating system; what opens depends on
            /// the handler installed on the device.
            /// </summary>
            public void ShowCustomerSupport()
            {
                Application.OpenURL("mailto:support@gamestudio.example");
            }

            public void ShowPrivacyPolicy()
            {
                Application.OpenURL("http://policy.gamestudio.example/privacy-policy/");
            }

            public void ShowMoreApps()
            {
                Application.OpenURL("market://search?q=pub:Sample+Studio");
            }

            #endregion     
}
