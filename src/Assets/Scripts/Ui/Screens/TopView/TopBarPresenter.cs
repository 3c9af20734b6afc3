/*
 * Fills the top bar from the player repository: each SetValues call reads the player and pushes XP
 * toward the next level, the coin balance and the level to the view. The add-coins button only
 * asks the view to open the shop screen.
 */
using Assets.Scripts.Domain.Repository;
using Assets.Scripts.Ui.Base;
using Assets.Scripts.Ui.Models;

namespace Assets.Scripts.Ui.Screens.TopView
{
    public class TopBarPresenter : BasePresenter<ITopBarView>
    {
        private readonly IPlayerRepository _playerRepository;

        public TopBarPresenter(IPlayerRepository playerRepository)
        {
            _playerRepository = playerRepository;
        }

        public void SetValues()
        {
            // The player is read from the repository on every call rather than cached, so calling
            // SetValues again picks up changed coins or progress.
            var player = _playerRepository.Get();

            var playerUser = player.PlayerProfile;
            var progress = player.PlayerProgress;

            GetView().SetXp(progress.PlayerExperiencePointForLevel, progress.ExperiencePointsForNextLevel);
            GetView().SetSoftCash(playerUser.Coins);
            GetView().SetLevel(progress.Level);
        }

        public void AddCoinsButtonClicked()
        {
            GetView().ShowShopScreen();
        }
    }
}
