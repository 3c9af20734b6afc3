/*
 * Picks a lane for an AI card play. With no units on the field it returns a uniformly random lane,
 * or -1 for the three listed card codes. Otherwise each lane is weighted by the summed squared
 * relative positions of the non-enemy units in it. For those codes, lanes with zero weight are
 * then dropped. A lane is finally drawn with probability proportional to its weight.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Domain.Model;
using DeterministicSimulation;

namespace Game.Ai
{
	public class LaneChoosingStrategy : ILaneChoosingStrategy
	{
		/// <summary>
		/// Returned when no lane qualifies; PeriodicAiStrategy plays a card only for a lane of zero
		/// or more.
		/// </summary>
		private const int NoLane = -1;
		
		/// <summary>
		/// Lane index to weight. It is rebuilt at the start of each ChooseLane call that has units,
		/// so no state carries over between calls.
		/// </summary>
		private readonly IDictionary<int, fint> _laneWeights = new Dictionary<int, fint>();
		private readonly Random _random = new Random();
		
		public LaneChoosingStrategy()
		{
		}

		public int ChooseLane(int[] lanesIndices, GameEntity[] units, fint battlefieldLength, UnitDefinition chosenCard)
		{
			if (units.Length == 0)
			{
				if (CardNeedsEnemyUnitsInLane(chosenCard))
				{
					return NoLane;
				}

				return PickRandomLane(lanesIndices);
			}
			// Every lane must be seeded first: ComputeLaneWeights uses += on the unit's lane,
			// which throws KeyNotFoundException for a missing key. Seeding also keeps empty lanes
			// present with weight zero.
			ResetLaneWeights(lanesIndices);
			ComputeLaneWeights(units, battlefieldLength);
			
			if (CardNeedsEnemyUnitsInLane(chosenCard))
			{
				FilterLanesWithNoUnits();
				if (_laneWeights.Count == 0)
					return NoLane;
			}
			return PickWeightedRandomLane();
		}

		private void ResetLaneWeights(IEnumerable<int> laneIndices)
		{
			_laneWeights.Clear();
			foreach (var laneIndex in laneIndices)
			{
				_laneWeights[laneIndex] = fint.zero;
			}
		}

		private void ComputeLaneWeights(IEnumerable<GameEntity> units, fint battlefieldLength)
		{
			foreach (var unit in units)
			{
				if (unit.isEnemy)
					continue;
				// Example: a unit at 30 on a length-40 field gives 0.75 and adds 0.5625, while a
				// unit at 10 adds only 0.0625. Squaring makes lanes with units further along weigh
				// much more.
				var relativePosition = unit.position.Value / battlefieldLength;
				_laneWeights[unit.laneNumber.Lane] += relativePosition * relativePosition;
			}
		}

		private bool CardNeedsEnemyUnitsInLane(UnitDefinition unit)
		{
			// Codes are compared case-insensitively; any other card may go to any lane.
			return unit.Code.Equals("ITMA02", StringComparison.InvariantCultureIgnoreCase) ||
			       unit.Code.Equals("ITMA03", StringComparison.InvariantCultureIgnoreCase) ||
			       unit.Code.Equals("ITMA04",StringComparison.InvariantCultureIgnoreCase);
		}
		private void FilterLanesWithNoUnits()
		{
			// Keys are copied to an array because removing entries while enumerating the
			// dictionary's own key collection would throw.
			foreach (var lane in _laneWeights.Keys.ToArray())
			{
				if (_laneWeights[lane] == fint.zero)
				{
					_laneWeights.Remove(lane);
				}
			}
		}
		
		private int PickWeightedRandomLane()
		{
			// Sorting by descending raw weight only changes which lane owns each slice of the
			// cumulative range. The chance of each lane stays proportional to its weight.
			var list = _laneWeights.ToList();
			list.Sort(delegate(KeyValuePair<int, fint> pair1, KeyValuePair<int, fint> pair2)
				{
					return -pair1.Value.raw.CompareTo(pair2.Value.raw);
				});
			
			// If every remaining weight is zero, the sum is zero, no accumulated weight ever
			// exceeds the draw, and laneNumber stays 0.
			var weightSum = _laneWeights.Values.Aggregate((accumulator,current) => accumulator + current);
			// Example: weights 0.5 and 0.25 sum to 0.75. A draw of 0.6 is not below 0.5 after the
			// first lane but is below 0.75 after the second, so the second lane is chosen.
			var weightedRandom = (float)_random.NextDouble() * weightSum.ToFloat();
			float accumulatedWeight = 0;
			bool found = false;
			int laneNumber = 0;
			for (var i = 0; i < list.Count && !found; i++)
			{
				accumulatedWeight += list[i].Value.ToFloat();
				// If the random weight is lower than the accumulated weights, we have our lane
				if (weightedRandom < accumulatedWeight)
				{
					found = true;
					laneNumber = list[i].Key;
				}
			}

			return laneNumber;
		}

		private int PickRandomLane(int[] lanesIndices)
		{
			// Random.Next excludes its upper bound, so every index of the array can be drawn.
			return lanesIndices[_random.Next(0, lanesIndices.Length)];
		}
	}
}
