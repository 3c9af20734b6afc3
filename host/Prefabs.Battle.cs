// The host's placeholder prefabs for the battle: the searching, battle, versus, error and match-over
// screens, the battlefield with its lanes and domes, and the units, projectiles, effects and health
// bars the battle's systems load.
using Assets.Scripts.Game;
using Assets.Scripts.Ui.Widgets;
using Game.Arena;
using Game.Dome;
using Game.HealthBar;
using Game.Lane;
using Game.Projectile.Views;
using Game.Render;
using Game.Team;
using Game.Unit;
using Garvotor.UI;
using Ui.Screens.Battle;
using Ui.Screens.BattleTutorial;
using Ui.Screens.MatchOver;
using Ui.Screens.Versus;
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
    public static partial class Prefabs
    {
        private const int Lanes = 3;
        private const int Answers = 3;

        /// <summary>
        /// The battle's screens, the battlefield, and the units, projectiles and effects.
        /// </summary>
        static partial void RegisterBattle()
        {
            Ui(ScreensPath + "SearchingOpponentScreen", typeof(SearchingOpponentScreen));
            Ui(ScreensPath + "VersusScreen", typeof(VersusScreen));
            Ui(ScreensPath + "BattleErrorScreen");
            RegisterBattleScreen();
            RegisterMatchOverScreen();
            RegisterBattlefield();
            RegisterUnits();
        }

        /// <summary>
        /// The battle screen with its hand card prefab and answer buttons; the tutorial overlay is
        /// on it, disabled, as in the scene.
        /// </summary>
        private static void RegisterBattleScreen()
        {
            var screen = Ui(ScreensPath + "BattleScreen", typeof(BattleScreen), typeof(BattleTutorialScreen));
            var battle = screen.GetComponent<BattleScreen>();
            battle.CardPrefab = Ui("UI/Views/Cards/BattleCard", typeof(BattleCardView));
            battle.AnswerButtons = new AnswerButtonView[Answers];
            for (var i = 0; i < Answers; i++)
            {
                var button = Child(screen, "QuestionContainer/Answer" + i, typeof(Image), typeof(AnswerButtonView));
                Child(button, "Text", typeof(Text));
                battle.AnswerButtons[i] = button.GetComponent<AnswerButtonView>();
            }
            // The health bars follow their targets in screen points, so their container is on the
            // screen's canvas.
            Child(screen, "HealthBars", typeof(HealthBarContainerView));
            screen.GetComponent<BattleTutorialScreen>().enabled = false;
        }

        private static void RegisterMatchOverScreen()
        {
            var screen = Ui(ScreensPath + "MatchOverScreen", typeof(UIGradient), typeof(MatchOverScreen));
            var matchOver = screen.GetComponent<MatchOverScreen>();
            matchOver.Background = screen.GetComponent<UIGradient>();
            Label(matchOver.ResultTitle, "TID_match_{result}");
            matchOver.PlayerMatchOverView = PlayerMatchOver(screen, "Player");
            matchOver.OpponentMatchOverView = PlayerMatchOver(screen, "Opponent");
            matchOver.CrownChestProgressView = Child(screen, "CrownChestProgressView",
                typeof(MainCrownChestProgressView)).GetComponent<MainCrownChestProgressView>();
        }

        /// <summary>
        /// A side of the match-over screen; its rating shows in the medals holder and its rating
        /// change in its own container.
        /// </summary>
        private static PlayerMatchOverView PlayerMatchOver(GameObject screen, string name)
        {
            var view = Child(screen, name, typeof(PlayerMatchOverView)).GetComponent<PlayerMatchOverView>();
            view.Rating.transform.SetParent(view.MedalsHolder.transform, false);
            view.RatingDifference.transform.SetParent(view.RatingDifferenceContainer, false);
            return view;
        }

        /// <summary>
        /// The arena with one lane per number across the field (length along z) and a dome at each
        /// end; the heroes it shows; the health bars.
        /// </summary>
        private static void RegisterBattlefield()
        {
            var battlefield = Resources.CreatePrefab("Battlefield/Battlefield");
            battlefield.AddComponent<ArenaView>();
            for (var number = 0; number < Lanes; number++)
            {
                var lane = Part(battlefield, "Lane" + number).AddComponent<LaneView>();
                lane.transform.localPosition = new Vector3((number - 1) * 3f, 0f, 0f);
                lane.Number = number;
                lane.WidthMargin = 0.5f;
            }
            foreach (var isEnemy in new[] { false, true })
            {
                var dome = Part(battlefield, isEnemy ? "EnemyDome" : "Dome").AddComponent<DomeView>();
                dome.transform.localPosition = new Vector3(0f, 0f, isEnemy ? 7f : -7f);
                dome.IsEnemy = isEnemy;
                var particles = Part(dome.gameObject, "Particles");
                dome.DomeFullHealthParticle.transform.SetParent(particles.transform, false);
                dome.DomeHalfHealthParticle = new[]
                {
                    Part(particles, "Half0").AddComponent<ParticleSystem>(),
                    Part(particles, "Half1").AddComponent<ParticleSystem>()
                };
                if (isEnemy)
                {
                    // The first tutorial battle points at the enemy dome and its particles by tag.
                    dome.tag = "EnemyDome";
                    particles.tag = "EnemyDomeParticles";
                }
            }

            foreach (var hero in new[] { "Hector", "Bonzo" })
            {
                Resources.CreatePrefab("Characters/Heroes/" + hero).AddComponent<Animator>();
            }
            HealthBar(Ui("Battlefield/DomeLifeUI"));
            HealthBar(Ui("UI/Views/UnitHealth/HealthBar"));
        }

        /// <summary>
        /// A named child of a world (not UI) prefab.
        /// </summary>
        private static GameObject Part(GameObject parent, string name)
        {
            var part = new GameObject(name);
            part.transform.SetParent(parent.transform, false);
            return part;
        }

        private static void HealthBar(GameObject bar)
        {
            Child(bar, "DomeLifeBarFill", typeof(Image));
            Child(bar, "DomoLifeText", typeof(Text), typeof(UIStroke));
            bar.AddComponent<DomeHealthBarView>();
        }

        /// <summary>
        /// A model per unit code (the archer and the tank fire a projectile named after them), the
        /// special cards' projectiles, and blank effects; a unit's attack and damage effects and a
        /// projectile's hit effect are the blank children named after their fields.
        /// </summary>
        private static void RegisterUnits()
        {
            foreach (var code in new[] { "SOL", "ARC", "TRI", "GRD", "DRN", "TNK" })
            {
                var unit = Resources.CreatePrefab("Characters/" + code);
                unit.AddComponent<Animator>();
                unit.AddComponent<RenderGroup>();
                unit.AddComponent<TeamMaterials>();
                var view = unit.AddComponent<UnitView>();
                view.Projectile = code == "ARC" || code == "TNK" ? Projectile(code) : null;
            }
            Projectile("ITMA01");
            Projectile("ITMA03").AddComponent<OilBehaviour>();
            Projectile("ITMA04");
            foreach (var effect in new[] { "AttackEffect", "DamageEffect", "HitEffect", "Fire", "FireOrigin",
                         "FireCollision", "FireGadget" })
            {
                Resources.CreatePrefab("Effects/" + effect);
            }
            foreach (var effect in new[] { "Blood", "Explosion", "Dust", "Sparks", "UnitSpawn", "UnitDeath",
                         "CompanionExplosion", "Notes" })
            {
                Resources.CreatePrefab("AttackEffects/" + effect);
            }
        }

        private static GameObject Projectile(string code)
        {
            var projectile = Resources.CreatePrefab("Projectiles/" + code);
            projectile.AddComponent<StraightProjectileView>();
            return projectile;
        }
    }
}
