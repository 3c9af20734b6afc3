/*
 * Scrolls a ScrollRect with a DOTween tween so a given item comes into view, and records whether
 * the user is dragging so ScrollViewComponent can skip centering meanwhile.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Assets.Scripts.Ui.Screens.PolicyAndService
{
	[RequireComponent(typeof(ScrollRect))]
	public class ScrollRectEnsureVisible : MonoBehaviour, IEndDragHandler ,IBeginDragHandler
	{
		private RectTransform _content;
		private const float Duration = 0.01f;
		public RectTransform MaskTransform;
		private ScrollRect _sr;
		public bool Dragging;
		
		private void Awake() 
		{
			_sr = GetComponent<ScrollRect>();
			_content = _sr.content;
		}
		
		public void CenterOnItem(RectTransform target) 
		{
			var viewSize = MaskTransform.rect.size * 0.5f;
			var contentSize = _content.rect.size;
			
			Vector3 pos = _content.InverseTransformPoint(target.parent.TransformPoint(target.anchoredPosition));
			
			pos += Offset(target);
	
			// Normalizes the target position, taken in content space and shifted by a quarter of
			// the target's size. Example: content 1000 wide, mask 200 and pos.x 450 give 450/900 =
			// 0.5, then 0.5 - 0.5 × (100/1000) = 0.45.
			Vector2 normalizedPos = new Vector2(
				Mathf.Clamp01(pos.x / (contentSize.x - viewSize.x)),
				1 - Mathf.Clamp01(pos.y / -(contentSize.y - viewSize.y))
			);
			
			Vector2 pageSize = new Vector2(viewSize.x / contentSize.x, viewSize.y / contentSize.y);
			
			normalizedPos.x -= (1-normalizedPos.x) * pageSize.x;
			normalizedPos.y += normalizedPos.y * pageSize.y;
			
			normalizedPos.x = Mathf.Clamp01(normalizedPos.x);
			normalizedPos.y = Mathf.Clamp01(normalizedPos.y);

			var distance = Mathf.Abs(normalizedPos.x - _sr.normalizedPosition.x);
			var speedFactor = 0.5f;
			// Passed to DONormalizedPos as its duration, so it grows with the horizontal distance:
			// 0.2 × 0.5 / 0.01 = 10.
			var speed = distance * speedFactor / Duration;
			_sr.DONormalizedPos(normalizedPos, speed );
		}
		
		private static Vector3 Offset(RectTransform target)
		{
			return new Vector3(target.rect.size.x, target.rect.size.y, 0) * 0.25f;
		}
		
		public void OnEndDrag(PointerEventData eventData)
		{
			Dragging = false;
		}

		public void OnBeginDrag(PointerEventData eventData)
		{
			Dragging = true;
			// Finishes any running tween at once so it stops moving the content under the user's
			// drag.
			_sr.DOComplete();
		}
	}
}
