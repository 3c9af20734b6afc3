/*
 * Player progress: level, experience toward the level and toward the next, and health.
 */
using System;
namespace Data.Model.Responses
{
    [Serializable]
    public class PlayerProgressResponse
    {
        public int level;
        public int playerExperiencePointForLevel;
        public int experiencePointsForNextLevel;
        public int health;
    }
}
