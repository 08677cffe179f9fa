/*
 * Defines per-scene performance tests. Each serialized SceneProfilerEntry names one feature to
 * toggle (a GameObject, all lights, a camera screen effect or a shadow mode) and accumulates a
 * frame count and total time. SetupLogic builds the matching SceneProfilerLogic_Base subclass,
 * whose PreTest changes the feature and whose PostTest undoes it; AverageFrameTime and FPS read
 * the entry's totals. Lights are captured when a logic object is built, so the logic must be set
 * up after the scene's lights exist.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System;

using UnityEngine.SceneManagement;
using UnityStandardAssets.CinematicEffects;

/// <summary>
/// Public fields are set in the inspector, and Type selects which of them the logic reads.
/// </summary>
[Serializable]
public class SceneProfilerEntry
{
    public enum ScreenEffect
    {
        Bloom,
        AmbientOcclusion,
        ToneMapping,
        LensAberration
    }

    public enum ProfilerEntryType
    {
        GameObject,
        Lighting,
        ScreenEffect,
        Shadows
    }

    public ProfilerEntryType Type;
    public GameObject TestObject;
    public bool ActiveDuringTest;
    public LightShadows ShadowSetting;
    public ScreenEffect FullscreenEffect;

    /// <summary>
    /// Null until SetupLogic or the Logic setter assigns it.
    /// </summary>
    private SceneProfilerLogic_Base _logic;
    private int _numFrames;
    private double _totalTime;

    public SceneProfilerEntry()
    {
    }

    /// <summary>
    /// Clears the accumulated totals before a new measurement; the logic object is kept.
    /// </summary>
    public void Reset()
    {
        _numFrames = 0;
        _totalTime = 0;
    }

    public int NumFrames { get { return _numFrames; } set { _numFrames = value; } }
    public double TotalTime { get { return _totalTime; } set { _totalTime = value; } }

    /// <summary>
    /// Only screen-effect logic uses the camera. Building GameObject logic immediately changes the
    /// object's active state.
    /// </summary>
    public void SetupLogic( Camera camera )
    {
        switch ( Type )
        {
            case SceneProfilerEntry.ProfilerEntryType.GameObject:
                _logic = new SceneProfilerLogic_GameObject( this );
                break;
            case SceneProfilerEntry.ProfilerEntryType.ScreenEffect:
                _logic = new SceneProfilerLogic_ScreenEffect( this, camera );
                break;
            case SceneProfilerEntry.ProfilerEntryType.Lighting:
                _logic = new SceneProfilerLogic_Lighting( this );
                break;
            case SceneProfilerEntry.ProfilerEntryType.Shadows:
                _logic = new SceneProfilerLogic_Shadows( this );
                break;
        }
    }

    public SceneProfilerLogic_Base Logic { get { return _logic; } set { _logic = value; } }
}

public abstract class SceneProfilerLogic_Base
{
    protected SceneProfilerEntry _entry;

    public SceneProfilerLogic_Base( SceneProfilerEntry entry )
    {
        _entry = entry;
    }

    /// <summary>
    /// For example, a TotalTime of 0.5 over a NumFrames of 30 gives about 0.0167 s and an FPS of
    /// about 60. With a NumFrames of 0, double division gives infinity or NaN instead of throwing.
    /// </summary>
    public double AverageFrameTime
    {
        get
        {
            return _entry.TotalTime / _entry.NumFrames;
        }
    }

    public double FPS
    {
        get
        {
            return 1.0 / AverageFrameTime;
        }
    }

    public abstract void PreTest();
    public abstract void PostTest();
    public abstract bool IsEnabled();
    public abstract string GetDescription();
}

/// <summary>
/// Does nothing in PreTest or PostTest and reports itself as disabled. SetupLogic never creates it,
/// so it is used only when assigned through Logic.
/// </summary>
public class SceneProfilerLogic_Baseline : SceneProfilerLogic_Base
{
    public SceneProfilerLogic_Baseline( SceneProfilerEntry entry ) : base( entry )
    {
    }

    public override void PreTest()
    {
    }

    public override bool IsEnabled()
    {
        return false;
    }

    public override string GetDescription()
    {
        return "Baseline";
    }

    public override void PostTest()
    {
    }
}

public class SceneProfilerLogic_GameObject : SceneProfilerLogic_Base
{
    /// <summary>
    /// Puts the object in the opposite of its test state, so the toggle in PreTest lands on
    /// ActiveDuringTest and the toggle in PostTest returns it. Both are plain toggles, so they must
    /// alternate.
    /// </summary>
    public SceneProfilerLogic_GameObject( SceneProfilerEntry entry ) : base( entry )
    {
        _entry.TestObject.SetActive( !_entry.ActiveDuringTest );
    }

    public override void PreTest()
    {
        _entry.TestObject.SetActive( !_entry.TestObject.activeSelf );
    }

    public override bool IsEnabled()
    {
        return _entry.TestObject.activeSelf;
    }

    public override string GetDescription()
    {
        return GetFullName( _entry.TestObject );
    }

    public override void PostTest()
    {
        _entry.TestObject.SetActive( !_entry.TestObject.activeSelf );
    }

    /// <summary>
    /// Walks from the object up through its parents and joins the names leaf first; for example,
    /// "Lamp" under "Room" under "World" gives "Lamp.Room.World".
    /// </summary>
    private static string GetFullName( GameObject obj )
    {
        List<string> nameArray = new List<string>();
        Transform transform;
        for ( transform = obj.transform; transform != null; transform = transform.parent )
        {
            nameArray.Add( transform.name );
        }
        string name = string.Empty;
        if ( nameArray.Count > 0 )
        {
            name = nameArray[0];
            for ( int i = 1; i < nameArray.Count; ++i )
            {
                name += ".";
                name += nameArray[i];
            }
        }
        return name;
    }
}

public class SceneProfilerLogic_Lighting : SceneProfilerLogic_Base
{
    private Light[] _allLights = new Light[0];

    public SceneProfilerLogic_Lighting( SceneProfilerEntry entry ) : base( entry )
    {
        // Only lights that exist at construction are toggled later.
        _allLights = UnityEngine.Object.FindObjectsOfType<Light>();
    }

    public override void PreTest()
    {
        SetLightsEnabled( false );
    }

    public override bool IsEnabled()
    {
        // Reports only the first captured light's state, and false when no light was found.
        return ( _allLights.Length > 0 && _allLights[0].enabled );
    }

    public override string GetDescription()
    {
        return "Lighting";
    }

    /// <summary>
    /// Turns every captured light on, whatever its state was before PreTest.
    /// </summary>
    public override void PostTest()
    {
        SetLightsEnabled( true );
    }

    public void SetLightsEnabled( bool enabled )
    {
        for ( int i = 0; i < _allLights.Length; ++i )
        {
            _allLights[i].enabled = enabled;
        }
    }
}

public class SceneProfilerLogic_ScreenEffect : SceneProfilerLogic_Base
{
    private Camera _camera;

    public SceneProfilerLogic_ScreenEffect( SceneProfilerEntry entry, Camera camera ) : base( entry )
    {
        _camera = camera;
    }

    public override void PreTest()
    {
        MonoBehaviour effect = GetBehaviour();
        if ( effect != null )
        {
            effect.enabled = false;
        }
    }

    public override bool IsEnabled()
    {
        MonoBehaviour effect = GetBehaviour();
        return ( effect != null && effect.enabled );
    }

    public override string GetDescription()
    {
        return _entry.FullscreenEffect.ToString();
    }

    public override void PostTest()
    {
        MonoBehaviour effect = GetBehaviour();
        if ( effect != null )
        {
            effect.enabled = true;
        }
    }

    /// <summary>
    /// Returns the matching component on the camera, or null when the camera lacks it; callers skip
    /// the toggle in that case.
    /// </summary>
    private MonoBehaviour GetBehaviour()
    {
        MonoBehaviour effect = null;
        switch ( _entry.FullscreenEffect )
        {
            case SceneProfilerEntry.ScreenEffect.AmbientOcclusion:
                effect = _camera.GetComponent<AmbientOcclusion>();
                break;
            case SceneProfilerEntry.ScreenEffect.Bloom:
                effect = _camera.GetComponent<Bloom>();
                break;
            case SceneProfilerEntry.ScreenEffect.LensAberration:
                effect = _camera.GetComponent<LensAberrations>();
                break;
            case SceneProfilerEntry.ScreenEffect.ToneMapping:
                effect = _camera.GetComponent<TonemappingColorGrading>();
                break;
        }

        return effect;
    }
}

public class SceneProfilerLogic_Shadows : SceneProfilerLogic_Base
{
    private Light[] _allLights = new Light[0];
    private LightShadows[] _previousSettings = new LightShadows[0];

    public SceneProfilerLogic_Shadows( SceneProfilerEntry entry ) : base( entry )
    {
        _allLights = UnityEngine.Object.FindObjectsOfType<Light>();
    }

    public override void PreTest()
    {
        // Applies ShadowSetting to every captured light; each light's previous setting is stored
        // for PostTest.
        _previousSettings = new LightShadows[_allLights.Length];
        for ( int i = 0; i < _allLights.Length; ++i )
        {
            _previousSettings[i] = _allLights[i].shadows;
        }
        SetShadowType( _entry.ShadowSetting );
    }

    public override bool IsEnabled()
    {
        // Only the first light's shadow mode is compared with ShadowSetting.
        return ( _allLights.Length > 0 && _entry.ShadowSetting == CurrentSetting() );
    }

    public override string GetDescription()
    {
        return string.Format( "Shadows to {0}", _entry.ShadowSetting.ToString() );
    }

    /// <summary>
    /// Restores by index, so it depends on PreTest having run on the same light array. Before any
    /// PreTest the saved array is empty and nothing changes.
    /// </summary>
    public override void PostTest()
    {
        for ( int i = 0; i < _previousSettings.Length; ++i )
        {
            _allLights[i].shadows = _previousSettings[i];
        }
    }

    private LightShadows CurrentSetting()
    {
        if ( _allLights.Length > 0 )
        {
            return _allLights[0].shadows;
        }
        return LightShadows.None;
    }

    private void SetShadowType( LightShadows type )
    {
        for ( int i = 0; i < _allLights.Length; ++i )
        {
            _allLights[i].shadows = type;
        }
    }
}
