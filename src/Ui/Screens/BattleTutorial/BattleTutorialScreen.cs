/*
 * Draws the first-battle tutorial overlay for a presenter that it creates and starts itself, with
 * services taken from the application container. The presenter drives the step methods. Each step
 * moves one shared billboard into the middle or bottom holder, sets its text and expression,
 * highlights chosen UI objects and shows or hides the energy fill effect. Card drags in the hand
 * and clicks on the screen go back to the presenter. A tutorial hand is loaded once and reparented
 * wherever it is needed, and the dome step raises the render queue of the enemy dome particles so
 * they draw over the highlight.
 */
using Assets.Scripts.Tutorial;
using Assets.Scripts.Ui.Screens.Base;
using Assets.Scripts.Ui.Widgets;
using Assets.Scripts.Ui.Widgets.Tutorial;
using DG.Tweening;
using Injection;
using UnityEngine;
using UnityEngine.EventSystems;
using Ui.Widgets;

namespace Ui.Screens.BattleTutorial
{
    public class BattleTutorialScreen : BaseUIScreen<BattleTutorialScreen>, IBattleTutorialView, IPointerClickHandler
    {
        /// <summary>
        /// Message keys handed to BillBoardInfo along with an expression.
        /// </summary>
        private const string MessageKey01 = "tuto_01";
        private const string MessageKey02 = "tuto_02";
        private const string MessageKey03 = "tuto_03";
        private const string MessageKey04 = "tuto_04";
        private const string MessageKey05 = "tuto_05";

        private const string EnemyDomeTag = "EnemyDome";
        private const string HandTutorialPrefab = "UI/Views/Tutorial/HandTutorial";
        
        public Transform BillboardHolderMiddle;
        public Transform BillboardHolderBottom;
        public GameObject QuestionView;
        public GameObject EnergyBar;
        public GameObject HandView;
        public GameObject DomeHandHolder;
        public GameObject ArenaHandHolder;
        public GameObject ArenaBeginHandHolder;
        public GameObject ArenaEndHandHolder;
        public GameObject EnergyFillEffect;
        public GameObject EnergyFillEffectChild;
        

        private BillboardHint _billboardHint;
        private BillboardHintFactory _billboardHintFactory;
        private BattleTutorialPresenter _presenter;
        private UIHighlightView _uiHighlightView;
        private GameObjectHighlightView _gameObjectHighlightView;
        private TutorialHand _tutorialHand;
        private Tweener _tutorialHandTweener;
        
        private const string DomeParticlesTag = "EnemyDomeParticles";
        /// <summary>
        /// A higher Unity render queue draws later; the tutorial value is applied while the domes
        /// are highlighted and the normal value brings the particles back.
        /// </summary>
        private const int DomeParticlesTutorialQueue = 4000;
        private const int DomeParticlesNormalQueue = 3000;
        /// <summary>
        /// Found once in Start by tag and never refreshed.
        /// </summary>
        private GameObject enemyDomeParticlesParent;
        
        /// <summary>
        /// The highlight views and billboard factory are assigned before the presenter starts, so
        /// any view call from its Start finds them ready.
        /// </summary>
        private void Start()
        {
            var container = ApplicationContext.Get().GetApplicationComponent();
            _uiHighlightView = container.GetUIHighlightView();
            _gameObjectHighlightView = container.GetGameObjectHighlightView();
            
            _billboardHintFactory = new BillboardHintFactory();
            
            _presenter = new BattleTutorialPresenter(
                container.GetContexts().game,
                container.GetBattleClientBehavior());
            
            _presenter.AttachView(this);
            _presenter.Start();

            // Only cards already under HandView at this point get the drag handler.
            ForEachCardView(card => card.OnDragCard += OnDragCard);
            
            enemyDomeParticlesParent = GameObject.FindGameObjectWithTag(DomeParticlesTag);
        }

