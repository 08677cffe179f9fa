/*
 * Wraps the Facebook Unity SDK. Init activates the app at once if the SDK is ready, or after
 * FB.Init completes, and logs any exception as a warning. The two logging methods silently drop
 * events until the SDK reports initialization.
 */
using System;
using System.Collections.Generic;
using Facebook.Unity;
using UnityEngine;

/// <summary>
/// Facebook utlity functions - relies on the Facebook Unity SDK
/// </summary>
public static class FacebookSystem
{
    static InitDelegate InitCallback;

    public static void Init()
    {
        try
        {
            if (FB.IsInitialized)
            {
                FB.ActivateApp();
            }
            else
            {
                FB.Init(() => { FB.ActivateApp(); });
            }
        }
        catch (Exception e)
        {
            Debug.LogWarning(e);
        }
    }

    public static void LogAppEvent(string eventName)
    {
        if (FB.IsInitialized)
        {
            FB.LogAppEvent(eventName);
        }
    }

    public static void LogPurchase(float purchaseAmount, string currency, Dictionary<string, object> parameters)
    {
        if (FB.IsInitialized)
        {
            FB.LogPurchase(purchaseAmount, currency, parameters);
        }
    }
}
