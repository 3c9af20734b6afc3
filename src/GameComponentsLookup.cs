/*
 * Maps each component of the Game context to a fixed integer index and keeps, at that same index,
 * a readable name and the System.Type. GameContext passes TotalComponents, componentNames and
 * componentTypes to Entitas when it is constructed. The generated InputMatcher-style code
 * addresses components only through such constants. The three pieces must stay in step: constant
 * N, componentNames[N] and componentTypes[N] all describe the same component. Inserting, removing
 * or reordering one entry therefore means shifting every later constant and both arrays together.
 */
#pragma warning disable 1591
public static class GameComponentsLookup {

    /// <summary>
    /// Indices run contiguously from 0 with no gaps, and each one is a slot in the entity's
    /// component storage, so a gap or a duplicate value would leave a slot unused or make two
    /// components share one.
    /// </summary>
    public const int Age = 0;
    public const int MaxAge = 1;
    public const int Animator = 2;
    public const int Attack = 3;
    public const int AttackCoolDown = 4;
    /// <summary>
    /// AttackDamage (5) and BaseAttackDamage (50) are separate slots with separate types, so an
    /// entity can carry both values side by side.
    /// </summary>
    public const int AttackDamage = 5;
    public const int AttackTiming = 6;
    public const int AttackWindUp = 7;
    public const int DamageAllUnits = 8;
    public const int Damage = 9;
    public const int CollisionInfo = 10;
    public const int Range = 11;
    public const int Size = 12;
    public const int Deck = 13;
    public const int Enemy = 14;
    public const int Active = 15;
    public const int SpawnUnit = 16;
    public const int TargetPriority = 17;
    public const int Targets = 18;
    public const int GemChange = 19;
    public const int PlayerGem = 20;
    public const int Damageable = 21;
    public const int Health = 22;
    public const int Lane = 23;
    public const int LaneNumber = 24;
    public const int LaneOffset = 25;
    public const int Lanes = 26;
    public const int LaneView = 27;
    /// <summary>
    /// Position (28) and WorldPosition (83) are distinct slots: the type at 28 is PositionComponent
    /// from the Movement namespace and the one at 83 is WorldPositionComponent from View.
    /// </summary>
    public const int Position = 28;
    public const int Player = 29;
    public const int SimulationAction = 30;
    public const int StopSimulation = 31;
    public const int Slot = 32;
    public const int SlotCoolDown = 33;
    public const int Step = 34;
    public const int DelayedAction = 35;
    public const int RemainingTime = 36;
    public const int TryPlayCard = 37;
    public const int Action = 38;
    public const int Building = 39;
    public const int Flying = 40;
    public const int PlayerBuildings = 41;
    public const int TargetType = 42;
    public const int Resource = 43;
    /// <summary>
    /// The same DestroyingComponent type is also registered in the Input context, where
    /// InputComponentsLookup gives it index 0; indices are per context, so 53 is valid only for
    /// Game entities.
    /// </summary>
    public const int View = 44;
    /// <summary>
    /// Other names are the type name minus its Component suffix; here the type itself is called
    /// UITransaction, so the name is the full type name.
    /// </summary>
    public const int UITransaction = 45;
    public const int Ai = 46;
    public const int Arena = 47;
    public const int ArenaView = 48;
    public const int AreaDamage = 49;
    public const int BaseAttackDamage = 50;
    public const int Damaged = 51;
    public const int SplashDamage = 52;
    public const int Destroying = 53;
    public const int Dome = 54;
    public const int DomeView = 55;
    public const int AttackReady = 56;
    public const int Dying = 57;
    public const int HealthBar = 58;
    public const int HeroAnimationParameters = 59;
    public const int Hero = 60;
    public const int CardHover = 61;
    public const int RadialLaneSelection = 62;
    public const int MatchEnded = 63;
    public const int Projectile = 64;
    public const int ProjectileView = 65;
    public const int AnswerQuestion = 66;
    public const int RenderGroup = 67;
    public const int Rotation = 68;
    public const int IgnoreMatchFinish = 69;
    public const int Sound = 70;
    public const int StopAllSounds = 71;
    public const int PeriodicDamagingAura = 72;
    public const int PeriodicDamagingAuraTime = 73;
    public const int Tackle = 74;
    public const int TeamMaterials = 75;
    /// <summary>
    /// The type at index 76 is Assets.Scripts.Game.Unit.UnitComponent, while its neighbours come
    /// from the Game namespace; the position in the list, not the namespace, decides the index.
    /// </summary>
    public const int Unit = 76;
    public const int UnitView = 77;
    /// <summary>
    /// BaseVelocity (78), VelocityBuff (80) and Velocity (81) each have their own slot and type, so
    /// one entity can hold all three at once.
    /// </summary>
    public const int BaseVelocity = 78;
    public const int BuffAllUnitsVelocity = 79;
    public const int VelocityBuff = 80;
    public const int Velocity = 81;
    public const int DamageFeedback = 82;
    public const int WorldPosition = 83;

