/*
 * Empty flag component; FightSystem only lets entities carrying it attack.
 */
namespace Assets.Scripts.Game.Fight
{
    [Game]
    public sealed class ActiveComponent : Entitas.IComponent { }
}
