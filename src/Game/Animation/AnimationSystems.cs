/*
 * Groups the animation systems into one Entitas feature that runs them in the listed order. Hero
 * animation parameters are computed before any render system runs.
 */
using Game.Hero;
using Game.Specials.Tackle;

namespace Game.Animation
{
	public sealed class AnimationSystems: Entitas.Feature
	{
		public AnimationSystems(Contexts contexts)
			:base("Animation systems")
		{
			Add(new ComputeHeroAnimationParametersSystem(contexts));
			Add(new RenderUnitAnimationSystem(contexts));
			Add(new RenderTackleAnimationSystem(contexts));
			Add(new RenderHeroAnimationSystem(contexts));
		}
	}
}
