/*
 * Shows the player's XP progress, soft cash and level in the top bar, and animates coin gains.
 * Init must run first: it builds a TopBarPresenter from the player repository, attaches this view
 * and wires the add-coins button to the presenter. SetInfo then asks that presenter to push the
 * current values. The public setters form the ITopBarView surface that the presenter receives
 * through AttachView.
 */
using System.Text;
using Assets.Scripts.Domain.Repository;
using Assets.Scripts.Ui.Screens.Base;
using DG.Tweening;
using Injection.Components;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Ui.Screens.TopView
{
    public class TopBarView : BaseUIScreen<ITopBarView>, ITopBarView
    {
        public Text XpProgressText;
        public Image XpProgressBar;
        public Image TileBar;
        public Text SoftCashText;
        public Text LevelAmountText;
        public Button AddCoinsButton;
        public Image SoftCashImage;
        public ParticleSystem CoinParticleSystem;
        
        /// <summary>
        /// Created on first use and reused by every GetString call, so building the XP label does
        /// not allocate a new builder each time.
        /// </summary>
        private StringBuilder _stringBuilder;
        private TopBarPresenter _presenter;

        public void Init()
        {
            IApplicationComponent applicationComponent = ApplicationContext.Get().GetApplicationComponent();
            IPlayerRepository playerRepository = applicationComponent.GetPlayerRepository();

            _presenter = new TopBarPresenter(playerRepository);
            _presenter.AttachView(this);
            
            AddCoinsButton.onClick.AddListener(() =>
            {
                _presenter.AddCoinsButtonClicked();
            });
        }

        /// <summary>
        /// Requires Init to have run, since _presenter is only assigned there.
        /// </summary>
        public void SetInfo()
        {
            _presenter.SetValues();
        }

        /// <summary>
        /// The bar width is the tile bar's width scaled by xp/total. For example, xp 350, total
        /// 1000 and a 200-unit tile give the text "350 / 1000" and a 70-unit bar. The bar keeps its
        /// current height.
        /// </summary>
        public void SetXp(int xp, int total)
        {
            XpProgressText.text = GetString(xp, " / ", total);
            
            Rect rect = XpProgressBar.rectTransform.rect;
            float width = (xp * TileBar.rectTransform.rect.width / total);
      
            XpProgressBar.rectTransform.sizeDelta = new Vector2(width, rect.height);
        }

        public void SetSoftCash(int cash)
        {
            SoftCashText.text = cash.ToString();
        }

        public void SetLevel(int val)
        {
            LevelAmountText.text = val.ToString();
        }

        public void ShowShopScreen()
        {
            UiManager.GetDock().ShowShopScreen();
        }

        private string GetString(params object[] list)
        {
            if (_stringBuilder == null)
            {
                _stringBuilder = new StringBuilder();
            }

            // Clearing first drops the previous call's text, so each result holds only this call's
            // parts.
            _stringBuilder.Remove(0, _stringBuilder.Length);

            for (int i = 0, size = list.Length; i < size; i++)
            {
                _stringBuilder.Append(list[i]);
            }

            return _stringBuilder.ToString();
        }

        /// <summary>
        /// Counts the displayed cash from oldValue to newValue over 1.5 seconds while the text and
        /// coin icon pulse and the coin particles restart. Going from 100 to 250, for example,
        /// makes the label pass through the values in between.
        /// </summary>
        public void ShowAddCoinAnimation(int oldValue, int newValue)
        {
            int currentCoin = oldValue;
            
            AnimateWithScaleAndLoop(SoftCashText.transform);
            AnimateWithScaleAndLoop(SoftCashImage.transform);
            
            ResetCoinParticleSystem();
            
            // The tween writes into the captured local currentCoin, and OnUpdate copies that value
            // to the label on each tween update.
            DOTween.To(() => currentCoin, x => currentCoin = x, newValue, 1.5f)
                .OnUpdate(() =>
                {
                    SetSoftCash(currentCoin);
                });
        }

        private void AnimateWithScaleAndLoop(Transform transformToAnimate)
        {
            // Two yoyo loops scale up to 1.25 over 0.5 seconds and then back, so the transform
            // ends at its starting scale after one second.
            transformToAnimate.DOScale(1.25f, .5f).SetLoops(2, LoopType.Yoyo);
        }

        private void ResetCoinParticleSystem()
        {
            // Stopping before playing restarts the effect from the beginning, even if a previous
            // burst is still playing.
            CoinParticleSystem.Stop();
            CoinParticleSystem.Play();
        }
    }
}
