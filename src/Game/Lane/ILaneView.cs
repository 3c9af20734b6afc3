using DeterministicSimulation;

namespace Game.Lane
{
    /// <summary>
    /// A lane on the battlefield: where a position along it is drawn, and its selection effects.
    /// </summary>
    public interface ILaneView
    {
        float GetPositionForPercentage(float percentage);

        float GetOffsetForPercentage(float percentage);

        int GetNumber();

        fint GetLength();

        void SetSelected(bool selected);

        void DrawRadialSelectionEffect(float radius, float positionPercentage);

        void HideRadialSelectionEffect();
    }
}
