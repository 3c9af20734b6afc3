/*
 * Dictionary key identifying one side's building on a lane. Keys are compared by their Lane and
 * Enemy values rather than by reference.
 */
namespace Assets.Scripts.Game.Unit
{
    public class PlayerBuildingKey
    {
        public readonly int Lane;
        public readonly bool Enemy;

        public PlayerBuildingKey(int lane, bool enemy)
        {
            Lane = lane;
            Enemy = enemy;
        }

        public override bool Equals(object obj)
        {
            var key = obj as PlayerBuildingKey;
            return key != null &&
                   Lane == key.Lane &&
                   Enemy == key.Enemy;
        }

        /// <summary>
        /// Only Lane feeds the hash. The two sides of one lane share a hash and Equals tells them
        /// apart, so equal keys still always have equal hashes.
        /// </summary>
        public override int GetHashCode()
        {
            return Lane;
        }
    }
}
