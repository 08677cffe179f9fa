/*
 * Turns four camera image effects on or off to match the current Unity quality level, and picks
 * the camera's depth texture mode. Update acts only when the quality level changes. It looks up
 * the level's name in ImageEffectsEntries, then the effect's type name inside that entry. Anything
 * not found stays enabled.
 */
using UnityEngine;
using System;

public class QualitySettingsBinding : MonoBehaviour
{
  public ImageEffectsEntry[] ImageEffectsEntries = new ImageEffectsEntry[0];

  private int _currentQualityLevel;

  private void Awake()
  {
    _currentQualityLevel = -1;
  }

  private void OnEnable()
  {
    // Runs on every enable, but the level check means nothing changes unless the level moved while
    // disabled or no level has been applied yet.
    Update();
  }

  private void Update()
  {
    //always update on start
    if (QualitySettings.GetQualityLevel() != _currentQualityLevel)
    {
      UpdateComponent<UnityStandardAssets.CinematicEffects.Bloom>();
      UpdateComponent<UnityStandardAssets.CinematicEffects.AmbientOcclusion>();
      UpdateComponent<UnityStandardAssets.CinematicEffects.TonemappingColorGrading>();
      UpdateComponent<UnityStandardAssets.CinematicEffects.LensAberrations>();

      _currentQualityLevel = QualitySettings.GetQualityLevel();

      // lowest quality only renders depth, without normals
      Camera camera = gameObject.GetComponent<Camera>();
      if (_currentQualityLevel == 0)
      {
        camera.depthTextureMode = DepthTextureMode.Depth;
      }
      else
      {
        camera.depthTextureMode = DepthTextureMode.DepthNormals;
      }
    }
  }

  private void UpdateComponent<T>() where T : MonoBehaviour
  {
    T matchingComponent = gameObject.GetComponent<T>();

    if (matchingComponent != null)
    {
      string qualityName = QualitySettings.names[QualitySettings.GetQualityLevel()];
      // Effects are matched by GetType().ToString(), the full type name with its namespace, so
      // EffectName must be written that way, e.g. UnityStandardAssets.CinematicEffects.Bloom.
      matchingComponent.enabled = IsEnabled(qualityName, matchingComponent.GetType().ToString());
    }
  }

  private bool IsEnabled(string quality, string effect)
  {
    // A quality name with no entry, or an entry that lacks this effect, leaves the effect on.
    bool enabled = true;
    ImageEffectsEntry entry = GetImageEffectsEntry(quality);

    if (entry != null)
    {
      ImageEffectEnabledEntry enabledEntry = entry.GetEntry(effect);
      if (enabledEntry != null)
      {
        enabled = enabledEntry.Enabled;
      }
    }

    Debug.LogFormat("image effect {0} is {1} for {2}", effect, enabled.ToString(), quality);

    return enabled;
  }

  private ImageEffectsEntry GetImageEffectsEntry(string quality)
  {
    ImageEffectsEntry entry = null;

    // The first entry whose QualityName matches wins, later duplicates are ignored, and null comes
    // back when none matches.
    for (int i = 0; i < ImageEffectsEntries.Length; ++i)
    {
      ImageEffectsEntry testEntry = ImageEffectsEntries[i];
      if (testEntry.QualityName == quality)
      {
        entry = ImageEffectsEntries[i];
        break;
      }
    }

    return entry;
  }

  [Serializable]
  public class ImageEffectEnabledEntry
  {
    public string EffectName;
    public bool Enabled;
  }

  [Serializable]
  public class ImageEffectsEntry
  {
    public string QualityName;
    public ImageEffectEnabledEntry[] ImageEffectSettings = new ImageEffectEnabledEntry[0];

    public ImageEffectEnabledEntry GetEntry(string effectName)
    {
      ImageEffectEnabledEntry entry = null;

      for (int i = 0; i < ImageEffectSettings.Length; ++i)
      {
        if (ImageEffectSettings[i].EffectName == effectName)
        {
          entry = ImageEffectSettings[i];
          break;
        }
      }

      return entry;
    }
  }
}
