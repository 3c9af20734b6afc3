/*
 * Enumerates ten attack kinds, from Slash and Fire to Direct and Direct_Tower.
 */
namespace Model
{
    public enum AttackType 
    {
        Slash, Fire, Smash, Spark, UnitSpawn, UnitDeath, BombExplosion, Notes, Direct, Direct_Tower
    }
}
