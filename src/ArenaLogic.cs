/*
 * Builds a two-sided battle arena from a scene hierarchy and answers placement and targeting
 * queries against it. The constructor reads tower positions, regions, channels, extents, support
 * locations and unit rotation from the scene. Each side-specific item is stored once as authored
 * and once as an X-negated mirror, giving the paired side-1 and side-2 lists the query methods
 * pick between by a side index of 0 or anything else. SpawnTowers later creates tower entities
 * from the stored positions, and EntityDestroyed clears those entity references again.
 * ClampSpawnPosition projects a requested footprint onto the rectangles a side may currently place
 * in.
 */
using System.Collections.Generic;
using UnityEngine;

public class ArenaLogic {
    /// <summary>
    /// Stays null when the scene has no Navigation region, so SetupClampRects with
    /// canBePlacedAnywhere would then fail on it.
    /// </summary>
    private BattleRegion _navigationRegion;
    /// <summary>
    /// One shared scratch list, refilled by every SetupClampRects call and returned by reference,
    /// so earlier results change under callers that keep it.
    /// </summary>
    private List<FixedRect> clampRects = new List<FixedRect>();
    /// <summary>
    /// Side-1 spawn regions are the scene's authored regions; side 2 holds their mirrors.
    /// </summary>
    private List<BattleRegion> _spawnRegions1 = new List<BattleRegion>();
    private List<BattleRegion> _spawnRegions2 = new List<BattleRegion>();
    private List<BattleChannel> _channels1 = new List<BattleChannel>();
    private List<BattleChannel> _channels2 = new List<BattleChannel>();
    /// <summary>
    /// Side-1 towers are the X-negated copies and side 2 keeps the authored positions, the reverse
    /// of the region and channel lists.
    /// </summary>
    private List<ArenaTower> _towers1 = new List<ArenaTower>();
    private List<ArenaTower> _towers2 = new List<ArenaTower>();
    private FixedRect _extents = new FixedRect();
    private FixedVector2 _supportLocator1 = new FixedVector2();
    private FixedVector2 _supportLocator2 = new FixedVector2();
    private FixedFloat _side1Rotation = new FixedFloat();
    private FixedFloat _side2Rotation = new FixedFloat();

    /// <summary>
    /// A null sceneRoot leaves every list empty and every value at its default.
    /// </summary>
    public ArenaLogic(GameObject sceneRoot) {
        if(sceneRoot != null) {
            BattleTowerPosition towerPositions = sceneRoot.GetComponentInChildren<BattleTowerPosition>();
            BattleRegion[] regions = sceneRoot.GetComponentsInChildren<BattleRegion>();
            BattleChannel[] channels = sceneRoot.GetComponentsInChildren<BattleChannel>();
            GameObject supportLocator1 = sceneRoot.FindInChildren("SeaSupportLocator");
            BattleUnitOrientation rotation = sceneRoot.GetComponentInChildren<BattleUnitOrientation>();
            
            DumpTowerPositions(sceneRoot);
            // Towers must be built before regions, because BuildRegions and MirrorSpawnRegion link
            // spawn regions to towers by Id.
            BuildTowerPositions(towerPositions);
            BuildRegions(regions);
            BuildChannels(channels);
            BuildExtents(sceneRoot);
            DumpSupportLocations(supportLocator1);
            // Support locations come from the tower position component; the SeaSupportLocator
            // object found above is only logged.
            BuildSupportLocations(towerPositions);
            BuildUnitRotation(rotation);
        }
    }

