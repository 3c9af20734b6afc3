/*
 * Damage flash state: the tint color, the time elapsed so far and the total duration.
 */
using Entitas;
using UnityEngine;

namespace Game.View
{
    [Game]
    public sealed class DamageFeedbackComponent : IComponent
    {
        public Color FeedbackColor;
        public float ElapsedTime;
        public float TotalTime;
    }
}
