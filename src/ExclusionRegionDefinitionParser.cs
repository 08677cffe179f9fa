/*
 * Creates an ExclusionRegionDefinition only when the ExclusionSize key exists and returns null
 * otherwise. MaxDimension is derived from the size, and PushScale defaults to One.
 */
using UnityEngine;
using FixedStorageType = System.Int64;

public static class ExclusionRegionDefinitionParser
{
    private const string ExclusionSize	= "ExclusionSize";
    private const string PushScale	= "PushScale";

    public static ExclusionRegionDefinition Parse( GameDataLoader loader )
    {
        ExclusionRegionDefinition entityDefinition = null;

        if( loader.HasValue( ExclusionSize ) == true )
        {
            entityDefinition = new ExclusionRegionDefinition();

            entityDefinition.Size = loader.GetFixedVector2( ExclusionSize );
            entityDefinition.MaxDimension = entityDefinition.Size.x > entityDefinition.Size.y ? entityDefinition.Size.x : entityDefinition.Size.y;
            entityDefinition.PushScale = loader.GetFixedFloat( PushScale, FixedFloat.One );
            // Obstacle mode depends only on whether a "BaseSize" key exists; its value is not read
            // here.
            entityDefinition.BaseplateObstacle = loader.HasValue( "BaseSize" );
            // Regions from this parser interact across sides unless the other region is
            // same-side-only.
            entityDefinition.SameSideOnly = false;
        }

        return entityDefinition;
    }
}