        private void OnDestroy()
        {
            // An inactive screen skips cleanup, so the presenter stays attached and card handlers
            // stay subscribed in that case; an overlay that never started (it is enabled only for
            // the first tutorial match) has neither, and skips it too.
            if (!gameObject.activeSelf || _presenter == null)
                return;
            
            _presenter.DetachView();
            
            ForEachCardView(card => card.OnDragCard -= OnDragCard);
        }

        /// <summary>
        /// Both holders are hidden because the shared billboard may sit in either.
        /// </summary>
        public void HideTutorialMessage()
        {
            BillboardHolderBottom.gameObject.SetActive(false);
            BillboardHolderMiddle.gameObject.SetActive(false);
            
            _uiHighlightView.UnblockAllUIElements();
            HideHighlights();
            ShowEnergyFillEffect();
        }

        public void ShowWelcomeMessage()
        {
            GetOrCreateBillboardHint(BillboardHolderBottom).SetBillboardInfo(new BillBoardInfo(MessageKey01, BillBoardExpression.Rocky7));
            _uiHighlightView.SetUIElements(new[] { _billboardHint.gameObject }).HighlightElements();
            HideEnergyFillEffect();
        }

        public void ShowDomeMessage()
        {
            GetOrCreateBillboardHint(BillboardHolderBottom).SetBillboardInfo(new BillBoardInfo(MessageKey02, BillBoardExpression.Rocky1));
            _uiHighlightView.SetUIElements(new[] { _billboardHint.gameObject }).HighlightElements();
        }

        public void ShowDragCardMessage()
        {
            GetOrCreateBillboardHint(BillboardHolderBottom).SetBillboardInfo(new BillBoardInfo(MessageKey03, BillBoardExpression.Rocky6));
            _uiHighlightView.SetUIElements(new[] { _billboardHint.gameObject }).HighlightElements();
        }

        public void ShowUnitCostMessage()
        {
            GetOrCreateBillboardHint(BillboardHolderBottom).SetBillboardInfo(new BillBoardInfo(MessageKey04, BillBoardExpression.Rocky6));
            HideHighlights();
            // Highlights are cleared, leaving the cost message unhighlighted while the energy fill
            // plays.
            ShowEnergyFillEffect();
        }

        public void ShowAnswerQuestionMessage()
        {
            GetOrCreateBillboardHint(BillboardHolderMiddle).SetBillboardInfo(new BillBoardInfo(MessageKey05, BillBoardExpression.Rocky6));
            // The fill effect objects are passed as ignored elements while the question and energy
            // bar stay highlighted.
            _uiHighlightView.SetUIElements(new[] { _billboardHint.gameObject, QuestionView, EnergyBar })
                .SetIgnoreElements(new [] { EnergyFillEffect, EnergyFillEffectChild})
                .HighlightElements();
            HideEnergyFillEffect();
        }

        public void ShowQuestion(bool show)
        {
            QuestionView.SetActive(show);
        }
        
        public void UnblockAllInput()
        {
            _uiHighlightView.UnblockAllUIElements();
            
            SetCardsEnabled(true);
        }
        
        public void HighlightHandView()
        {
            _uiHighlightView.SetUIElements(new[] { HandView }).HighlightElements();
        }

        public void DisableHandView()
        {
            SetCardsEnabled(false);
        }

        /// <summary>
        /// The old tween is killed on every call, so hiding stops the animation and showing never
        /// stacks tweens. When shown, the hand moves between the begin and end holders, one second
        /// each way, looping forever.
        /// </summary>
        public void ShowCardPointer(bool show)
        {
            if (_tutorialHandTweener != null)
                _tutorialHandTweener.Kill();
            
            ArenaHandHolder.SetActive(show);

            if (show)
            {
                var hand = GetOrCreateTutorialHand(ArenaHandHolder.transform);
                // The hand's own animation is stopped so that only the tween moves it.
                hand.Stop();
                hand.transform.position = ArenaBeginHandHolder.transform.position;
                _tutorialHandTweener = hand.transform
                    .DOMove(ArenaEndHandHolder.transform.position, 1f)
                    .SetLoops(-1, LoopType.Yoyo)
                    .SetEase(Ease.Linear);

                _uiHighlightView.SetUIElements(new[] { hand.gameObject }).HighlightElements();
            }
        }

