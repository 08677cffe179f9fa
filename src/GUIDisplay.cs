/*
 * Entity plugin that owns a HUDText element shown above its entity. Load creates the element when
 * allowed and subscribes UpdateDisplayPosition to the simulation's FrameUpdate so it follows the
 * entity. OnShutdown releases it and unsubscribes. The requested visibility is stored even while
 * no element exists and is applied when one is created. The side-camo triggers stamp the Unity
 * frame, so their flags hold only for that frame.
 */
using UnityEngine;
using System;

public class GUIDisplay : EntityPlugin< GUIDisplayDefinition >
{
    private bool                _visible;
    private GUIDisplayMappings  _uiMappings;
    private HUDText             _displayInstance;
    /// <summary>
    /// -1 never matches a frame count, so both flags start false.
    /// </summary>
    private int                 _triggerSideCamoSpawn = -1;
    private int                 _triggerSideCamoReveal = -1;

    public bool SpawningAgro;
    
    public GUIDisplay()
    {
    }

    public override void OnInit()
    {
        Load();
    }

    public override void OnShutdown()
    {
        if( _displayInstance != null )
        {
            HUDText.Release( _displayInstance );
            _displayInstance = null;
            
            BattleManager.Instance.CurrentGame.Simulation.FrameUpdate -= UpdateDisplayPosition;
        }
    }

    public static bool ShouldCreateInstances
    {
        // HUD text must be enabled, and the simulation must be absent or less than 3 seconds
        // behind real time. A simulation time of 10s with real time 12s allows it; real time 14s
        // does not.
        get{ return Options.HUDTextEnabled == true && 
                   ( GameSimulation.Instance == null || GameSimulation.Instance.RealTime < GameSimulation.Instance.SimulationTime + TimeSpan.FromSeconds( 3 ) ); }
    }

    public void Load()
    {
        // Calling again after creation does nothing. If creation was refused earlier, a later call
        // can still create the element.
        if( _displayInstance == null && ShouldCreateInstances == true )
        {
            _uiMappings = new GUIDisplayMappings( this );
            _displayInstance = HUDText.Create( _uiMappings );

            // HUDText.Create can return null, in which case nothing is subscribed and the stored
            // visibility waits.
            if( _displayInstance != null )
            {
                BattleManager.Instance.CurrentGame.Simulation.FrameUpdate += UpdateDisplayPosition;
                UpdateDisplayPosition();
                _displayInstance.SetActive( _visible );
            }
        }
    }

    private void UpdateDisplayPosition()
    {
        if( _displayInstance != null )
        {
            // The portrait offset is used when the GUI root is in portrait orientation, and the
            // landscape offset otherwise.
            if( GUIRootScaler.Instance.orientation == GUIRootScaler.Orientation.Portrait )
            {
                _displayInstance.UpdatePosition( entity.Position + Definition.DisplayOffsetPortrait );
            }
            else
            {
                _displayInstance.UpdatePosition( entity.Position + Definition.DisplayOffset );
            }
        }
    }

    public void SetVisible( bool visible )
    {
        if( visible != _visible )
        {
            _visible = visible;

            if( _displayInstance != null )
            {
                // The position is refreshed before the element is shown so it does not appear at a
                // stale spot.
                UpdateDisplayPosition();
                _displayInstance.SetActive( _visible );
            }
        }
    }

    public void TriggerSideCamoSpawn()
    {
        // Stamping the current Unity frame makes SideCamoSpawn true only until the next frame
        // begins.
        _triggerSideCamoSpawn = Time.frameCount;
    }

    public void TriggerSideCamoReveal()
    {
        _triggerSideCamoReveal = Time.frameCount;
    }

    public bool SideCamoSpawn
    {
        get{ return _triggerSideCamoSpawn == Time.frameCount; }
    }

    public bool SideCamoReveal
    {
        get{ return _triggerSideCamoReveal == Time.frameCount; }
    }
}
