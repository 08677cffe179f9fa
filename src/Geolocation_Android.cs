/*
 * Reads the country of the device locale through Unity's Java bridge and reports it as the
 * geolocation result. Each frame, after the base Update has handled the timeout and any pending
 * result, it walks from the Unity player class to the current activity, then the application
 * context, resources, configuration and locale. The first missing link reports failure with its
 * label; otherwise getCountry goes to GeolocationSucceeded. The result is usually recorded on the
 * first frame and delivered by the base on the next.
 */
#region

using UnityEngine;

#endregion

public class Geolocation_Android : Geolocation_Base
{
    private LoadingState _loadingState;
    private WWW _geolocation;

    protected override void Start()
    {
        base.Start();
        _loadingState = LoadingState.Waiting;
    }

    protected override void Update()
    {
        base.Update();
        // The UnityPlayer class exposes the running activity through its static currentActivity
        // field.
        AndroidJavaClass playerClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");

        if (JavaObjectExists(playerClass, "Unity player class"))
        {
            AndroidJavaObject activity = playerClass.GetStatic<AndroidJavaObject>("currentActivity");

            if (JavaObjectExists(activity, "Current activity instance"))
            {
                AndroidJavaObject context = activity.Call<AndroidJavaObject>("getApplicationContext");

                if (JavaObjectExists(context, "Application context"))
                {
                    AndroidJavaObject resources = context.Call<AndroidJavaObject>("getResources");

                    if (JavaObjectExists(resources, "Get resources"))
                    {
                        AndroidJavaObject configuration = resources.Call<AndroidJavaObject>("getConfiguration");

                        if (JavaObjectExists(configuration, "Get configuration"))
                        {
                            AndroidJavaObject javaObject = configuration.Get<AndroidJavaObject>("locale");

                            if (JavaObjectExists(javaObject, "locale"))
                            {
                                // The country string is passed on unchanged; nothing here checks
                                // it.
                                string countryCode = javaObject.Call<string>("getCountry");
                                GeolocationSucceeded(countryCode);
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Both overloads report failure with the given label and return false on null, which stops the
    /// caller's chain at that step.
    /// </summary>
    private bool JavaObjectExists(AndroidJavaClass javaClass, string debugString)
    {
        bool isOk = true;

        if (javaClass == null)
        {
            GeolocationFailed("Cannot find Java class : " + debugString);
            isOk = false;
        }

        return isOk;
    }

    private bool JavaObjectExists(AndroidJavaObject javaObject, string debugString)
    {
        bool isOk = true;
        if (javaObject == null)
        {
            isOk = false;
            GeolocationFailed("Cannot find Java object : " + debugString);
        }
        return isOk;
    }

    private enum LoadingState
    {
        Waiting,
        LoadingLocation,
        LoadingDatas,
        Loaded
    }
}
