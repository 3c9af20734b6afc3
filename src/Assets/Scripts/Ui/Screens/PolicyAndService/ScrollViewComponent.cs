/*
 * Builds a horizontal age picker of items 0 to 99 inside a ScrollRect, tracks which item sits
 * nearest the scroll position, and styles the items around it by their distance from the center.
 * Create must run first to fill _ageNumberViews, and OnValueChanged must supply the callback,
 * because Start immediately runs the scroll handler, which indexes that list and invokes the
 * callback. On each scroll change the handler maps normalized x to an index and stores the current
 * item for GetCurrentValue. It may also ask ScrollRectEnsureVisible to center that item, then
 * restyles the neighbours and notifies the callback.
 */
using System;
using System.Collections.Generic;
using JetBrains.Annotations;
using UnityEngine;
using UnityEngine.UI;
using Utils;

namespace Assets.Scripts.Ui.Screens.PolicyAndService
{
    public class ScrollViewComponent : MonoBehaviour
    {
        public AnimationCurve StyleCurve;
        public GameObject ItemContainer;
        public GameObject ItemPrefab;
        
        private AgeNumberView _currentAgeNumberView;
        private ScrollRectEnsureVisible _scrollRectEnsureVisible;
        
        private const float InitialPosition = 0f;
        private const float Size = 0.01f;
        private const int MaxItems = 100;
        private const float ItemToShow = 9f;
        private const int QuantityShift = 4;
        private const float RelativePositionX = 0.25f;
        
        /// <summary>
        /// Set when centering on an item begins; while it is set, scroll changes with zero
        /// horizontal velocity return early, so the centering motion does not pick a new item.
        /// </summary>
        private bool _centeringStarted;
        
        private float _maxFontSize;
        private Action _onValueChange;
        private ScrollRect _scrollRect;
        
        private readonly List<AgeNumberView> _ageNumberViews = new List<AgeNumberView>();

        private void Start()
        {
            _scrollRect = GetComponent<ScrollRect>();
            _maxFontSize = ItemPrefab.GetComponent<AgeNumberView>()
                .ageValue.fontSize;
            
            _scrollRect.normalizedPosition = new Vector2(InitialPosition, InitialPosition);
            
            _scrollRectEnsureVisible = _scrollRect.GetComponent<ScrollRectEnsureVisible>();
            
            _scrollRect.onValueChanged.AddListener(OnAgeValueChanged);
            OnAgeValueChanged(_scrollRect.normalizedPosition);

        }

        public void Create()
        {
            CreateAgeNumberViewScroll();
        }

        public Text GetCurrentValue()
        {
            return _currentAgeNumberView.ageValue;
        }

        public void OnValueChanged(Action onValueChange)
        {
            _onValueChange = onValueChange;
        }

        private void CreateAgeNumberViewScroll()
        {
            // The three hidden fillers on each side are not added to _ageNumberViews, so list
            // index and displayed age stay equal: index 25 shows 25.
            CreateAgeNumberView(1); //To force Scroll View width
            CreateAgeNumberView(1); //To force Scroll View width
            CreateAgeNumberView(1); //To force Scroll View width
            
            for (var number = 0; number < MaxItems; number++)
            {
                var enableTextComponent = true;
                var ageNumberView = CreateAgeNumberView(number, enableTextComponent);
                _ageNumberViews.Add(ageNumberView);
            }
            
            CreateAgeNumberView(1); //To force Scroll View width
            CreateAgeNumberView(1); //To force Scroll View width
            CreateAgeNumberView(1); //To force Scroll View width       
        }

        [NotNull]
        private AgeNumberView CreateAgeNumberView(int number = 1, bool textEnabled = false)
        {
            var itemGameObject = Instantiate(ItemPrefab);
            var itemAgeNumberView = itemGameObject.GetComponent<AgeNumberView>();
            
            itemAgeNumberView.ageValue.text = number.ToString();
            itemAgeNumberView.ageValue.enabled = textEnabled;
            
            itemGameObject.transform.SetParent(ItemContainer.transform, false);
            return itemAgeNumberView;
        }
       
