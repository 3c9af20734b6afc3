/*
 * Creates the Entitas entities the battle uses: players, card slots, units, card plays, gem spends
 * and gains, delayed actions, splash damage, projectiles and a simulation stop marker. It also
 * creates input entities for lane hovering and selection. Lane positions are fint values, while
 * the unit lane offset is a float and projectile endpoints are Vector3.
 */
using Assets.Scripts.Domain.Model;
using Assets.Scripts.Game.Simulation;
using DeterministicSimulation;
using Domain.Model;
using UnityEngine;
using Assets.Scripts.Game.Time;

namespace Assets.Scripts.Game.Factory
{
    public interface IEntityFactory
    {
        GameEntity PlayCard(string cardCode, bool isEnemy, int laneNumber, fint position);

        GameEntity ConsumeGems(int amount, bool consumedByEnemy);

        GameEntity EarnGems(int amount, bool earnedByEnemy);

        GameEntity CreatePlayer(bool isEnemy, int initialElixir, int health, string playerId, IUnitProviderStrategy strategy);

        GameEntity CreateUnit(IUnit unit, fint position, bool isEnemy, int lane, float laneOffset);

        /// <summary>
        /// Unlike PlayCard, this one also carries the card's cost, its slot position and the acting
        /// user id.
        /// </summary>
        GameEntity TryPlayCard(string cardCode, int cost, int cardSlotPosition, int laneNumber, fint position, bool isEnemy, string userId);

        GameEntity CreateSlot(int position, IUnit unit, bool isEnemy, fint coolDownTotal, fint coolDownInitial);

        GameEntity PlayCardAction(string cardCode, bool isEnemy, int laneNumber, fint position, string userId);

        /// <summary>
        /// The delay is a fint, and the DelayedAction later receives a GameContext.
        /// </summary>
        GameEntity CreateDelayedAction(fint delay, DelayedAction action);

        GameEntity CreateSplashDamage(int damage, fint position, fint radius, int lane, UnitTargetType targetType, bool isEnemy);

        GameEntity CreateProjectile(string projectile, Vector3 from, Vector3 to, bool isEnemy, fint travelTime);

        /// <summary>
        /// These return InputEntity rather than GameEntity; hover takes the lane, a fint position
        /// percentage and the card index.
        /// </summary>
        InputEntity LaneHover(int laneNumber, fint positionPercentage, int cardIndex);

        InputEntity LaneHoverExit();

        InputEntity SelectLane(int laneNumber, int slotIndex, fint lanePercentage);

        GameEntity CreateStopSimulation();
    }
}
