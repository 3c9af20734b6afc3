/*
 * Base view for a deck or collection card. ReplaceModel fills the portrait, gem cost, copy bar,
 * level label, upgrade arrows and rarity color from a card model and its unit definition. It also
 * works out whether the card is usable (_enable) and whether it is ready to upgrade. Subclasses
 * build on those protected flags and on the shared DOTween sequence, which AnimateFocus starts and
 * SetFocus() rewinds and kills. Card actions go to the CardSelectionView set on the card, which
 * either replaces a deck card or focuses all deck cards.
 */
using System.Collections.Generic;
using Assets.Scripts.Domain.Model;
using Assets.Scripts.Localization;
using Assets.Scripts.Ui.Models;
using Assets.Scripts.Ui.Screens.CardSelection;
using Assets.Scripts.Utils.Log;
using DG.Tweening;
using Domain.Model;
using UnityEngine;
using UnityEngine.UI;
using Utils;

namespace Assets.Scripts.Ui.Widgets
{
    public class BaseCardView : MonoBehaviour
    {
	public enum State
	{
		Available = 0,
		Unlocked = 1,
		Locked = 2
	}

	public                                  Image                  CardImage;
	public                                  Image                  CardLockedEffect;
	public                                  Image                  GemHolderImage;
	public                                  Text                   CardCost;
	public                                  Image                  GemFrameImage;
	public                                  GameObject             LevelBarContainer;
	public                                  Image                  LevelBar;
	public                                  Image                  GreenArrow;
	public                                  Image                  YellowArrow;
	public                                  Image                  RarityIndicator;
	public                                  Text                   LevelText;
	public                                  GameObject             UnlockedContainer;

	[HideInInspector]
	public CardSelectionView CardSelectionView;

	[HideInInspector]
	public                                  bool                   IsInDeck;

	[HideInInspector]
	public                                  State                  CurrentState     = State.Available;

	/// <summary>
	/// Set by ReplaceModel: true only for a card that is not empty and not locked. It gates the gem
	/// cost, the unlocked container and the replace action.
	/// </summary>
	protected                               bool                   _enable          = false;
	/// <summary>
	/// True when the card can level up and already holds the copies the next level needs.
	/// </summary>
	protected                               bool                   _isReadyForUpgrade;
	/// <summary>
	/// AnimateFocus and subclass animations both store their sequence here, so SetFocus() can stop
	/// whichever one is running.
	/// </summary>
	protected                               Sequence               _selectionSeq;

	/// <summary>
	/// Width in UI units of a full copy bar; SetLevelBarWithCopies scales it by the copy ratio.
	/// </summary>
	protected const float MaxLevelBarWidth = 170;

	public string Code { get; private set; }
	protected Sound.ISoundManager _soundManager;

        public virtual void Awake() {}

        public virtual void SetVisibilityLevelBar(bool focusEnabled)
        {
	        LevelBarContainer.SetActive( !focusEnabled );
        }

        public virtual void SetFocus(bool enable)
        {
        }

        public void SetFocus()
        {
	        // Rewinding before killing puts the transform back to its scale and rotation from
	        // before the animation, so a stopped pulse or wiggle does not leave the card tilted or
	        // enlarged.
	        if (_selectionSeq != null && _selectionSeq.IsActive())
	        {
		        _selectionSeq.Rewind(true);
		        _selectionSeq.Kill();
	        }
        }

