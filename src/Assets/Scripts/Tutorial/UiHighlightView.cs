/*
 * Dims the UI for a tutorial while keeping chosen UI graphics visible, and separately blocks input
 * on a UI subtree except for listed elements. For highlighting, graphics under the SetUIElements
 * roots that are not in the ignore list get a white copy of the default UI material. The shared
 * default material is then tinted grey, which dims other graphics that use it. HideHighlights
 * undoes this by index, using two parallel lists. BlockUIElements and UnblockAllUIElements use
 * CanvasGroups and destroy only the ones this class added.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Tutorial
{
	public class UIHighlightView
	{
		/// <summary>
		/// One BlockUIElements call: the root whose interaction was turned off and the elements
		/// kept interactive.
		/// </summary>
		private class Group
		{
			public CanvasGroup root;
			public CanvasGroup[] elements;

			public Group(CanvasGroup root, CanvasGroup[] elements)
			{
				this.root = root;
				this.elements = elements;
			}
		}

		private GameObject[] _parentList;
		private GameObject[] _ignoreList;
		private GameObject _backgroundPlane;
        private Material _uiMaterial;
        private Material _uiWhiteMaterial;
		/// <summary>
		/// _uiElements and _originalMaterials are parallel: index i of one pairs with index i of
		/// the other.
		/// </summary>
		private List<Graphic> _uiElements = new List<Graphic>();
		private List<Material> _originalMaterials = new List<Material>();
		private List<Group> _groupList = new List<Group>();
		/// <summary>
		/// CanvasGroups created by GetOrAddComponent; only these are destroyed on unblock.
		/// </summary>
		private HashSet<CanvasGroup> _addedCanvasGroups = new HashSet<CanvasGroup>();
        private Color disableColor = new Color(0.3f, 0.3f, 0.3f, 2f);

		public UIHighlightView()
		{
		}

		public void SetCameraBackgroundPlane(GameObject backgroundPlane)
		{
			_backgroundPlane = backgroundPlane;
		}

		public UIHighlightView SetUIElements(params GameObject[] list)
		{
			_parentList = list;
			return this;
		}

		public UIHighlightView SetIgnoreElements(params GameObject[] list)
		{
			_ignoreList = list;
			return this;
		}

        /// <summary>
        /// SetUIElements and SetCameraBackgroundPlane must be called first, or the loop or
        /// SetActive hits a null.
        /// </summary>
        public UIHighlightView HighlightElements()
        {
            CreateUIMaterial();
            _backgroundPlane.SetActive(true);
            foreach (var go in _parentList)
            {
                // Passing true also collects graphics on inactive children.
                var components = go.GetComponentsInChildren<Graphic>(true);
                // Only a graphic's own object is checked, so ignoring a parent object does not
                // exclude the graphics beneath it.
                var filteredComponents = components.Where(x => !CheckIfMustBeIgnored(x.gameObject, _ignoreList));
                foreach (var graphic in filteredComponents)
                {
                    _originalMaterials.Add(graphic.material);
                   graphic.material = _uiWhiteMaterial;
                    _uiElements.Add(graphic);
                }
            }
            // Tints the shared default material, not the white copy, so highlighted graphics stay
            // white while others using the default material turn grey.
            _uiMaterial.color = disableColor;

            return this;
        }

		private bool CheckIfMustBeIgnored(GameObject gameObject, GameObject[] ignoreList)
		{
			return ignoreList != null && ignoreList.Any(ignoreItem => ignoreItem == gameObject);
		}

		/// <summary>
		/// Runs only once: the white copy is made after setting the default to white, so the copy
		/// keeps white when the default is tinted later.
		/// </summary>
		private void CreateUIMaterial()
		{
			if (_uiMaterial == null)
			{
				_uiMaterial = Graphic.defaultGraphicMaterial;
				_uiMaterial.color = Color.white;
				_uiWhiteMaterial = new Material(_uiMaterial); 
			}
		}

		public UIHighlightView HideHighlights()
		{
			RestoreUIElements();
			return this;
		}

		private void RestoreUIElements()
		{
			_backgroundPlane.SetActive(false);

			if (_uiMaterial == null)
			{
				CreateUIMaterial();
			}

			// Resetting to white undoes the grey tint before the graphics get their original
			// materials back.
			_uiMaterial.color = Color.white;
			var length = _uiElements.Count;

			// Walking backwards lets RemoveAt drop the last pair each time without shifting the
			// indexes still to be read, and it leaves both lists empty.
			for (int i = length - 1; i >= 0; i--)
			{
				_uiElements[i].material = _originalMaterials[i];
				_uiElements.RemoveAt(i);
				_originalMaterials.RemoveAt(i);
			}
		}

		/// <summary>
		/// The root's CanvasGroup stops interaction in its subtree; each listed element sets
		/// ignoreParentGroups so the root's setting does not reach it.
		/// </summary>
		public UIHighlightView BlockUIElements(GameObject root, params GameObject[] availableElements)
		{
			CanvasGroup rootCanvasGroup = GetOrAddComponent(root);
			rootCanvasGroup.interactable = false;

			var elementsCount = availableElements.Length;
			var elementCanvasGroup = new CanvasGroup[elementsCount];
			for (var i = 0; i < elementsCount; i++)
			{
				CanvasGroup canvasGroup = GetOrAddComponent(availableElements[i].gameObject);
				canvasGroup.ignoreParentGroups = true;
				canvasGroup.interactable = true;
				elementCanvasGroup[i] = canvasGroup;
			}

			var group = new Group(rootCanvasGroup, elementCanvasGroup);
			_groupList.Add(group);
			return this;
		}

		private CanvasGroup GetOrAddComponent(GameObject gameObject)
		{
			CanvasGroup canvasGroup = gameObject.GetComponent<CanvasGroup>();
			if (canvasGroup != null)
			{
				return canvasGroup;
			}
			canvasGroup = gameObject.AddComponent<CanvasGroup>();
			_addedCanvasGroups.Add(canvasGroup);
			return canvasGroup;
		}

		public UIHighlightView UnblockAllUIElements()
		{
			Group group;
			// Groups are processed newest first. Root interactable is turned back on even for a
			// CanvasGroup that existed before.
			for (int i = _groupList.Count - 1; i >= 0; i--)
			{
				group = _groupList[i];
				group.root.interactable = true;
				// Only components that were added here are destroyed.
				if (_addedCanvasGroups.Remove(group.root))
				{
					Object.Destroy(group.root);
				}

				for (var j = 0; j < group.elements.Length; j++)
				{
					if (_addedCanvasGroups.Remove(group.elements[j]))
					{
						Object.Destroy(group.elements[j]);
					}
				}

				_groupList.Remove(group);
			}
			return this;
		}
	}
}
