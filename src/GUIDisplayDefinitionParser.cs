/*
 * Always returns a new GUIDisplayDefinition filled from the loader. The three offsets are read as
 * fixed 3D vectors, and DeckScreenSortOrder defaults to 0.
 */
using UnityEngine;
using FixedStorageType = System.Int64;

public static class GUIDisplayDefinitionParser
{
    private const string GUIDisplayOffset			= "GUIDisplayOffset";
    private const string GUIDisplayOffsetPortrait	= "GUIDisplayOffsetPortrait";
    private const string SpawnDisplayOffset			= "SpawnDisplayOffset";
    private const string DeckScreenSortOrder        = "DeckScreenSortOrder";

    public static GUIDisplayDefinition Parse( GameDataLoader loader )
    {
        GUIDisplayDefinition entityDefinition = new GUIDisplayDefinition();
        entityDefinition.DisplayOffset = loader.GetFixedVector3( GUIDisplayOffset );
        // The portrait offset is read separately from the landscape offset; GUIDisplay picks
        // between them by the GUI root's orientation.
        entityDefinition.DisplayOffsetPortrait = loader.GetFixedVector3( GUIDisplayOffsetPortrait );
        entityDefinition.SpawnDisplayOffset = loader.GetFixedVector3( SpawnDisplayOffset );
        entityDefinition.DeckScreenSortOrder = loader.GetInt( DeckScreenSortOrder, 0 );

        return entityDefinition;
    }
}
