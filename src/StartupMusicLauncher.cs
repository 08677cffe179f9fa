/*
 * Keeps one launcher that plays its object's audio source at startup on non-mobile platforms and
 * stops it when disabled.
 */
using UnityEngine;

public class StartupMusicLauncher : MonoBehaviour
{
  public static StartupMusicLauncher Instance;

  private AudioSource _source;

  private void Awake()
  {
    if (Instance == null)
    {
      Instance = this;
    }
    else
    {
      Debug.LogError("Two or more Startup Music Launchers are in the project. You must have only one instance of this script");
      // A second launcher keeps no audio source, so its enable calls do nothing.
      return;
    }

    _source = gameObject.GetComponent<AudioSource>();

    if (_source != null)
    {
      _source.enabled = false;

      if (!DrPlatform.IsCurrentPlatform(DrPlatform.DrPlatformType.Mobile))
      {
        EnableAudioSource(true);
      }
    }
  }

  private void OnEnable()
  {
    if (!DrPlatform.IsCurrentPlatform(DrPlatform.DrPlatformType.Mobile))
    {
      EnableAudioSource(true);
    }
  }

  private void OnDisable()
  {
    EnableAudioSource(false);
  }

  public void EnableAudioSource(bool enable)
  {
    if (_source != null)
    {
      if (enable != _source.enabled)
      {
        _source.enabled = enable;

        // Play runs only on a real switch to enabled while the object is active, so the OnEnable
        // that follows Awake does not restart it.
        if (enable && gameObject.activeInHierarchy)
        {
          _source.Play();
        }
      }
    }
  }
}
