using UnityEngine;

namespace Assets.Scripts.Ui.Widgets
{
    /// <summary>
    /// A health bar that follows a target on screen.
    /// </summary>
    public interface IHealthBarView
    {
        void SetTarget(Transform target);

        void SetMaxValue(int value);

        void SetInitialValue(int value);

        void SetValue(int value);

        void SetColor(bool isLocal);

        void UpdatePosition();

        GameObject GetGameObject();
    }
}