    /// <summary>
    /// Equals the highest index plus one (83 + 1 = 84) and the length of both arrays below;
    /// GameContext sizes the context with it, so it must grow whenever a constant is added.
    /// </summary>
    public const int TotalComponents = 84;

    /// <summary>
    /// Readable names in index order, so componentNames[Health] is "Health" at entry 22. They go
    /// into the ContextInfo for messages and debugging, and matchers attach them for readable
    /// descriptions, as InputMatcher does for its own context.
    /// </summary>
    public static readonly string[] componentNames = {
        "Age",
        "MaxAge",
        "Animator",
        "Attack",
        "AttackCoolDown",
        "AttackDamage",
        "AttackTiming",
        "AttackWindUp",
        "DamageAllUnits",
        "Damage",
        "CollisionInfo",
        "Range",
        "Size",
        "Deck",
        "Enemy",
        "Active",
        "SpawnUnit",
        "TargetPriority",
        "Targets",
        "GemChange",
        "PlayerGem",
        "Damageable",
        "Health",
        "Lane",
        "LaneNumber",
        "LaneOffset",
        "Lanes",
        "LaneView",
        "Position",
        "Player",
        "SimulationAction",
        "StopSimulation",
        "Slot",
        "SlotCoolDown",
        "Step",
        "DelayedAction",
        "RemainingTime",
        "TryPlayCard",
        "Action",
        "Building",
        "Flying",
        "PlayerBuildings",
        "TargetType",
        "Resource",
        "View",
        "UITransaction",
        "Ai",
        "Arena",
        "ArenaView",
        "AreaDamage",
        "BaseAttackDamage",
        "Damaged",
        "SplashDamage",
        "Destroying",
        "Dome",
        "DomeView",
        "AttackReady",
        "Dying",
        "HealthBar",
        "HeroAnimationParameters",
        "Hero",
        "CardHover",
        "RadialLaneSelection",
        "MatchEnded",
        "Projectile",
        "ProjectileView",
        "AnswerQuestion",
        "RenderGroup",
        "Rotation",
        "IgnoreMatchFinish",
        "Sound",
        "StopAllSounds",
        "PeriodicDamagingAura",
        "PeriodicDamagingAuraTime",
        "Tackle",
        "TeamMaterials",
        "Unit",
        "UnitView",
        "BaseVelocity",
        "BuffAllUnitsVelocity",
        "VelocityBuff",
        "Velocity",
        "DamageFeedback",
        "WorldPosition"
    };

