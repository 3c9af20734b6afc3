/*
 * Unity behaviour on the arena object that spawns hero models. Each SetPlayerHero or
 * SetOpponentHero call loads a model by name under that side's holder transform. It then creates a
 * game entity with the model as its View, flagged as a hero and marked enemy only for the
 * opponent. Contexts are fetched in Start, so these calls need Start to have run first.
 */
using UnityEngine;

namespace Game.Arena
{
    public class ArenaView : MonoBehaviour, IArenaView
    {
        public Transform PlayerHeroHolder;
        public Transform OpponentHeroHolder;

        private Contexts _contexts;
        
        /// <summary>
        /// Each side has its own loader, passed to SetHero together with that side's holder.
        /// </summary>
        private readonly Ui.Utils.HeroModelLoader _playerHeroModelLoader = new Ui.Utils.HeroModelLoader();
        private readonly Ui.Utils.HeroModelLoader _opponentHeroModelLoader = new Ui.Utils.HeroModelLoader();

        void Start()
        {
	        _contexts = ApplicationContext.Get().GetApplicationComponent().GetContexts();
        }

        public void SetPlayerHero(string heroName)
        {
	        SetHero(heroName, false, PlayerHeroHolder, _playerHeroModelLoader);
        }

        public void SetOpponentHero(string heroName)
        {
	        SetHero(heroName, true, OpponentHeroHolder, _opponentHeroModelLoader);
        }

        private void SetHero(string heroName, bool isEnemy, Transform modelHolder, Ui.Utils.ModelLoader modelLoader)
        {
	        var model = modelLoader.LoadModel(heroName, modelHolder);
	        var entity = _contexts.game.CreateEntity();
	        entity.AddView(model);
	        entity.isHero = true;
	        entity.isEnemy = isEnemy;
        }
    }
}
