/*
 * Builds a scripted AI opponent from its response, made of a fixed health value and an ordered
 * array of timed events. Each event gives a unit code, a level, a time string and a lane. Its unit
 * is rebuilt from the repository's definition and from the multiplier of the upgrade definition
 * for that unit's rarity and level.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Domain.Model;
using Assets.Scripts.Domain.Repository;
using Data.Model.Responses;
using DeterministicSimulation;
using Domain.Mapper;
using Domain.Model;
using Domain.Model.Ai;

namespace Data.Mapper {

    public class ScriptedAiPlayerMapper : IMapper<ScriptedAiPlayerResponse, ScriptedAiPlayer> {

        private readonly IUnitDefinitionRepository _unitDefinitionRepository;

        private readonly IUnitUpgradeDefinitionRepository _unitUpgradeDefinitionRepository;

        public ScriptedAiPlayerMapper(IUnitDefinitionRepository unitDefinitionRepository, IUnitUpgradeDefinitionRepository unitUpgradeDefinitionRepository) {
            _unitDefinitionRepository = unitDefinitionRepository;
            _unitUpgradeDefinitionRepository = unitUpgradeDefinitionRepository;
        }

        public ScriptedAiPlayer Map(ScriptedAiPlayerResponse scriptedAiPlayer) {
            if (scriptedAiPlayer == null) {
                throw new ArgumentNullException("scriptedAiPlayer");
            }
            return new ScriptedAiPlayer(GetEvents(scriptedAiPlayer.events), new FixedHealthProvider(scriptedAiPlayer.health));
        }

        private ScriptedAiEvent[] GetEvents(List<ScriptedAiEventResponse> scriptedAiEventList) {
            if (scriptedAiEventList == null) {
                throw new ArgumentNullException("scriptedAiEventList");
            }

            // The event array keeps the response order, and a null event throws through GetEvent.
            return scriptedAiEventList.Select(GetEvent).ToArray();
        }

        private ScriptedAiEvent GetEvent(ScriptedAiEventResponse scriptedAiEvent) {
            if (scriptedAiEvent == null) {
                throw new ArgumentNullException("scriptedAiEvent");
            }

            IUnit unit = GetUnit(scriptedAiEvent.unitCode, scriptedAiEvent.unitLevel);

            return new ScriptedAiEvent(fint.CreateFromString(scriptedAiEvent.time), unit, scriptedAiEvent.lane);
        }

        private IUnit GetUnit(string code, int level) {
            UnitDefinition unitDefinition = _unitDefinitionRepository.GetUnitDefinition(code);
            // The rarity comes from the definition, so the definition must be found before the
            // upgrade lookup; for example, a level-3 unit uses the multiplier stored for its
            // rarity at level 3.
            UnitStatMultiplier unitStatMultiplier = _unitUpgradeDefinitionRepository.GetUnitUpgradeDefinition(unitDefinition.Rarity, level).UnitStatMultiplier;
            // Scripted units get zero copies and null next upgrade goals, so only the definition,
            // the level and the multiplier come from data.
            return new Unit(unitDefinition, level, 0,null, unitStatMultiplier);
        }
    }
}
