/*
 * Builds a fixed table that maps each sound id to a SoundConfig naming its audio clip, and hands
 * it out either as a read-only list or one entry at a time. The table is built on the first GetAll
 * call and reused afterwards. Get reads the same dictionary, so it needs GetAll to have run first.
 * Several ids share one clip name, and each of them still gets its own config carrying its own id.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Domain.Model;
using Domain.Repository;
using Sound;

namespace Data
{
    public class SoundConfigRepository : ISoundConfigRepository
    {
        /// <summary>
        /// Lookup by id, filled by GetAll and null until the first GetAll call.
        /// </summary>
        private Dictionary<SoundsId, SoundConfig> _soundConfigs;
        /// <summary>
        /// Cached result of the first GetAll; a non-null value means the table has already been
        /// built.
        /// </summary>
        private ReadOnlyCollection<SoundConfig> _soundConfigsAsList;

        /// <summary>
        /// Builds nothing, so the table is filled lazily on the first GetAll call.
        /// </summary>
        public SoundConfigRepository()
        {
        }

        public ReadOnlyCollection<SoundConfig> GetAll()
        {
            // Later calls return the same read-only list without rebuilding, so every caller
            // shares one instance, and Get keeps reading the dictionary built on the first pass.
            if (_soundConfigsAsList != null)
            {
                return _soundConfigsAsList;
            }

            // Each assignment below goes through the indexer, so a repeated id replaces the
            // earlier entry instead of throwing.
            _soundConfigs = new Dictionary<SoundsId, SoundConfig>();

            //UI SOUNDS
            _soundConfigs[SoundsId.UiAccept] = new SoundConfig("Accept_SFX", SoundsId.UiAccept);
            // These UI entries pass only a clip name and an id, leaving the action and any other
            // settings to the SoundConfig constructor's defaults.
            _soundConfigs[SoundsId.UiNotAllowed] = new SoundConfig("Action_not_allowed_SFX", SoundsId.UiNotAllowed);
            _soundConfigs[SoundsId.UiCancel] = new SoundConfig("Cancel_SFX", SoundsId.UiCancel);
            _soundConfigs[SoundsId.UiLose] = new SoundConfig("Loose_splash_SFX", SoundsId.UiLose);
            _soundConfigs[SoundsId.UiPressButton] = new SoundConfig("Press_button_SFX", SoundsId.UiPressButton);
            // All the spawn ids reuse one clip, and each gets IgnoreIfPlaying; what that action
            // does is decided by whatever plays the config.
            _soundConfigs[SoundsId.SpawnOil] = new SoundConfig("Spawn_troop_SFX", SoundsId.SpawnOil, SoundActions.IgnoreIfPlaying);
            _soundConfigs[SoundsId.SpawnMissile] = new SoundConfig("Spawn_troop_SFX", SoundsId.SpawnMissile, SoundActions.IgnoreIfPlaying);
            _soundConfigs[SoundsId.SpawnFire] = new SoundConfig("Spawn_troop_SFX", SoundsId.SpawnFire, SoundActions.IgnoreIfPlaying);
            _soundConfigs[SoundsId.SpawnBomb] = new SoundConfig("Spawn_troop_SFX", SoundsId.SpawnBomb, SoundActions.IgnoreIfPlaying);
            _soundConfigs[SoundsId.SpawnUnit] = new SoundConfig("Spawn_troop_SFX", SoundsId.SpawnUnit, SoundActions.IgnoreIfPlaying);
            _soundConfigs[SoundsId.UiSwitchTab] = new SoundConfig("Switch_tab_SFX", SoundsId.UiSwitchTab);

            //MUSIC
            _soundConfigs[SoundsId.GameplaySong] = new SoundConfig("Turbo_gameplay", SoundsId.GameplaySong, SoundActions.IgnoreIfPlaying, 1.0f, true);
            // MenuSong, like GameplaySong above and OpenChestWait further down, passes the extra
            // 1.0f and true arguments; these three are the only entries in the table that do.
            _soundConfigs[SoundsId.MenuSong] = new SoundConfig("Turbo_menu_loop", SoundsId.MenuSong, SoundActions.IgnoreIfPlaying, 1.0f, true);
            // UiWin sits under the music heading but is set up like the other effects, and
            // UnitLevelUp and PlayerLevelUp reuse its clip.
            _soundConfigs[SoundsId.UiWin] = new SoundConfig("Win_splash_SFX", SoundsId.UiWin, SoundActions.IgnoreIfPlaying);

            // PLACEHOLDERS
            _soundConfigs[SoundsId.HitRobot] = new SoundConfig("PH_hit_robot", SoundsId.HitRobot, SoundActions.IgnoreIfPlaying);
            // Entries whose clip names start with PH_ are grouped here; the HitRobot entry set
            // just above is overwritten later in the troop section.
            _soundConfigs[SoundsId.AttackBubbles] = new SoundConfig("PH_attack_bubbles", SoundsId.AttackBubbles, SoundActions.IgnoreIfPlaying);
            _soundConfigs[SoundsId.AttackGeneric1] = new SoundConfig("PH_attack_generic1", SoundsId.AttackGeneric1, SoundActions.IgnoreIfPlaying);
            _soundConfigs[SoundsId.AttackGrenade] = new SoundConfig("PH_attack_grenade", SoundsId.AttackGrenade, SoundActions.IgnoreIfPlaying);
            _soundConfigs[SoundsId.AttackRobot] = new SoundConfig("PH_attack_robot", SoundsId.AttackRobot, SoundActions.IgnoreIfPlaying);
            _soundConfigs[SoundsId.AttackScifi] = new SoundConfig("PH_attack_scifi", SoundsId.AttackScifi, SoundActions.IgnoreIfPlaying);
            _soundConfigs[SoundsId.AttackSoft] = new SoundConfig("PH_attack_soft", SoundsId.AttackSoft, SoundActions.IgnoreIfPlaying);
            _soundConfigs[SoundsId.AttackSword] = new SoundConfig("PH_attack_sword", SoundsId.AttackSword, SoundActions.IgnoreIfPlaying);
            _soundConfigs[SoundsId.AttackWip] = new SoundConfig("PH_attack_wip", SoundsId.AttackWip, SoundActions.IgnoreIfPlaying);
            _soundConfigs[SoundsId.AttackWoosh] = new SoundConfig("PH_attack_woosh", SoundsId.AttackWoosh, SoundActions.IgnoreIfPlaying);
            _soundConfigs[SoundsId.AttackZap] = new SoundConfig("PH_attack_zap", SoundsId.AttackZap, SoundActions.IgnoreIfPlaying);
            _soundConfigs[SoundsId.Beep] = new SoundConfig("PH_beep", SoundsId.Beep, SoundActions.IgnoreIfPlaying);

            //Tower sounds
            _soundConfigs[SoundsId.DomeExplosion] = new SoundConfig("Tower_destruction_SFX", SoundsId.DomeExplosion, SoundActions.IgnoreIfPlaying);

            //Troop sounds
            _soundConfigs[SoundsId.HitBoy] = new SoundConfig("Hit_troop_SFX", SoundsId.HitBoy, SoundActions.IgnoreIfPlaying);
            // The hit ids for the different troop kinds all point at one shared clip, each under
            // its own id.
            _soundConfigs[SoundsId.HitCreature] = new SoundConfig("Hit_troop_SFX", SoundsId.HitCreature, SoundActions.IgnoreIfPlaying);
            _soundConfigs[SoundsId.HitCreature2] = new SoundConfig("Hit_troop_SFX", SoundsId.HitCreature2, SoundActions.IgnoreIfPlaying);
            _soundConfigs[SoundsId.HitGhost] = new SoundConfig("Hit_troop_SFX", SoundsId.HitGhost, SoundActions.IgnoreIfPlaying);
            _soundConfigs[SoundsId.HitGirl] = new SoundConfig("Hit_troop_SFX", SoundsId.HitGirl, SoundActions.IgnoreIfPlaying);
            _soundConfigs[SoundsId.HitGrunt] = new SoundConfig("Hit_troop_SFX", SoundsId.HitGrunt, SoundActions.IgnoreIfPlaying);
            _soundConfigs[SoundsId.HitMale] = new SoundConfig("Hit_troop_SFX", SoundsId.HitMale, SoundActions.IgnoreIfPlaying);
            _soundConfigs[SoundsId.HitMonster] = new SoundConfig("Hit_troop_SFX", SoundsId.HitMonster, SoundActions.IgnoreIfPlaying);
            // This second HitRobot assignment replaces the earlier one, so the config kept uses
            // Hit_troop_SFX, and the dictionary ends up with one entry fewer than the number of
            // assignments made.
            _soundConfigs[SoundsId.HitRobot] = new SoundConfig("Hit_troop_SFX", SoundsId.HitRobot, SoundActions.IgnoreIfPlaying);
            _soundConfigs[SoundsId.CrownFree] = new SoundConfig("Crown_free_SFX", SoundsId.CrownFree, SoundActions.IgnoreIfPlaying);
            _soundConfigs[SoundsId.KillTroop] = new SoundConfig("Kill_troop_SFX", SoundsId.KillTroop, SoundActions.IgnoreIfPlaying);

            //Question answer flow
            _soundConfigs[SoundsId.OpenChestWait] = new SoundConfig("Open_crate_A_SFX", SoundsId.OpenChestWait, SoundActions.IgnoreIfPlaying, 1.0f, true);
            // The chest steps each have their own clip, while OpenChestWait above also gets the
            // extra arguments the songs use.
            _soundConfigs[SoundsId.OpenChestAction] = new SoundConfig("Open_crate_B_SFX", SoundsId.OpenChestAction, SoundActions.IgnoreIfPlaying);
            _soundConfigs[SoundsId.OpenChestCardAppears] = new SoundConfig("Open_crate_C_SFX", SoundsId.OpenChestCardAppears, SoundActions.IgnoreIfPlaying);
            _soundConfigs[SoundsId.AnswersAppears] = new SoundConfig("Question_appears_SFX", SoundsId.AnswersAppears, SoundActions.IgnoreIfPlaying);
            _soundConfigs[SoundsId.RightAnswer] = new SoundConfig("Right_answer_SFX", SoundsId.RightAnswer, SoundActions.IgnoreIfPlaying);
            _soundConfigs[SoundsId.WrongAnswer] = new SoundConfig("Wrong_answer_SFX", SoundsId.WrongAnswer, SoundActions.IgnoreIfPlaying);

            //DRAG AND DROP
            _soundConfigs[SoundsId.CardDropAccepted] = new SoundConfig("PH_card_drop_accepted", SoundsId.CardDropAccepted, SoundActions.IgnoreIfPlaying);
            _soundConfigs[SoundsId.CardDropCanceled] = new SoundConfig("PH_card_drop_canceled", SoundsId.CardDropCanceled, SoundActions.IgnoreIfPlaying);
            _soundConfigs[SoundsId.CardReady] = new SoundConfig("PH_card_ready", SoundsId.CardReady, SoundActions.IgnoreIfPlaying);

            //EXPLOSIONS
            _soundConfigs[SoundsId.SmallExplosion] = new SoundConfig("Small_explotion_SFX", SoundsId.SmallExplosion, SoundActions.IgnoreIfPlaying);
            _soundConfigs[SoundsId.BigExplosion] = new SoundConfig("Big_explotion_SFX", SoundsId.BigExplosion, SoundActions.IgnoreIfPlaying);
            _soundConfigs[SoundsId.ProjectileExplosion] = new SoundConfig("Missile_hit_tower_SFX", SoundsId.ProjectileExplosion, SoundActions.IgnoreIfPlaying);

            //FANFARES
            _soundConfigs[SoundsId.SplashFanfare] = new SoundConfig("Turbo_splash", SoundsId.SplashFanfare, SoundActions.IgnoreIfPlaying);
            _soundConfigs[SoundsId.GarvotorFanfare] = new SoundConfig("eterlogo_dolby", SoundsId.GarvotorFanfare, SoundActions.IgnoreIfPlaying);

            //UNIT/PLAYER LEVEL UP
            _soundConfigs[SoundsId.UnitLevelUp] = new SoundConfig("Win_splash_SFX", SoundsId.UnitLevelUp, SoundActions.IgnoreIfPlaying);
            _soundConfigs[SoundsId.PlayerLevelUp] = new SoundConfig("Win_splash_SFX", SoundsId.PlayerLevelUp, SoundActions.IgnoreIfPlaying);

            //VS
            _soundConfigs[SoundsId.VersusFanfare] = new SoundConfig("Versus_SFX", SoundsId.VersusFanfare, SoundActions.IgnoreIfPlaying);

            //Change Lane
            _soundConfigs[SoundsId.OnLane] = new SoundConfig("Switch_tab_SFX", SoundsId.OnLane, SoundActions.IgnoreIfPlaying);
            
            // Copies the values into a new list and wraps it read-only, and the assignment caches
            // it for the check at the top. The order follows the dictionary's enumeration, which
            // is not documented to match the order of insertion.
            return _soundConfigsAsList = _soundConfigs.Values.ToList().AsReadOnly();
        }

        /// <summary>
        /// Throws NullReferenceException before GetAll has run, since _soundConfigs is still null,
        /// and KeyNotFoundException for an id the table never set.
        /// </summary>
        public SoundConfig Get(SoundsId soundId)
        {
            return _soundConfigs[soundId];
        }

    }
}
