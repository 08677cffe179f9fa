/*
 * Marker definition with no settings; the parser creates it only when Fortify is true.
 */
using UnityEngine;

public class FortifyDefinition : EntityPluginDefinition< FortifyDefinition >
{
}