    /// <summary>
    /// Spawn-region links point at the same ArenaTower objects held in the tower lists, so one
    /// tower can be cleared by more than one loop here; an entity that matches nothing leaves every
    /// reference as it was.
    /// </summary>
    public void EntityDestroyed(Entity entity) {
        for(int i=0; i<_spawnRegions1.Count; ++i) {
            if(_spawnRegions1[i].LinkedTower == null) {
                continue;
            }
            if(_spawnRegions1[i].LinkedTower.Entity == entity) {
                _spawnRegions1[i].LinkedTower.Entity = null;
            }            
        }
        for(int i=0; i<_spawnRegions2.Count; ++i) {
            if(_spawnRegions2[i].LinkedTower == null) {
                continue;
            }
            if(_spawnRegions2[i].LinkedTower.Entity == entity) {
                _spawnRegions2[i].LinkedTower.Entity = null;
            }            
        }

        for(int i=0; i<_towers1.Count; ++i) {
            if(_towers1[i].Entity == entity) {
                _towers1[i].Entity = null;
            }
        }

        for(int i=0; i<_towers2.Count; ++i) {
            if(_towers2[i].Entity == entity) {
                _towers2[i].Entity = null;
            }
        }
    }

    /// <summary>
    /// Side 0 spawns with the two int arguments both 0, side 1 with both 1; a missing definition
    /// logs a warning and that tower kind is skipped, leaving its Entity unset.
    /// </summary>
    public void SpawnTowers(int side1Level, int side2Level) {
        BattleRoom room = BattleManager.Instance.CurrentGame;
        EntityDefinition crownTowerDefinition = GameData<GameData_Towers>.Instance.GetTower("CrownTower");
        EntityDefinition towerDefinition = GameData<GameData_Towers>.Instance.GetTower("Tower");

        if(crownTowerDefinition == null) {
            Debug.LogWarning("No CrownTower Definition");
        }

        if(towerDefinition == null) {
            Debug.LogWarning("No Tower Definition");
        }

        // Stored rotations are in degrees and converted here; crown towers ignore them and always
        // spawn at zero rotation.
        FixedFloat side1Rotation = GetRotation(0) * FixedFloat.Deg2Rad;
        for(int i=0; i<_towers1.Count; ++i) {                
            if( _towers1[i].CrownOfPlayer != -1 ) {
                if(crownTowerDefinition != null) {
                    _towers1[i].Entity = room.World.SpawnEntity(crownTowerDefinition, 0, 0, side1Level, _towers1[i].Position, FixedFloat.Zero);
                    // When the local player has index 0, every spawned crown tower on both sides
                    // is turned a half turn, visually and at the turret.
                    if( room.LocalPlayerIndex == 0 ) {
                        FlipVisualAndTurretAngle(_towers1[i].Entity);
                    }                    
                }                
            } else {
                if(towerDefinition != null) {
                    _towers1[i].Entity = room.World.SpawnEntity(towerDefinition, 0, 0, side1Level, _towers1[i].Position, side1Rotation);  
                }              
            }
        }

        FixedFloat side2Rotation = GetRotation(1) * FixedFloat.Deg2Rad;
        for(int i=0; i<_towers2.Count; ++i) {                
            if( _towers2[i].CrownOfPlayer != -1 ) {
                if(crownTowerDefinition != null) {
                    _towers2[i].Entity = room.World.SpawnEntity(crownTowerDefinition, 1, 1, side2Level, _towers2[i].Position, FixedFloat.Zero);  
                    if( room.LocalPlayerIndex == 0 ) {
                        FlipVisualAndTurretAngle(_towers2[i].Entity);
                    } 
                }                                            
            } else {
                if(towerDefinition != null) {
                    _towers2[i].Entity = room.World.SpawnEntity(towerDefinition, 1, 1, side2Level, _towers2[i].Position, side2Rotation);  
                }                  
            }
        }
    }

    /// <summary>
    /// The player argument is not used: the first tower of the side with any crown owner is
    /// returned, or null if there is none.
    /// </summary>
    public ArenaTower GetCrownTower(int side, int player) {
        List<ArenaTower> towers = side == 0 ? _towers1 : _towers2;
        for(int i=0; i<towers.Count; ++i) {
            if(towers[i].CrownOfPlayer != -1) {
                return towers[i];
            }
        }
        return null;
    }
    