    /// <summary>
    /// Component types in the same index order, so componentTypes[i] is the class stored under
    /// index i. For example, componentTypes[28] is PositionComponent for the Position constant. A
    /// type at the wrong position would mislabel that index in the context's info.
    /// </summary>
    public static readonly System.Type[] componentTypes = {
        typeof(Assets.Scripts.Game.Age.AgeComponent),
        typeof(Assets.Scripts.Game.Age.MaxAgeComponent),
        typeof(Assets.Scripts.Game.Animation.AnimatorComponent),
        typeof(Assets.Scripts.Game.Attack.AttackComponent),
        typeof(Assets.Scripts.Game.Attack.AttackCoolDownComponent),
        typeof(Assets.Scripts.Game.Attack.AttackDamageComponent),
        typeof(Assets.Scripts.Game.Attack.AttackTimingComponent),
        typeof(Assets.Scripts.Game.Attack.AttackWindUpComponent),
        typeof(Assets.Scripts.Game.Attack.DamageAllUnitsComponent),
        typeof(Assets.Scripts.Game.Attack.DamageComponent),
        typeof(Assets.Scripts.Game.Collision.CollisionInfoComponent),
        typeof(Assets.Scripts.Game.Collision.RangeComponent),
        typeof(Assets.Scripts.Game.Collision.SizeComponent),
        typeof(Assets.Scripts.Game.Deck.DeckComponent),
        typeof(Assets.Scripts.Game.Enemy.EnemyComponent),
        typeof(Assets.Scripts.Game.Fight.ActiveComponent),
        typeof(Assets.Scripts.Game.Fight.SpawnUnitComponent),
        typeof(Assets.Scripts.Game.Fight.TargetPriorityComponent),
        typeof(Assets.Scripts.Game.Fight.TargetsComponent),
        typeof(Assets.Scripts.Game.Gem.GemChangeComponent),
        typeof(Assets.Scripts.Game.Gem.PlayerGemComponent),
        typeof(Assets.Scripts.Game.Health.DamageableComponent),
        typeof(Assets.Scripts.Game.Health.HealthComponent),
        typeof(Assets.Scripts.Game.Lane.LaneComponent),
        typeof(Assets.Scripts.Game.Lane.LaneNumberComponent),
        typeof(Assets.Scripts.Game.Lane.LaneOffsetComponent),
        typeof(Assets.Scripts.Game.Lane.LanesComponent),
        typeof(Assets.Scripts.Game.Lane.LaneViewComponent),
        typeof(Assets.Scripts.Game.Movement.PositionComponent),
        typeof(Assets.Scripts.Game.Player.PlayerComponent),
        typeof(Assets.Scripts.Game.Simulation.SimulationActionComponent),
        typeof(Assets.Scripts.Game.Simulation.StopSimulationComponent),
        typeof(Assets.Scripts.Game.Slot.SlotComponent),
        typeof(Assets.Scripts.Game.Slot.SlotCoolDownComponent),
        typeof(Assets.Scripts.Game.Tick.StepComponent),
        typeof(Assets.Scripts.Game.Time.DelayedActionComponent),
        typeof(Assets.Scripts.Game.Time.RemainingTimeComponent),
        typeof(Assets.Scripts.Game.TryPlayCard.TryPlayCardComponent),
        typeof(Assets.Scripts.Game.Unit.ActionComponent),
        typeof(Assets.Scripts.Game.Unit.BuildingComponent),
        typeof(Assets.Scripts.Game.Unit.FlyingComponent),
        typeof(Assets.Scripts.Game.Unit.PlayerBuildingsComponent),
        typeof(Assets.Scripts.Game.Unit.TargetTypeComponent),
        typeof(Assets.Scripts.Game.View.ResourceComponent),
        typeof(Assets.Scripts.Game.View.ViewComponent),
        typeof(Assets.Scripts.Ui.Base.UITransaction),
        typeof(Game.Ai.AiComponent),
        typeof(Game.Arena.ArenaComponent),
        typeof(Game.Arena.ArenaViewComponent),
        typeof(Game.Attack.AreaDamageComponent),
        typeof(Game.Attack.BaseAttackDamageComponent),
        typeof(Game.Attack.DamagedComponent),
        typeof(Game.Attack.SplashDamageComponent),
        typeof(Game.Destroy.DestroyingComponent),
        typeof(Game.Dome.DomeComponent),
        typeof(Game.Dome.DomeViewComponent),
        typeof(Game.Fight.AttackReadyComponent),
        typeof(Game.Health.DyingComponent),
        typeof(Game.HealthBar.HealthBarComponent),
        typeof(Game.Hero.HeroAnimationParametersComponent),
        typeof(Game.Hero.HeroComponent),
        typeof(Game.Lane.CardHoverComponent),
        typeof(Game.Lane.RadialLaneSelectionComponent),
        typeof(Game.MatchTermination.MatchEndedComponent),
        typeof(Game.Projectile.ProjectileComponent),
        typeof(Game.Projectile.ProjectileViewComponent),
        typeof(Game.Question.AnswerQuestionComponent),
        typeof(Game.Render.RenderGroupComponent),
        typeof(Game.Rotation.RotationComponent),
        typeof(Game.Sound.IgnoreMatchFinishComponent),
        typeof(Game.Sound.SoundComponent),
        typeof(Game.Sound.StopAllSoundsComponent),
        typeof(Game.Specials.PeriodicDamagingAura.PeriodicDamagingAuraComponent),
        typeof(Game.Specials.PeriodicDamagingAura.PeriodicDamagingAuraTimeComponent),
        typeof(Game.Specials.Tackle.TackleComponent),
        typeof(Game.Team.TeamMaterialsComponent),
        typeof(Assets.Scripts.Game.Unit.UnitComponent),
        typeof(Game.Unit.UnitViewComponent),
        typeof(Game.Velocity.BaseVelocityComponent),
        typeof(Game.Velocity.BuffAllUnitsVelocityComponent),
        typeof(Game.Velocity.VelocityBuffComponent),
        typeof(Game.Velocity.VelocityComponent),
        typeof(Game.View.DamageFeedbackComponent),
        typeof(Game.View.WorldPositionComponent)
    };
}
#pragma warning restore 1591
