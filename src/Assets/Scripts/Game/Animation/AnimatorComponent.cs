/*
 * Holds a Unity Animator on a game entity so animation systems can drive it.
 */
using UnityEngine;

namespace Assets.Scripts.Game.Animation
{
	[Game]
	public sealed class AnimatorComponent : Entitas.IComponent
	{
		public Animator Animator;
	}
}
