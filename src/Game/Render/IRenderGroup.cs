using UnityEngine;

namespace Game.Render
{
    /// <summary>
    /// The renderers of one view, coloured, layered and given a material together.
    /// </summary>
    public interface IRenderGroup
    {
        void SetMaterial(Material material);

        void SetColor(float r, float g, float b);

        void SetZOrder(float z);
    }
}
