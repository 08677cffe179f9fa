/*
 * Returns a FortifyDefinition only when the Fortify key exists and is true; otherwise it returns
 * null, so the entity gets no Fortify plugin.
 */
using UnityEngine;

public static class FortifyDefinitionParser
{
	private const string Fortify = "Fortify";


	public static FortifyDefinition Parse( GameDataLoader loader )
	{
		FortifyDefinition entityDefinition = null;

		if( loader.HasValue( FortifyDefinitionParser.Fortify ) == true && loader.GetBool(FortifyDefinitionParser.Fortify) == true )
		{
            entityDefinition = new FortifyDefinition();
		}

		return entityDefinition;
	}
}
