/// <summary>
/// Units that the entity spawns: SpawnCounts[i] of SpawnDefinitions[i], at SpawnOffsets in order across all groups. A building spawns every SpawnTime seconds; SpawnOnDeath spawns them when it dies instead.
/// </summary>
public class SpawnerDefinition : EntityPluginDefinition< SpawnerDefinition >
{
	public EntityDefinition[] SpawnDefinitions;
	public int[] SpawnCounts;
	public FixedVector2[] SpawnOffsets;
	public FixedFloat SpawnTime;
	public bool SpawnOnDeath;
}
