/*
 * Swaps the material of given objects' renderers for an overlay material while a background plane
 * is shown, and restores the saved materials when the highlight is hidden. The overlay material
 * and background plane must be set before HighlightElements runs, and each HighlightElements call
 * must be followed by HideHighlights before the same renderer is highlighted again.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts.Tutorial
{
	public class GameObjectHighlightView
	{
		private Material _overlayMaterial;
		private GameObject _backgroundPlane;
		/// <summary>
		/// Saved material of each highlighted renderer, so that renderer can be restored.
		/// </summary>
		private readonly Dictionary<Renderer, Material> _originalMaterials = new Dictionary<Renderer, Material>();

		public GameObjectHighlightView()
		{
		}

		public void SetOverlayMaterial(Material overlayMaterial)
		{
			_overlayMaterial = overlayMaterial;
		}

		public void SetCameraBackgroundPlane(GameObject backgroundPlane)
		{
			_backgroundPlane = backgroundPlane;
		}

		public GameObjectHighlightView HighlightElements(params GameObject[] list)
		{
			_backgroundPlane.SetActive(true);

			foreach (var go in list)
			{
				var renderer = go.GetComponent<Renderer>();
				if (!renderer)
				{
					continue;
				}

				// Texture, offset and scale are read before the swap and copied onto the overlay,
				// so the highlight shows the same texture region.
				var material = renderer.material;
				var texture = material.mainTexture;
				var textureOffset = material.mainTextureOffset;
				var textureScale = material.mainTextureScale;

				// Dictionary.Add throws if this renderer is already recorded, which happens when
				// it is highlighted twice with no HideHighlights in between.
				_originalMaterials.Add(renderer, renderer.material);

				renderer.material = _overlayMaterial;
				renderer.material.mainTexture = texture;
				renderer.material.mainTextureOffset = textureOffset;
				renderer.material.mainTextureScale = textureScale;
			}
			return this;
		}

		public GameObjectHighlightView HideHighlights()
		{
			RestoreElements();
			return this;
		}

		private void RestoreElements()
		{
			_backgroundPlane.SetActive(false);
            foreach (var pair in _originalMaterials)
            {
                pair.Key.material = pair.Value;
            }
		    // Clearing lets the same renderers be highlighted again later.
		    _originalMaterials.Clear();
		}
	}
}