        public void ShowDomeHighlight(bool show)
        {
            DomeHandHolder.SetActive(show);

            if (show)
            {
                var hand = GetOrCreateTutorialHand(DomeHandHolder.transform);

                var domes = GameObject.FindGameObjectsWithTag(EnemyDomeTag);
                _gameObjectHighlightView.HighlightElements(domes);
                _uiHighlightView.SetUIElements(new[] { hand.gameObject }).HighlightElements();
                
                ChangeRenderQueue(enemyDomeParticlesParent, DomeParticlesTutorialQueue);
            }
            else
            {
                // Hiding clears every UI and world highlight, not only the dome ones.
                HideHighlights();
                ChangeRenderQueue(enemyDomeParticlesParent, DomeParticlesNormalQueue);
            }
        }

        public void HideHighlights()
        {
            _uiHighlightView.HideHighlights();
            _gameObjectHighlightView.HideHighlights();
        }

        public void OnPointerClick(PointerEventData eventData)
        {
            _presenter.TutorialMessageClicked();
        }

        /// <summary>
        /// Keeps a single billboard and reparents it with worldPositionStays false, so it takes the
        /// new holder's layout. The previous holder is not deactivated here.
        /// </summary>
        private BillboardHint GetOrCreateBillboardHint(Transform holder)
        {
            holder.gameObject.SetActive(true);
            _billboardHint = _billboardHint ?? (_billboardHint = _billboardHintFactory.create(holder));
            _billboardHint.transform.SetParent(holder, false);
            return _billboardHint;
        }
        
        /// <summary>
        /// The prefab is loaded and instantiated only on first use; later calls just reparent the
        /// same hand.
        /// </summary>
        private TutorialHand GetOrCreateTutorialHand(Transform holder)
        {
            if (_tutorialHand == null)
            {
                var prefab = Resources.Load<GameObject>(HandTutorialPrefab);
                _tutorialHand = Object.Instantiate(prefab).GetComponent<TutorialHand>();
            }
            
            _tutorialHand.transform.SetParent(holder, false);
            return _tutorialHand;
        }
        
        private void ForEachCardView(System.Action<BattleCardView> action)
        {
            var cards = HandView.GetComponentsInChildren<BattleCardView>();
            foreach (var card in cards)
                action(card);
        }

        private void SetCardsEnabled(bool enable)
        {
            ForEachCardView(card => card.SetEnabled(enable));
        }
        
        /// <summary>
        /// Every drag event of a hand card reaches the presenter, and the handler returns false
        /// each time.
        /// </summary>
        private bool OnDragCard(int slotPosition, Vector2 dragPosition)
        {
            _presenter.CardDragged();
            return false;
        }

        /// <summary>
        /// The activeSelf checks skip SetActive calls that would not change anything.
        /// </summary>
        public void HideEnergyFillEffect()
        {
            if (EnergyFillEffect.activeSelf)
                EnergyFillEffect.SetActive(false);
        }

        public void ShowEnergyFillEffect()
        {
            if (!EnergyFillEffect.activeSelf)
                EnergyFillEffect.SetActive(true);
        }

        /// <summary>
        /// Reading renderer.material gives each child renderer its own material instance, so only
        /// these renderers change queue.
        /// </summary>
        private void ChangeRenderQueue(GameObject parent, int renderQueue)
        {
            var renderers = parent.GetComponentsInChildren<Renderer>();
            foreach (var renderer in renderers)
                renderer.material.renderQueue = renderQueue;
        }

    }
}