        private void OnAgeValueChanged(Vector2 position)
        {
            // Any horizontal velocity during centering means the user scrolled again, so centering
            // is cancelled and selection resumes.
            if(Mathf.Abs(_scrollRect.velocity.x) > InitialPosition && _centeringStarted)
            {
                _centeringStarted = false;
            }
            
            if(_centeringStarted)
            {
                return;
            }
            
            var index = GetIndex(position.x);
            var normalizedIndex = NormalizeIndex(index);
            
            _currentAgeNumberView = _ageNumberViews[normalizedIndex];
            var itemToCenter = _currentAgeNumberView.GetComponent<RectTransform>();
            
            if (!_centeringStarted)
            {
                var maxVelocityReachedToCenter = 500;
                // Centering starts only once the fling has slowed below 500 units per second and
                // no drag is in progress.
                var hasReachedMaxVelocity = Mathf.Abs(_scrollRect.velocity.x) < maxVelocityReachedToCenter;
                if (hasReachedMaxVelocity && !_scrollRectEnsureVisible.Dragging)
                {
                    _centeringStarted = true;
                    _scrollRectEnsureVisible.CenterOnItem(itemToCenter);
                }
            }
            
            SetFontSize(normalizedIndex);
            _onValueChange();
        }
        
        private int NormalizeIndex(int index)
        {
            var indexSize = _ageNumberViews.Count - 1;
            
            // Passes the bounds 0 and Count - 1 (99 for the 100 ages) to MathUtils.Clamp and
            // truncates the result to int.
            return (int) MathUtils.Clamp(index, InitialPosition, indexSize);
        }

        private void SetFontSize(int index)
        {
            // Styles nine items, four on each side of the current one, with position running from
            // -1 to 1 in steps of 0.25, so the current item sits at 0.
            var startIndex = index - QuantityShift;
            var lastIndex = index + QuantityShift;
            for (var i = startIndex; i <= lastIndex; i++)
            {
                var position = getPosition();
                var positionSquared = position * position;
                // Items past either end of the list are skipped, e.g. indexes -4 to -1 when age 0
                // is current.
                if (i >= 0 && i < _ageNumberViews.Count)
                {
                    var ageNumberView = _ageNumberViews[i];
                    
                    // Font curve input is 1 - position²: 1 at the center, 0.9375 for the direct
                    // neighbours, 0 at the outermost items.
                    var fontCurveInput = -positionSquared + 1;
                    ageNumberView.ageValue.fontSize = (int) (_maxFontSize * StyleCurve.Evaluate(fontCurveInput));

                    // Color and alpha use 1 - |position| instead, so the neighbours get 0.75 and
                    // lie three quarters of the way from the edge color to the center color.
                    var centerCloseness = -Mathf.Abs(position) + 1;
                    var centerColor = new Vector3(0.34f, 0.34f, 0.85f);
                    var edgeColor = new Vector3(0.83f, 0.83f, 1.00f);
                    var color = Vector3.Lerp(edgeColor, centerColor, centerCloseness);
                    var alphaCurveInput = Mathf.Lerp(0, 1, centerCloseness);
                    
                    ageNumberView.ageValue.color = new Color(color.x,color.y, color.z, StyleCurve.Evaluate(alphaCurveInput));
                }
                
                float getPosition()
                {
                    return -1 + RelativePositionX * (i - startIndex);//where 0.25 is a relative position with x axis
                }
            }
        }
        
        private int GetIndex(float x)
        {
            // Each 0.01 of normalized x is one item: x 0.37 gives index 37. With positive
            // velocity, 0.0065 is subtracted first, giving 36.35 and then 36 after truncation.
            var index = _scrollRect.velocity.x > InitialPosition 
                ? (x - 0.0065f) / Size 
                : x / Size;
            
            return (int)index;
        }
    }
}
