/*
 * Presenter for the chest board widget: it uses the tutorial board while that board has chests and
 * the crown board after that. The constructor records the time left until unlock, the player's
 * crowns and the crown target. OnViewStart starts a one-second countdown if time remains, then
 * picks one widget in this order of priority: timer, crown progress, full crowns. When the
 * countdown ends the widget is picked again with zero seconds, and Clear disposes of the countdown
 * subscription.
 */
using System;
using Assets.Scripts.Domain.Model;
using Assets.Scripts.Domain.Repository;
using Assets.Scripts.Ui.Base;
using Assets.Scripts.Utils.Log;
using Domain.Model;
using Domain.Model.Chest;
using Domain.Repository;
using Garvotor.Tutorial;
using UniRx;

namespace Assets.Scripts.Ui.Widgets
{
	public class CrownChestProgressPresenter : BasePresenter<ICrownChestBoardView>, ICrownChestActions
	{
		private readonly int _secondsToOpen;
		private bool _showNewChestAvailableWhenFull;
		private IObservable<long> _timerObserver;
		private readonly int _currentCrowns;
		private readonly int _maxCrowns;
		private readonly CompositeDisposable _disposables;
		private readonly PlayerChestBoard _crownChestBoard;
		private ITutorialManager _tutorialManager;
	    
		public CrownChestProgressPresenter( IPlayerRepository playerRepository, ISettingsRepository settingsRepository,
			IChestBoardRespository chestBoardRepository, ITutorialManager tutorialManager )
		{
			_tutorialManager = tutorialManager;
			_disposables = new CompositeDisposable();
			
			var player = playerRepository.Get();
			var tutorialChestBoard = chestBoardRepository.GetChestBoard( ChestBoardType.Tutorial );
			var crownChestBoard = chestBoardRepository.GetChestBoard( ChestBoardType.Crown );
			
			_crownChestBoard = tutorialChestBoard.IsEmpty() ? crownChestBoard : tutorialChestBoard;
			// Seconds from the local clock to the board's open time, with the fraction dropped. A
			// time already passed gives zero or less, which skips the timer.
			_secondsToOpen = (int)_crownChestBoard.openChestTime.Subtract(DateTime.Now).TotalSeconds;
			_currentCrowns = player.PlayerCrown.QuantityCrowns;
			
			var matchSettings = settingsRepository.GetMatchSettings();
			_maxCrowns = GetMaxCrowns(matchSettings);
		}

		private void ShowTutorialHandIfRequired()
		{
			if ( _tutorialManager.ShowNewChestHint() )
			{
				GetView().ShowTutorialHand();
			}
		}
		
		private int GetMaxCrowns(MatchSetting matchSettings)
		{
			// The tutorial board uses the tutorial crown target; any other board uses the match
			// target.
			return _crownChestBoard.ChestBoardType == ChestBoardType.Tutorial
				? matchSettings.TutorialSettings.QuantityCrowns
				: matchSettings.QuantityCrowns;
		}

		private void SetWidgets(int currentCrowns, int maxCrowns, int secondsToOpen)
		{
			// Example: 0 seconds with 2 of 3 crowns shows the progress widget; 0 seconds with 3 of
			// 3 shows the full widget.
			if (secondsToOpen > 0)
			{
				GetView().ShowTimerWidget(secondsToOpen);
			}
			else if (currentCrowns < maxCrowns)
			{
				GetView().ShowCrownProgressWidget(currentCrowns, maxCrowns);
			}
			else
			{
				GetView().ShowFullCrownsWidget(ShowNewChestAvailableWhenFull());
			}
		}

		public void OnViewStart()
		{
			InitializeTimerIfRequired(_secondsToOpen);
			SetWidgets(_currentCrowns, _maxCrowns, _secondsToOpen);
			ShowTutorialHandIfRequired();
		}

		private bool ShowNewChestAvailableWhenFull()
		{
			// The tutorial board always shows a new chest as available when full.
			return _showNewChestAvailableWhenFull || _crownChestBoard.ChestBoardType == ChestBoardType.Tutorial;
		}

		private void InitializeTimerIfRequired( int secondsToOpen )
		{
			if ( secondsToOpen <= 0 )
			{
				return;
			}
						
		    // Interval emits 0, 1, 2 and so on, one second apart, and TakeWhile keeps ticks up to
		    // the start value. With 3 seconds, ticks 0 to 3 show 3, 2, 1 and 0, and the tick with
		    // 4 ends the stream.
		    var timerObserver = Observable.Interval( TimeSpan.FromSeconds( 1 ) ).TakeWhile( ( secondsElapsed ) => secondsElapsed <= secondsToOpen );
		    // The subscription is kept in _disposables, so Clear stops it.
		    timerObserver.Subscribe( TimerChanged, OnTimerCompleted ).AddTo(_disposables);
		}

		private void TimerChanged(long secondsElpased)
		{
			GetView().ShowTimerWidget( _secondsToOpen - Convert.ToInt32( secondsElpased ) );
		}

		public void Clear()
		{
			_disposables.Clear();
		}
		
		public new void DetachView()
		{
			base.DetachView();
		}
		
		public void SetShowNewChestAvailableWhenFull( bool showNewChestAvailableWhenFull )
		{
			_showNewChestAvailableWhenFull = showNewChestAvailableWhenFull;
			SetWidgets(_currentCrowns, _maxCrowns, _secondsToOpen);
		}

		private void OnTimerCompleted()
		{
			SetWidgets(_currentCrowns, _maxCrowns, 0);
		}

		public void OpenCrownChest()
		{
			DLog.Info( "Claiming reward" );

			// Only the board's first slot is opened.
			var slot = _crownChestBoard.Slots[0];
			var chestType = slot.Chest.ChestType;
			GetView().OnOpenChest(new ChestInfo(_crownChestBoard.ChestBoardType, slot.Ordinal, chestType));
		}
	}
}
