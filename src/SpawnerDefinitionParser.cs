/*
 * Reads which cards a spawner makes and how many of each from bracketed list text, plus its
 * offsets, period and death trigger, into the SpawnerDefinition that Spawner walks group by group.
 */
using UnityEngine;

public static class SpawnerDefinitionParser
{
    /// <summary>
    /// Returns null when the data has no SpawnCards. The spawned cards must come earlier in the
    /// table; an unknown one is logged and left out.
    /// </summary>
    public static SpawnerDefinition Parse( GameDataLoader loader )
    {
        SpawnerDefinition definition = null;
        if( loader.HasValue( "SpawnCards" ) )
        {
            definition = new SpawnerDefinition();
            // Splitting on brackets, quotes, commas and spaces, with empties dropped, turns text
            // like ["A", "B"] into A and B.
            string[] cards = loader.GetString( "SpawnCards" ).Split( new char[] { '[', ']', '"', ',', ' ' }, System.StringSplitOptions.RemoveEmptyEntries );
            definition.SpawnDefinitions = new EntityDefinition[cards.Length];
            definition.SpawnCounts = new int[cards.Length];
            for( int i = 0; i < cards.Length; i++ )
            {
                definition.SpawnDefinitions[i] = GameData< GameData_Cards >.Instance.GetCard( cards[i] );
                // A null card keeps its slot so counts stay aligned; Spawner skips it but still
                // uses up its offsets.
                if( definition.SpawnDefinitions[i] == null )
                {
                    Debug.LogError( "Invalid spawn card " + cards[i] + " in " + loader.GetString( "Id" ) );
                }
                definition.SpawnCounts[i] = 1;
            }
            string countText = loader.GetString( "SpawnCounts" );
            if( string.IsNullOrEmpty( countText ) == false )
            {
                string[] countValues = countText.Split( new char[] { '[', ']', ',', ' ' }, System.StringSplitOptions.RemoveEmptyEntries );
                // Counts pair with cards by position: extras are ignored and missing ones stay 1,
                // so cards A,B with [3] give three A and one B.
                for( int i = 0; i < countValues.Length && i < cards.Length; i++ )
                {
                    definition.SpawnCounts[i] = int.Parse( countValues[i] );
                }
            }
            definition.SpawnOffsets = loader.GetFixedVector2Array( "SpawnOffsets" );
            definition.SpawnTime = loader.GetFixedFloat( "SpawnTime" );
            definition.SpawnOnDeath = loader.GetBool( "SpawnOnDeath" );
        }
        return definition;
    }
}
