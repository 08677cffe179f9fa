/*
 * Reads deployment keys from the loader into a new DeployDefinition. It always returns a
 * definition, even when no deploy keys exist, so missing values fall back to their defaults. Each
 * sound is resolved by name through the shared sound definitions data; an absent or empty name
 * leaves that sound null, which Deploy treats as nothing to play.
 */
using UnityEngine;
using FixedStorageType = System.Int64;

public static class DeployDefinitionParser
{
    private const string DeployCount                            = "DeployCount";
    private const string DeployTime                             = "DeployTime";
    private const string DeployOffsets							= "DeployOffsets";
    private const string DeploySnap                             = "DeploySnap";
    private const string DeployAnywhere                         = "DeployAnywhere";
    private const string DeploySound                            = "DeploySound";
    private const string SelectSound                            = "SelectSound";
    private const string DeploySoundSFX                         = "DeploySoundSFX";
    private const string DeployedDomain                         = "DeployedDomain";
    private const string DeploymentFinishSound                  = "DeploymentFinishSound";

    public static DeployDefinition Parse( GameDataLoader loader )
    {
        DeployDefinition entityDefinition = new DeployDefinition();

        // A missing count gives 0, which yields an empty offsets array below.
        entityDefinition.DeployCount = loader.GetInt( DeployCount, 0 );
        entityDefinition.DeployTime = loader.GetFixedFloat( DeployTime );

        FixedVector2[] deploymentVectors = loader.GetFixedVector2Array( DeployOffsets );
        // Only counts above 1 are checked, and a mismatch is logged without stopping the parse.
        if( entityDefinition.DeployCount > 1 && deploymentVectors.Length != entityDefinition.DeployCount )
        {
            Debug.LogWarning( "Invalid number of deployement offsets in " + loader.GetString( "Id" ) );
        }

        // The array is sized to DeployCount, with missing entries set to zero and surplus entries
        // dropped. A count of 2 with offsets (1,0) only gives (1,0) and (0,0).
        entityDefinition.DeployOffsets = new FixedVector2[entityDefinition.DeployCount];
        for( int i = 0; i < entityDefinition.DeployCount; i++ )
        {
            entityDefinition.DeployOffsets[i] = deploymentVectors.Length <= i ? FixedVector2.Zero : deploymentVectors[i];
        }

        entityDefinition.DeploymentSnap = loader.GetFixedVector2(DeploySnap);
        entityDefinition.DeployableAnywhere = loader.GetBool(DeployAnywhere);

        // The same look-up-if-named pattern repeats for all four sounds.
        string sound = loader.GetString(DeploySound);
        if( string.IsNullOrEmpty(sound) == false )
        {
            entityDefinition.DeploySound = GameData< GameData_SoundDefinitions >.Instance.GetDefinition(sound);
        }

        string sfx = loader.GetString(DeploySoundSFX);
        if( string.IsNullOrEmpty(sfx) == false )
        {
            entityDefinition.DeploySoundSFX = GameData< GameData_SoundDefinitions >.Instance.GetDefinition(sfx);
        }

        string clickSound = loader.GetString( SelectSound );
        if( string.IsNullOrEmpty( clickSound ) == false )
        {
            entityDefinition.SelectSound = GameData< GameData_SoundDefinitions >.Instance.GetDefinition( clickSound );
        }

        string deploymentFinishSound = loader.GetString( DeploymentFinishSound );
        if( string.IsNullOrEmpty( deploymentFinishSound ) == false )
        {
            entityDefinition.DeploymentFinishSound = GameData< GameData_SoundDefinitions >.Instance.GetDefinition( deploymentFinishSound );
        }

        // A missing or unset domain falls back to Land.
        entityDefinition.DeployedDomain = loader.GetEnum< Domain >( DeployedDomain, Domain.Land );

        return entityDefinition;
    }
}
