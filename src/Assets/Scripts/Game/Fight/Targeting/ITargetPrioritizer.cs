/*
 * Orders an entity's candidate targets and returns the sorted list.
 */
using System.Collections.Generic;

namespace Assets.Scripts.Game.Fight.Targeting
{
    public interface ITargetPrioritizer
    {
        List<GameEntity> SortTargets(GameEntity entity, List<GameEntity> targets);
    }   
}
