/*
 * Applies shared visual changes to a set of renderers: a material swap, a _Tint colour or a
 * _ZOrder value. It keeps one MaterialPropertyBlock per renderer, rebuilt whenever the renderer
 * list is set, and routes per-renderer property changes through those blocks.
 */
using System;
using UnityEngine;

namespace Game.Render
{
    public class RenderGroup : MonoBehaviour, IRenderGroup
    {
        public Renderer[] Renderers;

        /// <summary>
        /// Matches Renderers by index. Replace the renderers through SetRenderers so this array is
        /// rebuilt to match.
        /// </summary>
        private MaterialPropertyBlock[] _materialPropertyBlocks;

        private void Awake()
        {
            RefreshMaterialPropertyBlocks();
        }

        public void SetRenderers(Renderer[] renderers)
        {
            Renderers = renderers;
            RefreshMaterialPropertyBlocks();
        }

        private void RefreshMaterialPropertyBlocks()
        {
            _materialPropertyBlocks = CreateMaterialPropertyBlocks(Renderers);
        }

        private MaterialPropertyBlock[] CreateMaterialPropertyBlocks(Renderer[] renderers)
        {
            if (renderers == null)
            {
                // With no renderers, no blocks are made and the array stays null.
                return null;
            }
            var materialPropertyBlocks = new MaterialPropertyBlock[renderers.Length];
            for (var i = 0; i < materialPropertyBlocks.Length; i++)
            {
                materialPropertyBlocks[i] = new MaterialPropertyBlock();
            }

            return materialPropertyBlocks;
        }

        public void SetMaterial(Material material)
        {
            foreach (Renderer renderer in Renderers)
            {
                renderer.material = material;
            }
        }

        private void UpdateRenderersPropertyBlocks(Action<MaterialPropertyBlock> updateBlockCallback)
        {
            for (var i = 0; i < Renderers.Length; i++)
            {
                Renderer renderer = Renderers[i];
                MaterialPropertyBlock materialPropertyBlock = _materialPropertyBlocks[i];
                // Reading the renderer's current block first keeps properties set by earlier
                // calls, so setting the colour leaves _ZOrder in place and the reverse.
                renderer.GetPropertyBlock(materialPropertyBlock);
                updateBlockCallback(materialPropertyBlock);
                renderer.SetPropertyBlock(materialPropertyBlock);
            }
        }

        public void SetColor(float r, float g, float b)
        {
            // Only has an effect on shaders that declare a _Tint colour property.
            UpdateRenderersPropertyBlocks(block => block.SetColor("_Tint", new Color(r, g, b)));
        }

        public void SetZOrder(float z)
        {
            UpdateRenderersPropertyBlocks(block => block.SetFloat("_ZOrder", z));
        }
    }
}
