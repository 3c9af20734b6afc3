/*
 * Identifies each sound ISoundManager plays, stops or queries: UI feedback, spawns, attacks, hits,
 * chests, questions, cards, explosions, fanfares, level-ups and the menu and gameplay songs.
 */
namespace Sound
{
    public enum SoundsId
    {
        /// <summary>
        /// Members take implicit values from 0 in declaration order, so inserting a new member
        /// anywhere but the end shifts every later value, and any stored numeric value would then
        /// map to a different sound.
        /// </summary>
        UiAccept,
        UiNotAllowed,
        UiCancel,
        UiLose,
        UiPressButton,
        SpawnOil,
        SpawnMissile,
        SpawnFire,
        SpawnBomb,
        SpawnUnit,
        UiSwitchTab,
        GameplaySong,
        MenuSong,
        UiWin,
        AttackBubbles,
        AttackGeneric1,
        AttackGrenade,
        AttackRobot,
        AttackScifi,
        AttackSoft,
        AttackSword,
        AttackWip,
        AttackWoosh,
        AttackZap,
        Beep,
        DomeExplosion,
        HitBoy,
        HitCreature,
        HitCreature2,
        HitGhost,
        HitGirl,
        HitGrunt,
        HitMale,
        HitMonster,
        HitRobot,
        CrownFree,
        KillTroop,
        OpenChestWait,
        OpenChestAction,
        OpenChestCardAppears,
        AnswersAppears,
        RightAnswer,
        WrongAnswer,
        CardDropAccepted,
        CardDropCanceled,
        CardReady,
        SmallExplosion,
        BigExplosion,
        ProjectileExplosion,
        SplashFanfare,
        GarvotorFanfare,
        UnitLevelUp,
        PlayerLevelUp,
        VersusFanfare,
        OnLane
    }
}
