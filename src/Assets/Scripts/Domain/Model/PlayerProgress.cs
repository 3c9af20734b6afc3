/*
 * Holds level, experience for the current level, experience needed for the next level, and health.
 * Each value is clamped to zero or more through its public setter.
 */
using System;

namespace Assets.Scripts.Domain.Model
{
    public class PlayerProgress
    {
        private int _level;
        private int _playerExperiencePointForLevel;
        private int _experiencePointsForNextLevel;
        private int _health;

        /// <summary>
        /// The constructor assigns through the setters, so the same clamp applies at construction
        /// and on every later write.
        /// </summary>
        public PlayerProgress(int level, int playerExperiencePointForLevel, int experiencePointsForNextLevel, int health)
        {
            Level = level;
            PlayerExperiencePointForLevel = playerExperiencePointForLevel;
            ExperiencePointsForNextLevel = experiencePointsForNextLevel;
            Health = health;
        }

        public int Level
        {
            get { return _level; }
            set { _level = Math.Max(0, value);}
        }

        public int PlayerExperiencePointForLevel
        {
            get { return _playerExperiencePointForLevel; }
            set { _playerExperiencePointForLevel = Math.Max(0, value); }
        }

        public int ExperiencePointsForNextLevel
        {
            get { return _experiencePointsForNextLevel; }
            set { _experiencePointsForNextLevel = Math.Max(0, value); }
        }

        /// <summary>
        /// Health is clamped to zero or more. For example, setting -5 stores 0, so the difference
        /// computed in PlayerLevelUpInfo works on clamped values.
        /// </summary>
        public int Health
        {
            get { return _health; }
            set { _health = Math.Max(0, value); }
        }
    }
}
