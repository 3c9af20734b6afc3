/*
 * Deck or collection card built on BaseCardView. It adds click handling, a remove/replace button,
 * an upgrade border, and locked or coming-soon overlays. A click goes to the CardSelectionView as
 * a deck selection or a collection selection depending on IsInDeck.
 */
using Assets.Scripts.Domain.Model;
using Assets.Scripts.Ui.Models;
using Assets.Scripts.Ui.Screens.CardSelection;
using DG.Tweening;
using Domain.Model;
using UnityEngine;
using UnityEngine.UI;
using Utils;

namespace Assets.Scripts.Ui.Widgets
{
    public class CardView : BaseCardView
    {
	    public Button     CardInputButton;
	    public Button     ActionRemoveButton;
	    public Image      CardBorder;
	    public GameObject LockedContainer;
	    public GameObject ComingSoonContainer;


	    public override void Awake()
	    {
		    // Each button gets two listeners: the action itself and the press sound.
		    CardInputButton.onClick.AddListener(OnCardClicked);
				ActionRemoveButton.onClick.AddListener( OnActionReplaceConfirmed );
				CardInputButton.onClick.AddListener( OnCommontButtonPressed );
				ActionRemoveButton.onClick.AddListener( OnCommontButtonPressed );
				if (CardBorder != null)
				{
					CardBorder.enabled = false;
				}
		    _soundManager = ApplicationContext.Get().GetApplicationComponent().GetSoundFxManager();
		}

	    private void OnCommontButtonPressed()
		{
		    _soundManager.Play( Sound.SoundsId.UiPressButton );
		}

		protected void OnCardClicked()
	    {
		    // The locked state is checked first and _enable second, so neither a locked card nor
		    // an empty card reaches the selection view.
		    if ( CurrentState == State.Locked )
			    return;
		
		    if (_enable)
		    {
			    if (IsInDeck)
			    {
				    CardSelectionView.DeckCardSelected( this );
			    }
			    else
			    {
				    CardSelectionView.CollectionCardSelected( this, true );
			    }
		    }
	    }

        /// <summary>
        /// Stops any running animation, then shows the border when focus is off and hides it when
        /// focus is on.
        /// </summary>
        public override void SetFocus(bool enable)
        {
	        SetFocus();
            if (CardBorder != null)
	            CardBorder.enabled = !enable;
        }

        /// <summary>
        /// Declared with new, so only calls made through a CardView reference reach this version;
        /// calls through a BaseCardView reference run only the base method.
        /// </summary>
        public new virtual void ReplaceModel(CardModel cardModel, UnitDefinition unitDefinition, IPlayer player, bool isLocked)
        {
	        base.ReplaceModel( cardModel, unitDefinition, player, isLocked );
	        SetVisibilityActionRemove( false );

	        if (CardBorder != null)
	        {
		        // Runs after the base call and undoes the border hide from its SetFocus(true). A
		        // card ready to upgrade gets an active golden border; on any other card the border
		        // object is inactive.
		        CardBorder.color = _isReadyForUpgrade ? Colors.GoldenColor : Color.white;
		        CardBorder.gameObject.SetActive( _isReadyForUpgrade );
		        CardBorder.enabled = true;
	        }

	        if ( LockedContainer != null )
		        LockedContainer.SetActive( !_enable );

	        if (ComingSoonContainer != null)
		        ComingSoonContainer.SetActive(false);
        }

        public void SetAsComingSoon()
        {
	        // Hides both the unlocked and the locked content, so only the coming-soon overlay
	        // remains.
	        UnlockedContainer.SetActive(false);

	        if ( LockedContainer != null )
		        LockedContainer.SetActive(false);

	        if ( ComingSoonContainer != null )
		        ComingSoonContainer.SetActive(true);
        }

        public void AnimateSelection()
        {
	        _selectionSeq = DOTween.Sequence();
	        // Tilts between +1 and -1 degree every 0.1 s and loops forever, until SetFocus() kills
	        // _selectionSeq.
	        _selectionSeq.Append( transform.DORotate( new Vector3( 0, 0, 1 ), 0.1f ) )
	                     .Append( transform.DORotate( new Vector3( 0, 0, -1 ), 0.1f ) )
	                     .SetLoops(-1);
        }

        public void SetVisibilityActionRemove( bool focusEnabled )
        {
	        if (ActionRemoveButton != null)
		        ActionRemoveButton.gameObject.SetActive( focusEnabled );
        }

        public void ShowTutorialHand( Transform holder )
        {
	        holder.position = transform.position;
        }
    }
}
