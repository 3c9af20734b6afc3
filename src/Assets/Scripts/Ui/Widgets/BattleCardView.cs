/*
 * In-battle card slot that the player drags out of the hand. A drag starts only while the card is
 * enabled, available and not hidden. During a drag the card shrinks, follows the pointer, and
 * reports both the motion and the drop through events that carry the slot index, leaving the
 * outcome to the listener. The listener then calls ReturnCard to send the card back to where the
 * drag began, either hidden or at full size, and DoInAnimation brings a hidden card back.
 */
using Assets.Scripts.Domain.Model;
using Assets.Scripts.Ui.Screens.CardSelection;
using Assets.Scripts.Utils.Log;
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Assets.Scripts.Ui.Widgets
{
    public class BattleCardView : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
    {
        public GameObject CardContainer;
        public Image      Portrait;
        public Image      CoolDownDisplayer;
        public Text       GemCost;

        /// <summary>
        /// Index of this card in the hand, passed with every drag event.
        /// </summary>
        public int SlotPosition { get; set; }

        private bool    _isActive;
        private bool    _dragging;
        private bool    _isHidden;
        /// <summary>
        /// Position captured when the drag starts; ReturnCard moves the card back here.
        /// </summary>
        private Vector3 _startDragPosition;
        private bool _isEnabled = true;

        public event DragHandler OnDragCard;
        public event DragHandler OnCardDropped;

        private void Awake()
        {
            CoolDownDisplayer.fillAmount = 0;
        }

        public void OnBeginDrag( PointerEventData eventData )
        {
            // Checked once per drag, so changes to these flags do not affect a drag already under
            // way.
            _dragging = _isEnabled && _isActive && !_isHidden;

            if ( !_dragging )
                return;

            _startDragPosition = CardContainer.transform.position;
            CardContainer.transform.DOScale( 0.5f, 0.2f );
        }

        public void OnDrag( PointerEventData eventData )
        {
            if ( !_dragging )
                return;

            if ( OnDragCard != null )
                OnDragCard( SlotPosition, eventData.position );

            // The container follows the pointer in screen space.
            CardContainer.transform.position = eventData.position;
        }

        public void OnEndDrag( PointerEventData eventData )
        {
            if ( !_dragging )
                return;

            // The card stays where it was dropped until a listener calls ReturnCard.
            if ( OnCardDropped != null )
                OnCardDropped( SlotPosition, eventData.position );
        }

        public void SetCard(UnitDefinition unitDefinition)
        {
            var       cardSprite = CardViewUtils.GetCardSpriteByModelCode( unitDefinition.Code );

            if ( cardSprite != null )
            {
                Portrait.sprite = cardSprite;
            }
            else
            {
                DLog.Error( "Couldn't find portrait for unit \"" + unitDefinition.Code + "\"" );
            }

            GemCost.text = unitDefinition.Stats.Cost.ToString();
        }

        public void SetEnabled( bool isEnabled )
        {
            _isEnabled = isEnabled;
        }

        public void SetAvailable(bool available)
        {
            _isActive = available;
            // Unavailable cards are darkened to 15% grey.
            Portrait.color = _isActive ? Color.white : new Color( 0.15f, 0.15f, 0.15f );
        }

        public void UpdateCardUnitCoolDown( float ratio )
        {
            // The ratio runs from 0 to 1, and Image clamps fillAmount to that range.
            CoolDownDisplayer.fillAmount = ratio;
        }

        public void ReturnCard( bool hide )
        {
            if ( hide )
            {
                CardContainer.transform.DOScale( 0, 0.1f );
            }
            else
            {
                CardContainer.transform.DOScale( 1f, 0.4f );
            }

            CardContainer.transform.DOMove( _startDragPosition, 0.2f );
            // A hidden card refuses drags until DoInAnimation clears this flag.
            _isHidden = hide;
        }

        public void DoInAnimation()
        {
            _isHidden = false;
            CardContainer.transform.DOScale( 1f, 0.4f );
            CoolDownDisplayer.fillAmount = 0;
        }
    }
}
