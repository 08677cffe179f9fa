/*
 * Per-entity HUD settings: landscape and portrait offsets from the entity position, a spawn offset
 * and a deck-screen sort order.
 */
using UnityEngine;
using FixedStorageType = System.Int64;

public class GUIDisplayDefinition : EntityPluginDefinition< GUIDisplayDefinition >
{
    public FixedVector3  DisplayOffset;
    public FixedVector3  DisplayOffsetPortrait;
    public FixedVector3  SpawnDisplayOffset;
    public int           DeckScreenSortOrder;
}