        public virtual void ReplaceModel(CardModel cardModel, UnitDefinition unitDefinition, IPlayer player, bool isLocked)
        {
	        Code = cardModel.Code;
	        _enable = !cardModel.Empty && !isLocked;
	        SetPortrait( unitDefinition.Code );
	        CardCost.text = unitDefinition.Stats.Cost.ToString();

	        // Example: 8 copies against 10 required gives false, so an upgradeable card shows the
	        // yellow arrow and the normal bar color; 10 of 10 gives the green arrow and the golden
	        // bar.
	        bool enoughCopies = cardModel.CurrentCopies >= cardModel.CopiesRequiredForNextLevel;
	        _isReadyForUpgrade = cardModel.Upgradeable && enoughCopies;

	        SetVisibilityGemCost( _enable );
	        // This is a virtual call: in CardView it hides the border, and CardView.ReplaceModel
	        // then sets the border again after this base method returns.
	        SetFocus( true );
	        SetLevelBarWithCopies(cardModel.CurrentCopies, cardModel.CopiesRequiredForNextLevel);
	        SetLevelText( cardModel.CurrentLevel );

	        LevelBar.enabled = cardModel.Upgradeable;
	        if ( LevelBar.enabled )
	        {
		        LevelBar.color = _isReadyForUpgrade ? Colors.GoldenColor : Colors.NormalBarColor;
	        }

	        GreenArrow.enabled = _isReadyForUpgrade;
	        YellowArrow.enabled = cardModel.Upgradeable && !enoughCopies; 

	        // A locked card shows the locked color in place of its rarity color.
	        RarityIndicator.color = isLocked ? Colors.LockedCardColor : GetColorByRarity( unitDefinition.Rarity );
	        CardLockedEffect.enabled = isLocked;
	        UnlockedContainer.SetActive(_enable);
        }

        protected void SetPortrait( string code)
        {
	        Sprite portrait = CardViewUtils.GetCardSpriteByModelCode( code );

	        if (portrait != null)
	        {
		        CardImage.sprite = portrait;
	        }
	        else
	        {
		        DLog.Error( "Couldn't find portrait for unit \"" + code + "\"" );
	        }
        }

        protected Color GetColorByRarity(RarityType rarity)
        {
            // Any rarity not listed falls back to the normal color.
            switch (rarity)
            {
                case RarityType.Normal:
                    return Colors.RarityNormalColor;
                case RarityType.Rare:
                    return Colors.RarityRareColor;
                case RarityType.Epic:
                    return Colors.RarityEpicColor;
                case RarityType.Legendary:
                    return Colors.RarityLegendaryColor;
                default:
                    return Colors.RarityNormalColor;
            }
        }

        protected void OnActionReplaceConfirmed()
        {
	        // Empty or locked cards ignore the action.
	        if ( !_enable )
		        return;

	        // A deck card is replaced through the selection view; a collection card instead has
	        // the selection view focus every deck card.
	        if ( IsInDeck )
	        {
		        CardSelectionView.ReplaceCard( this );
	        }
	        else
	        {
		        CardSelectionView.FocusAllDeckCards();
	        }
        }

        public void AnimateFocus()
        {
	        // Scales up to 110% over 0.2 s and back to 100% over 0.2 s, and plays once.
	        _selectionSeq = DOTween.Sequence();
	        _selectionSeq.Append(transform.DOScale(new Vector3(1.1f, 1.1f, 1f), 0.2f))
	                     .Append(transform.DOScale(new Vector3(1f, 1f, 1f), 0.2f));
        }

        protected void SetVisibilityGemCost(bool enable)
        {
	        @GemHolderImage.enabled = enable;
	        CardCost.enabled = enable;
	        GemFrameImage.enabled = enable;
        }

	    public void SetLevelBarWithCopies(int value, int total)
	    {
            var rect = LevelBar.rectTransform.rect;
		    // Width is 170 times the copy ratio, capped at 1: 5 of 10 copies gives 85, while 12 of
		    // 10 stays at 170. The height is kept.
		    LevelBar.rectTransform.sizeDelta = new Vector2( MaxLevelBarWidth * Mathf.Min( 1, value / (float)total ), rect.height );
	    }

        public void SetLevelText(int value)
        {
	        // The level number fills the "level" placeholder of the label's localization
	        // component, so the final text comes from the localized template.
	        var replaces = new Dictionary<string, object> {{"level", value.ToString()}};
            LocalizationHelper.RefreshDynamicLabel( LevelText.GetComponent<LabelLocalization>(), replaces );
        }
    }
}
