/*
 * Opens a chest on the server and drives the reward reveal on the view. OpenChest(ChestInfo)
 * requests the opening for the stored user and the chest's board slot. On success the reward is
 * granted, the new chest board stored and OpenChest(ChestType, ChestReward) shows the reward.
 * Showing and claiming can happen in either order: the open button sets _rewardClaimed and returns
 * if no reward has arrived yet, and the later reward call replays the claim. A claim reveals one
 * card per second, the coins card first.
 */
using System;
using System.Collections.Generic;
using Assets.Scripts.Data.Log.Amplitude;
using Assets.Scripts.Domain.Model;
using Assets.Scripts.Domain.Repository;
using Assets.Scripts.Ui.Base;
using Assets.Scripts.Utils.Log;
using Domain.Model.Chest;
using Domain.Service;
using Garvotor.Tutorial;
using UniRx;
using Utils.Subscriber;

namespace Ui.Screens.OpenChest
{
    public class OpenChestPresenter : BasePresenter<IOpenChestView>
    {
        private readonly IEventLogger _eventLogger;
        private readonly IChestBoardRespository _chestBoardRepository;
        private readonly IItemGranterService _itemGranterService;
        private readonly ITutorialManager _tutorialManager;
        private ChestInfo _chestInfo;
        private ChestReward _chestReward;
        private ChestType _chestType;
        /// <summary>
        /// Set as soon as the open button is pressed, even before the reward is known, so the
        /// reward's arrival can replay the claim.
        /// </summary>
        private bool _rewardClaimed;
        private readonly User _user;

        public OpenChestPresenter(IEventLogger eventLogger, IUserRepository userRepository,
            IChestBoardRespository chestBoardRepository, ITutorialManager tutorialManager,
            IItemGranterService itemGranterService)
        {
            _eventLogger = eventLogger;
            _tutorialManager = tutorialManager;
            _itemGranterService = itemGranterService;
            // The user is fetched once here; its id and session go with every open request from
            // this presenter.
            _user = userRepository.Get();
            _chestBoardRepository = chestBoardRepository;
        }

        public void OpenChest(ChestInfo info)
        {
            _chestInfo = info;
            _chestBoardRepository.OpenChest(_user.UserId, _user.SessionId, info.ChestBoardType, info.Slot).Subscribe(
                new ResolvedSubscriber<ChestOpenReward>(GetUiResolution(), OnChestOpen, OnOpenChestError));
        }

        private void ShowChestReward(ChestType chestType, ChestReward chestReward)
        {
            GetView().SetRewardCoinsData(chestReward.Coins);
            GetView().SetRewardCardsData(chestReward);
            GetView().PlayChestIdleAnimation();
            GetView().HideCards();
            GetView().SetChestType(chestType);
            LogChestOpen(System.Enum.GetName(chestType.GetType(), chestType));
        }

        private void OnChestOpen(ChestOpenReward chestOpenReward)
        {
            DLog.Info("OnChestOpen!! Actualizar datos");
            _itemGranterService.GrantChest(chestOpenReward);
            _chestBoardRepository.Store(chestOpenReward.PlayerChestBoard);
            // The chest type comes from the ChestInfo saved by OpenChest(ChestInfo), not from the
            // server reply.
            OpenChest(_chestInfo.ChestType, chestOpenReward.ChestReward);
        }

        /// <summary>
        /// Entry point for chests whose reward is already known, such as bought ones, and the last
        /// step after a server open.
        /// </summary>
        public void OpenChest(ChestType chestType, ChestReward chestReward)
        {
            _chestType = chestType;
            _chestReward = chestReward;
            ShowChestReward(chestType, chestReward);
            if (_rewardClaimed)
            {
                OpenChestButtonClicked();
            }
        }

        /// <summary>
        /// Only logs; no reward is set, so a later open button press stops at the null reward
        /// check.
        /// </summary>
        private void OnOpenChestError(System.Exception exception)
        {
            DLog.Error("Error while trying to open a chest");
            DLog.Exception(exception);
        }

        private void LogChestOpen(string chestType)
        {
            IDictionary<string, object> eventProperties = new Dictionary<string, object>();
            eventProperties.Add(UserPropertyName.ChestType.ToString(), chestType);
            _eventLogger.LogEventWithListUserDataEvent(EventName.ChestOpen, eventProperties);
        }

        public void CloseButtonClicked()
        {
            GetView().CloseDialog();
            if (_tutorialManager.ShouldShowTutorialFinishedMessage() && IsLastTutorialChest())
            {
                GetView().ShowTutorialFinishedPopup();
            }
        }

        private bool IsLastTutorialChest()
        {
            // Only Tutorial_5 counts as the last tutorial chest.
            return _chestType == ChestType.Tutorial_5;
        }

        public void OpenChestButtonClicked()
        {
            _rewardClaimed = true;
            if (_chestReward == null)
            {
                return;
            }

            GetView().PlayChestOpenAnimation();

            // Interval emits 0, 1, 2 and so on, one second apart, with the first value after one
            // second. Take(Count + 1) covers the coins card plus every unit reward. With 3 unit
            // rewards it emits 0 to 3, and index 0 is the coins card the view placed first.
            IObservable<long> observable =
                UniRx.Observable.Interval(System.TimeSpan.FromSeconds(1))
                    .Take(_chestReward.UnitRewards.Count + 1);
            observable.Subscribe((cardIndex) =>
            {
                GetView().AnimateRewardCard((int) cardIndex);
                GetView().PlayChestEjectCardAnimation();
            });
        }
    }
}