    /// <summary>
    /// Ids repeat across sides, so the side picks the list and the first matching Id wins.
    /// </summary>
    public ArenaTower GetTower(int side, string Id) {
        List<ArenaTower> towers = side == 0 ? _towers1 : _towers2;
        for(int i=0; i<towers.Count; ++i) {
            if(towers[i].Id == Id) {
                return towers[i];
            }
        }
        return null;
    }

    /// <summary>
    /// Only towers with IsAlive set are counted, each as crown or regular depending on whether
    /// CrownOfPlayer is -1.
    /// </summary>
    public void GetTowerCounts(out int player1CrownTowers, out int player1Towers, out int player2CrownTowers, out int player2Towers) {
        player1CrownTowers=0;
        player1Towers=0;
        player2CrownTowers=0;
        player2Towers=0;
        
        for(int i=0; i<_towers1.Count; ++i) {                
            if(_towers1[i].IsAlive) {              
                if(_towers1[i].CrownOfPlayer != -1) {
                    player1CrownTowers++;
                } else {
                    player1Towers++;
                }
            }
        }

        for(int i=0; i<_towers2.Count; ++i) {                
            if(_towers2[i].IsAlive) {
                if(_towers2[i].CrownOfPlayer != -1) {
                    player2CrownTowers++;
                } else {
                    player2Towers++;
                }
            }
        }        
    }
    
    /// <summary>
    /// Each AddTower call adds one tower to both sides, so every side gets three towers; the crown
    /// tower carries owner 1 on both sides.
    /// </summary>
    private void BuildTowerPositions(BattleTowerPosition root) {  
        AddTower("CrownTower1", root.CrownTowerPosition, 1); 
        AddTower("Tower1", root.Tower1Position);
        AddTower("Tower2", root.Tower2Position);
    }

    /// <summary>
    /// Only direct children of the root are visited; both name branches log the same name and
    /// position text.
    /// </summary>
    private void DumpTowerPositions(GameObject root) {
        foreach (Transform trans in root.transform) {
            //Skip Non Towers
            if(trans.GetComponent<BattleRegion>() != null || trans.GetComponent<BattleChannel>() != null) {
                continue;
            }
            if(trans.name.StartsWith("CrownTower")) {
                Debug.Log(trans.name + " " + trans.transform.position);
            } else if(trans.name.StartsWith("Tower")) {
                Debug.Log(trans.name + " " + trans.transform.position);
            }
        }
    }

    public FixedVector2 GetSupportLocation(int side) {
        if(side == 0) {
            return _supportLocator1;
        } else {
            return _supportLocator2;
        }
    }

    /// <summary>
    /// The channel index is used directly, so an index outside the side's list throws.
    /// </summary>
    public BattleChannel GetChannel(int side, int channel) {
        List<BattleChannel> channels = side == 0 ? _channels1 : _channels2;
        return channels[channel];
    }

    /// <summary>
    /// Picks the channel whose HowFarOutsidePath value is smallest; ties keep the earlier channel
    /// and an empty list gives null.
    /// </summary>
    public BattleChannel GetTargetChannel(int side, FixedVector2 position) {
        List<BattleChannel> channels = side == 0 ? _channels1 : _channels2;

        BattleChannel minChannel=null;
        FixedFloat minDistance = FixedFloat.Zero;
        for(int i=0; i<channels.Count; ++i) {
            FixedFloat distance = channels[i].HowFarOutsidePath(position);
            if(minChannel == null || distance < minDistance)
            {
                minChannel = channels[i];
                minDistance = distance;
            }
        }
        return minChannel;
    }
    
    public FixedRect Extents {
        get { return _extents; }
    }
    
    /// <summary>
    /// The available rects are rebuilt on every call, so changes to region availability take effect
    /// at once.
    /// </summary>
    public FixedVector2 ClampSpawnPosition(int side, FixedRect position, bool canBePlacedAnywhere) {
        SetupClampRects(side,canBePlacedAnywhere);
        return ClampToRects(clampRects, position);
    }

