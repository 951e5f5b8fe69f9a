/*
 * Bridges Unity code to an Android ad object reached through the current Unity activity. The
 * static constructor looks that object up once. Every public method then checks for Android and
 * forwards a method name and its arguments through CallAndroid or CallAndroidWithReturn. Those two
 * skip the call and log a warning when the object was not found. Logging is gated by a flag that
 * SetDebug sets, so nothing is logged until it is turned on.
 */
using UnityEngine;

public class GoogleAdMobBinding
{
    private const string CLASS_NAME = "GoogleAdMobBinding::";

    /// <summary>
    /// Gravity values are bit flags meant to be OR-ed together before passing to Position; for
    /// example TOP | LEFT is 48 | 3 = 51.
    /// </summary>
    public const int GRAVITY_BOTTOM    = 80;
    public const int GRAVITY_CENTER    = 17;
    public const int GRAVITY_CENTER_HORIZONTAL    = 1;
    public const int GRAVITY_CENTER_VERTICAL    = 16;
    public const int GRAVITY_LEFT    = 3;
    public const int GRAVITY_NO_GRAVITY    = 0;
    public const int GRAVITY_RIGHT    = 5;
    public const int GRAVITY_TOP    = 48;
    /// <summary>
    /// Equals GRAVITY_TOP | GRAVITY_CENTER_HORIZONTAL, that is 48 | 1 = 49.
    /// </summary>
    public const int GRAVITY_DEFAULT = 49;

    /// <summary>
    /// Stays null off Android or when the activity field is null, in which case each forwarded call
    /// only logs a warning.
    /// </summary>
    private static AndroidJavaObject mAdMobPlugin = null;
    private static bool mDebug = false;

    /**
     * 
	 * Note: We require AndroidManifest to set the mAdMob variable 
     * as a global accessible context variable to your Unity application.
     * 
	 */
    static GoogleAdMobBinding()
	{
        // On other platforms the plugin is left null, and the public methods also check the
        // platform, so they do nothing there.
        if (Application.platform != RuntimePlatform.Android) {
            return;
        }

        using( var unityClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer") )
        {
            if( unityClass != null )
            {
                using(var unityPlayerActivity = unityClass.GetStatic<AndroidJavaObject>("currentActivity"))
                {
                    if( unityPlayerActivity != null )
                    {
                        // Reads the instance field named mAdMob from the running activity as an
                        // object handle.
                        mAdMobPlugin = unityPlayerActivity.Get<AndroidJavaObject>("mAdMob");
                        if( mAdMobPlugin == null )
                            Debug.LogWarning( "AndroidGamePlugin could not be found - have you updated your AndroidManifest file as required?" );
                    }
                }
            }
        }
	}

	/**
	 * Enable/Disable Google AdMob SDK DEBUG mode.
	 */
    public static void SetDebug(bool debug)
    {
        // The flag is set before forwarding, so turning debug on also logs this SetDebug call
        // itself.
        mDebug = debug;
        if (Application.platform == RuntimePlatform.Android) {
            CallAndroid("SetDebug", debug);
        }
    }

    /**
     * Destory AdView
     */
    public static void Destory()
    {
        if (Application.platform == RuntimePlatform.Android) {
            CallAndroid("Destroy");
        }
    }

	/**
	 * Whether Ad is ready or not
	 */
	public static bool IsReady()
	{
		if (Application.platform == RuntimePlatform.Android) {
			// Returns false both off Android and when the plugin is null, so false alone does not
			// tell "not ready" apart from "no plugin".
			return CallAndroidWithReturn <bool>("isReady", false);
		}
		return false;
	}

    /**
     * Whether refreshing Ad or not
     */
    public static bool IsRefreshing()
    {
        if (Application.platform == RuntimePlatform.Android) {
            return CallAndroidWithReturn <bool>("isRefreshing", false);
        }
        return false;
    }

	/**
	 * Stop loading Ad.
	 */
	public static void StopLoading()
	{
        if (Application.platform == RuntimePlatform.Android) {
            CallAndroid("StopLoading");
        }
	}

    /**
     * Request Test Ad.
     */
    public static void TestAdRequest()
    {
        if (Application.platform == RuntimePlatform.Android) {
            CallAndroid("TestAdRequest");
        }
    }

    /**
     * Request Normal Ad
     */
    public static void AdRequest()
    {
        if (Application.platform == RuntimePlatform.Android) {
            CallAndroid("AdRequest");
        }
    }

	/**
	 * Specified a device that is automatically make into test device.
	 */
	public static void AddTestDevice(string deviceId)
	{
        if (Application.platform == RuntimePlatform.Android) {
            CallAndroid("AddTestDevice", deviceId);
        }
	}

	/**
	 * Enable Ads.
     * Show AdView 
	 */
	public static void EnableAds()
	{
        if (Application.platform == RuntimePlatform.Android) {
            CallAndroid("EnableAds");
        }
	}

	/**
	 * Disable Ads.
     * Hide AdView
	 */
	public static void DisableAds()
	{
        if (Application.platform == RuntimePlatform.Android) {
            CallAndroid("DisableAds");
        }
	}

	/**
	 * Set AdView position by gravity.
     */
	public static void Position(int gravity)
	{
        if (Application.platform == RuntimePlatform.Android) {
            // The gravity integer is passed through unchanged, with no check against the constants
            // above.
            CallAndroid("SetPosition", gravity);
        }
	}

    private static void Log(string functionName, params object[] args)
    {
        if( mDebug == false )
            return;

        // Builds "value(Type)" items joined by commas; Position(51) logs
        // "GoogleAdMobBinding::SetPosition with arguments [51(System.Int32)]."
        string arguments = string.Empty;
        
        for(int index = 0; index < args.Length; ++index)
        {
            arguments += args[index] + "(" + args[index].GetType() + ")";
            
            if( index != args.Length - 1 )
                arguments += ",";
        }

        Debug.Log(CLASS_NAME + functionName + " with arguments [" + arguments + "].");
    }

    private static void LogWarning(string functionName, string warning)
    {        
        // Warnings about a missing plugin are silent too unless debug is on.
        if( mDebug == false )
            return;
            
        Debug.LogWarning(CLASS_NAME + functionName + " - " + warning);
    }

    private static void CallAndroid(string functionName, params object[] args)
    {
        if( mAdMobPlugin != null )
        {
            Log(functionName , args);
            // AndroidJavaObject.Call picks the Java method from the argument types, so they must
            // match the Java signature.
            mAdMobPlugin.Call(functionName , args);
        }
        else
        {
            LogWarning(functionName, "Failed because Google AdMob Plugin is null!");
        }
    }

    private static T CallAndroidWithReturn<T>(string functionName, T defaultValue, params object[] args)
    {
        if( mAdMobPlugin != null )
        {
            Log(functionName , args);
            // defaultValue is returned only when the plugin is null; exceptions thrown by the call
            // are not caught here.
            return mAdMobPlugin.Call <T>(functionName , args);
        }
        else
        {
            LogWarning(functionName, "Failed because Google AdMob Plugin is null!");
                return defaultValue;
        }
    }
}
