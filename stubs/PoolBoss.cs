// Stand-in for the bought PoolBoss pooling asset: nothing in this game spawns through it.
public static class PoolBoss
{
    public static void DespawnAllPrefabs()
    {
    }
}
