using UnityEngine;

namespace Game.Dome
{
    /// <summary>
    /// A player's dome on the battlefield: its damage states, animations and where its life bar sits.
    /// </summary>
    public interface IDomeView
    {
        Vector3 GetMissilePathOrigin();

        void SetHealthState(int state);

        void UpdateDomeAnimation(float deltaTime);

        void ShakeDome();

        void ExecuteCrownDefeatAnimation();

        void ExecuteCameraShakeAnimation();

        Transform GetLifeBarTransform();

        GameObject GetGameObject();
    }
}
