/*
 * Base component for platform geolocation: a subclass reports with GeolocationSucceeded or
 * GeolocationFailed, and the base Update hands the outcome to every result callback and then
 * destroys its GameObject. Init must be called after creation. The first call stores the success
 * and failure callbacks and moves the state from Initializing to Updating; later calls only add
 * result callbacks. Each result callback goes to the success callback together with the country
 * code, or to the failure callback. A five-second timer set in Start forces failure if nothing is
 * reported.
 */
#region

using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;

#endregion

public abstract class Geolocation_Base : MonoBehaviour
{
    /// <summary>
    /// Seconds left before the timeout; Update lowers it by the frame time.
    /// </summary>
    protected float _loadingTimeout;
    private string _countryCode;
    protected ProcessState _processState;
    /// <summary>
    /// Receives a result callback and the country code, and decides what PlayerLocation that
    /// receiver gets.
    /// </summary>
    private Action<Action<PlayerLocation>, string> _successCallback;
    private Action<Action<PlayerLocation>> _failureCallback;
    private List<Action<PlayerLocation>> _resultCallbacks = new List<Action<PlayerLocation>>();

    public void Init(Action<Action<PlayerLocation>, string> successCallback,
        Action<Action<PlayerLocation>> failureCallback,
        Action<PlayerLocation> resultCallback)
    {
        // A second Init keeps the first pair of callbacks and only adds its result callback.
        if (_processState == ProcessState.Initializing)
        {
            _successCallback = successCallback;
            _failureCallback = failureCallback;
            _processState = ProcessState.Updating;
        }
        AddResultCallback(resultCallback);
    }

    public void AddResultCallback(Action<PlayerLocation> resultCallback)
    {
        // Delegate equality compares target and method, so the same receiver added twice is called
        // only once.
        if (!_resultCallbacks.Contains(resultCallback))
        {
            _resultCallbacks.Add(resultCallback);
        }
    }

    protected virtual void Start()
    {
        Debug.Log("Starting geolocation");
        _loadingTimeout = 5.0f;
    }

    protected virtual void Update()
    {
        _loadingTimeout -= Time.deltaTime;

        // This check runs before the state check below. On the frame the timer runs out, failure
        // is what gets delivered, even if a success was recorded earlier.
        if (_loadingTimeout < 0.0f)
        {
            GeolocationFailed("timeout");
        }

        if (_processState == ProcessState.Success)
        {
            foreach (Action<PlayerLocation> c in _resultCallbacks)
                _successCallback(c, _countryCode);

            // Destroy takes effect at the end of the frame, so a subclass's code after base.Update
            // still runs on this frame.
            Destroy(gameObject);
        }
        else if (_processState == ProcessState.Error)
        {

            foreach (Action<PlayerLocation> c in _resultCallbacks)
                _failureCallback(c);
            Destroy(gameObject);
        }
    }

    private void OnDestroy()
    {
        Debug.Log("Leaving geolocation");
    }

    protected void GeolocationSucceeded(string countryCode)
    {
        if (_processState == ProcessState.Initializing)
        {
            Debug.LogError(
                "Geolocation Monobehaviour has not been initialized and callbacks cannot be called ! Please called Init() after creation");
        }
        _countryCode = countryCode;
        _processState = ProcessState.Success;
    }

    protected void GeolocationFailed(string reason)
    {
        if (_processState == ProcessState.Initializing)
        {
            Debug.LogError(
                "Geolocation Monobehaviour has not been initialized and callbacks cannot be called ! Please called Init() after creation");
        }
        // The failure callback never receives _countryCode; this value only sets what the field
        // holds after a failure.
        _countryCode = "International";

        _processState = ProcessState.Error;

        Debug.Log("Geolocation failed : " + reason);
    }

    public bool Initialized
    {
        get { return _processState != ProcessState.Initializing; }
    }

    protected enum ProcessState
    {
        Initializing,
        Updating,
        Success,
        Error
    }
}