    public List<FixedRect> SetupClampRects(int side,bool canBePlacedAnywhere)
    {
        // reset list
        clampRects.Clear();
         // Free placement uses the whole navigation region; otherwise only the side's spawn
         // regions whose IsAvailable is true contribute, and with none available the list stays
         // empty.
         if(canBePlacedAnywhere)
         {
             clampRects.AddRange(_navigationRegion.Rects);
         }
         else
         {
             List<BattleRegion> spawnRegions = side == 0 ? _spawnRegions1 : _spawnRegions2;
             foreach(BattleRegion spawnRegion in spawnRegions) {
                // only add its rects if it's currently available for placement
                if( spawnRegion.IsAvailable ) {
                    clampRects.AddRange(spawnRegion.Rects);
                }
            }
         }
         return clampRects;
    }

    /// <summary>
    /// A rect counts only if the footprint can fit and the closest centre point it gives for the
    /// footprint is exactly the current centre, meaning no shift is needed.
    /// </summary>
    public bool IsInside(List<FixedRect> listOfRects, FixedRect position) {
        for (int i=0; i < listOfRects.Count; ++i) {
            if (listOfRects[i].CanFit(position)) {
                FixedVector2 closestCentrePoint = listOfRects[i].GetClosestCentrePoint(position);
                FixedFloat actualDistance     = (closestCentrePoint - position.Centre).magnitude;

                if (actualDistance == FixedFloat.Zero) {
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// With an empty list the requested centre is returned unchanged, because BestPoint starts
    /// there and no later step runs.
    /// </summary>
    public FixedVector2 ClampToRects(List<FixedRect> listOfRects, FixedRect position) {
        FixedVector2 ClosestPoint = position.Centre;
        FixedVector2 BestPoint    = ClosestPoint;
        FixedFloat minSquareDistance = FixedFloat.Maximum;
        
        // Nearest-point pass, e.g. centre (5,5) with rect A spanning x 0..2 and rect B spanning x
        // 6..8, both covering y 5: A gives (2,5) at squared distance 9, B gives (6,5) at 1, so B's
        // point wins.
        for (int i = 0; i < listOfRects.Count; i++) {
                FixedVector2 testBestPoint = listOfRects[i].GetClosestPoint(ClosestPoint);
                FixedFloat squareDistance = (testBestPoint - ClosestPoint).sqrMagnitude;
                if (squareDistance < minSquareDistance) {
                    BestPoint    = testBestPoint;
                    minSquareDistance = squareDistance;
                }
            }

        // The footprint is moved to the chosen point and its edges are then trimmed against every
        // rect.
        FixedRect output = new FixedRect(position); // clamped area
        output.Centre = BestPoint;

        // clamp the rect to spawn regions (overlapping shall be rejected for preventing the unit from being out of the battlefield)
        for (int i = 0; i < listOfRects.Count; i++) {
            FixedRect r = listOfRects[i];

            // Where a rect overlaps the footprint vertically and one of its vertical edges falls
            // strictly inside the footprint, that side of the footprint is cut back to the edge;
            // e.g. footprint x 0..4 and rect max.x 1 sets min.x to 1.
            if (((r.max.y > output.min.y) && (r.min.y < output.max.y))) {
                if ((r.max.x > output.min.x) && (r.max.x < output.max.x)) {
                    output.min.x = r.max.x;
                }
                if ((r.min.x < output.max.x) && (r.min.x > output.min.x)) {
                    output.max.x = r.min.x;
                }
            }

            // Same trimming for horizontal edges when the rect overlaps the footprint
            // horizontally.
            if (((r.max.x > output.min.x) && (r.min.x < output.max.x))) {
                if ((r.max.y > output.min.y) && (r.max.y < output.max.y)) {
                    output.min.y = r.max.y;
                }
                if ((r.min.y < output.max.y) && (r.min.y > output.min.y)) {
                    output.max.y = r.min.y;
                }
            }
        }

        // Only a trimmed footprint with positive width and height gets a centre correction;
        // otherwise the nearest point from the first pass is returned.
        if (output.max.x > output.min.x && output.max.y > output.min.y) {
           FixedVector2 bestCentreOffset = FixedVector2.Zero;
            minSquareDistance               = FixedFloat.Maximum;
            for (int i = 0; i < listOfRects.Count; i++) {
                // The offset is measured from the trimmed footprint's centre, which can differ
                // from BestPoint, and that offset is then added to BestPoint.
                FixedVector2 testBestCentrePoint = listOfRects[i].GetClosestCentrePoint(output);
                FixedFloat squareDistance   = (testBestCentrePoint - output.Centre).sqrMagnitude;
                if (squareDistance < minSquareDistance) {
                    bestCentreOffset = testBestCentrePoint - output.Centre;
                    minSquareDistance   = squareDistance;
                }
            }
            BestPoint += bestCentreOffset;
        }


        return BestPoint;
    }

    public BattleRegion Navigation {
        get { return _navigationRegion; }
    }

    /// <summary>
    /// Values are in degrees; side 1 returns the scene orientation and any other side its negation.
    /// </summary>
    public FixedFloat GetRotation(int side) {
        if( side == 0 ) {
            return _side1Rotation;
        } else {
            return _side2Rotation;
        }
    }

    /// <summary>
    /// The authored position goes to side 2 and a copy with negated x goes to side 1; only x is
    /// flipped, so y and z match.
    /// </summary>
    private void AddTower(string Id, FixedVector3 position, int crownOfPlayer=-1) {
        ArenaTower tower = new ArenaTower();
        tower.Id = Id; 
        tower.CrownOfPlayer = crownOfPlayer;    
        tower.Position = position;
        _towers2.Add(tower);


        ArenaTower mirror = new ArenaTower();
        mirror.Id = Id; 
        mirror.CrownOfPlayer = crownOfPlayer; 
        mirror.Position = position;
        mirror.Position.x = -mirror.Position.x;
        _towers1.Add(mirror);
    }

    /// <summary>
    /// Without a ControllerCursorRegion the extents keep their default-constructed value.
    /// </summary>
    private void BuildExtents(GameObject sceneRoot) {
        ControllerCursorRegion cursor = sceneRoot.FindInChildren<ControllerCursorRegion>();
        if(cursor != null) {
            _extents = cursor.Extents;
        } else {
            Debug.LogWarning("No ControllerCursorRegion Found");
        }
    }

    /// <summary>
    /// Scene x and z map to the 2D x and y; side 1 negates both and side 2 negates them back, e.g.
    /// a location (3, _, 7) gives (-3,-7) for side 1 and (3,7) for side 2.
    /// </summary>
    private void BuildSupportLocations(BattleTowerPosition positions) {
        _supportLocator1.x = positions.SeaSupportLocation.x * FixedFloat.FromIntValue(-1);
        _supportLocator1.y  = positions.SeaSupportLocation.z * FixedFloat.FromIntValue(-1);
        _supportLocator2.x = _supportLocator1.x * FixedFloat.FromIntValue(-1);
        _supportLocator2.y = _supportLocator1.y * FixedFloat.FromIntValue(-1);
    }

    /// <summary>
    /// Logs the given object's world x and z; the values are not stored.
    /// </summary>
    private void DumpSupportLocations(GameObject root) {
        Vector3 pos = root.transform.position;
        Debug.Log(pos.x + "," + root.transform.position.z);
    }

    /// <summary>
    /// Side 2 faces the opposite way, e.g. 90 degrees for side 1 gives -90 for side 2.
    /// </summary>
    private void BuildUnitRotation(BattleUnitOrientation rotation) {
        _side1Rotation  = rotation.Rotation;
        _side2Rotation = _side1Rotation * FixedFloat.FromIntValue(-1);
    }
    
    /// <summary>
    /// If several Navigation regions exist, the last one found is kept.
    /// </summary>
    private void BuildRegions(BattleRegion[] regions) {
        foreach (BattleRegion region in regions) {
            if (region.Type == BattleRegion.RegionType.Navigation) {
                _navigationRegion = region;
            }
            else if (region.Type == BattleRegion.RegionType.Spawn) {
                _spawnRegions1.Add(region);              
               
                // Authored spawn regions link to side-2 towers by Id, with the first match taken;
                // an empty LinkedTo leaves LinkedTower unset.
                if( !string.IsNullOrEmpty(region.LinkedTo) ) {
                    foreach(var tower in _towers2) {
                        if( tower.Id == region.LinkedTo ) {
                            region.LinkedTower = tower;
                            break;
                        }
                    }
                }

                MirrorSpawnRegion(region);
            }
        }
    }

    /// <summary>
    /// The mirror is a new sibling GameObject whose rects are copies with the centre x negated, so
    /// sizes are kept; it links to the side-1 tower with the same Id, which needs _towers1 filled
    /// beforehand.
    /// </summary>
    private void MirrorSpawnRegion(BattleRegion region) {
        GameObject newRegion = new GameObject("Mirror_" + region.name);
        newRegion.transform.SetParent(region.transform.parent);

        BattleRegion mirror = newRegion.AddComponent<BattleRegion>();
        _spawnRegions2.Add(mirror);
        mirror.Type = BattleRegion.RegionType.Spawn;
        mirror.LinkedTo = region.LinkedTo;
        mirror.Rects = new FixedRect[region.Rects.Length];
        for (int i = 0; i < region.Rects.Length; i++) {
			mirror.Rects[i] = new FixedRect (region.Rects[i]);
            
			FixedVector2 centre = mirror.Rects[i].Centre;
			centre.x = -centre.x;
			
			mirror.Rects[i].Centre = centre;
		}

        if( !string.IsNullOrEmpty(mirror.LinkedTo) ) {
            foreach(var tower in _towers1) {
                if( tower.Id == mirror.LinkedTo ) {
                    mirror.LinkedTower = tower;
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Each authored channel has its data recalculated and goes to side 1, and its mirror goes to
    /// side 2, so both lists keep the same order and channel indexes match across sides.
    /// </summary>
    private void BuildChannels(BattleChannel[] channels) {
        foreach (BattleChannel channel in channels) {
            channel.RecalculateChannelData();
            _channels1.Add(channel);
            MirrorChannel(channel);
        }
    }

    private void MirrorChannel(BattleChannel channel) {
        GameObject newChannel = new GameObject("Mirror_" + channel.name);
        newChannel.transform.SetParent(channel.transform.parent);

        BattleChannel mirror = newChannel.AddComponent<BattleChannel>();
        // Point centres are copied with x negated and widths kept; channel data is recalculated
        // only once all points are set.
        mirror.Points = new BattleChannel.BattleChannelPoint[channel.Points.Length];
        for(int i=0; i<mirror.Points.Length; ++i) {
            mirror.Points[i].Centre = channel.Points[i].Centre;
            mirror.Points[i].Centre.x = -mirror.Points[i].Centre.x;
            mirror.Points[i].Width = channel.Points[i].Width;
        }
        mirror.RecalculateChannelData();
        _channels2.Add(mirror);
    }

    /// <summary>
    /// The 180-degree yaw and the PI turret angle are the same half turn, applied to the visual
    /// transform and to the turret separately.
    /// </summary>
    private void FlipVisualAndTurretAngle(Entity entity)
    {
        float angle = 180;
        entity.GameObject.transform.rotation = Quaternion.Euler(0, angle, 0);
        entity.Model.TurretNode.WorldRotation = FixedFloat.PI;
    }
}
