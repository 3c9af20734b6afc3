/// <summary>
/// Supplies one cached GameEntity matcher per component index, each built with AllOf over a single
/// index, so it selects exactly the entities that hold that one component. Every getter follows the
/// same path. On first read its static backing field is null, so it builds the matcher, casts it to
/// the concrete Matcher type, attaches GameComponentsLookup.componentNames and stores it. Later
/// reads return that stored instance. The only shared state is these static fields, one per
/// property, each set once and never cleared here. The 84 properties use indices 0 through 83, each
/// exactly once.
/// </summary>
public sealed class GameMatcher {

    /// <summary>
    /// Backing field for Action. It stays null until the Action getter first runs, then holds that
    /// matcher, since nothing in this class resets it.
    /// </summary>
    static Entitas.IMatcher<GameEntity> _matcherAction;
    /// <summary>
    /// Each field pairs with the property of the same name, and each getter tests and writes only
    /// its own field. Pointing two getters at one field would make them share whichever matcher was
    /// built first.
    /// </summary>
    static Entitas.IMatcher<GameEntity> _matcherActive;
    static Entitas.IMatcher<GameEntity> _matcherAge;
    static Entitas.IMatcher<GameEntity> _matcherAi;
    static Entitas.IMatcher<GameEntity> _matcherAnimator;
    static Entitas.IMatcher<GameEntity> _matcherAnswerQuestion;
    static Entitas.IMatcher<GameEntity> _matcherAreaDamage;
    static Entitas.IMatcher<GameEntity> _matcherArena;
    static Entitas.IMatcher<GameEntity> _matcherArenaView;
    static Entitas.IMatcher<GameEntity> _matcherAttack;
    static Entitas.IMatcher<GameEntity> _matcherAttackCoolDown;
    static Entitas.IMatcher<GameEntity> _matcherAttackDamage;
    static Entitas.IMatcher<GameEntity> _matcherAttackReady;
    static Entitas.IMatcher<GameEntity> _matcherAttackTiming;
    static Entitas.IMatcher<GameEntity> _matcherAttackWindUp;
    static Entitas.IMatcher<GameEntity> _matcherBaseAttackDamage;
    static Entitas.IMatcher<GameEntity> _matcherBaseVelocity;
    static Entitas.IMatcher<GameEntity> _matcherBuffAllUnitsVelocity;
    static Entitas.IMatcher<GameEntity> _matcherBuilding;
    static Entitas.IMatcher<GameEntity> _matcherCardHover;
    static Entitas.IMatcher<GameEntity> _matcherCollisionInfo;
    static Entitas.IMatcher<GameEntity> _matcherDamageAllUnits;
    static Entitas.IMatcher<GameEntity> _matcherDamage;
    static Entitas.IMatcher<GameEntity> _matcherDamageFeedback;
    static Entitas.IMatcher<GameEntity> _matcherDamageable;
    static Entitas.IMatcher<GameEntity> _matcherDamaged;
    static Entitas.IMatcher<GameEntity> _matcherDeck;
    static Entitas.IMatcher<GameEntity> _matcherDelayedAction;
    static Entitas.IMatcher<GameEntity> _matcherDestroying;
    static Entitas.IMatcher<GameEntity> _matcherDome;
    static Entitas.IMatcher<GameEntity> _matcherDomeView;
    static Entitas.IMatcher<GameEntity> _matcherDying;
    static Entitas.IMatcher<GameEntity> _matcherEnemy;
    static Entitas.IMatcher<GameEntity> _matcherFlying;
    static Entitas.IMatcher<GameEntity> _matcherGemChange;
    static Entitas.IMatcher<GameEntity> _matcherHealthBar;
    static Entitas.IMatcher<GameEntity> _matcherHealth;
    static Entitas.IMatcher<GameEntity> _matcherHeroAnimationParameters;
    static Entitas.IMatcher<GameEntity> _matcherHero;
    static Entitas.IMatcher<GameEntity> _matcherIgnoreMatchFinish;
    static Entitas.IMatcher<GameEntity> _matcherLane;
    static Entitas.IMatcher<GameEntity> _matcherLaneNumber;
    static Entitas.IMatcher<GameEntity> _matcherLaneOffset;
    static Entitas.IMatcher<GameEntity> _matcherLaneView;
    static Entitas.IMatcher<GameEntity> _matcherLanes;
    static Entitas.IMatcher<GameEntity> _matcherMatchEnded;
    static Entitas.IMatcher<GameEntity> _matcherMaxAge;
    static Entitas.IMatcher<GameEntity> _matcherPeriodicDamagingAura;
    static Entitas.IMatcher<GameEntity> _matcherPeriodicDamagingAuraTime;
    static Entitas.IMatcher<GameEntity> _matcherPlayerBuildings;
    static Entitas.IMatcher<GameEntity> _matcherPlayer;
    static Entitas.IMatcher<GameEntity> _matcherPlayerGem;
    static Entitas.IMatcher<GameEntity> _matcherPosition;
    static Entitas.IMatcher<GameEntity> _matcherProjectile;
    static Entitas.IMatcher<GameEntity> _matcherProjectileView;
    static Entitas.IMatcher<GameEntity> _matcherRadialLaneSelection;
    static Entitas.IMatcher<GameEntity> _matcherRange;
    static Entitas.IMatcher<GameEntity> _matcherRemainingTime;
    static Entitas.IMatcher<GameEntity> _matcherRenderGroup;
    static Entitas.IMatcher<GameEntity> _matcherResource;
    static Entitas.IMatcher<GameEntity> _matcherRotation;
    static Entitas.IMatcher<GameEntity> _matcherSimulationAction;
    static Entitas.IMatcher<GameEntity> _matcherSize;
    static Entitas.IMatcher<GameEntity> _matcherSlot;
    static Entitas.IMatcher<GameEntity> _matcherSlotCoolDown;
    static Entitas.IMatcher<GameEntity> _matcherSound;
    static Entitas.IMatcher<GameEntity> _matcherSpawnUnit;
    static Entitas.IMatcher<GameEntity> _matcherSplashDamage;
    static Entitas.IMatcher<GameEntity> _matcherStep;
    static Entitas.IMatcher<GameEntity> _matcherStopAllSounds;
    static Entitas.IMatcher<GameEntity> _matcherStopSimulation;
    static Entitas.IMatcher<GameEntity> _matcherTackle;
    static Entitas.IMatcher<GameEntity> _matcherTargetPriority;
    static Entitas.IMatcher<GameEntity> _matcherTargetType;
    static Entitas.IMatcher<GameEntity> _matcherTargets;
    static Entitas.IMatcher<GameEntity> _matcherTeamMaterials;
    static Entitas.IMatcher<GameEntity> _matcherTryPlayCard;
    static Entitas.IMatcher<GameEntity> _matcherUITransaction;
    static Entitas.IMatcher<GameEntity> _matcherUnit;
    static Entitas.IMatcher<GameEntity> _matcherUnitView;
    static Entitas.IMatcher<GameEntity> _matcherVelocityBuff;
    static Entitas.IMatcher<GameEntity> _matcherVelocity;
    static Entitas.IMatcher<GameEntity> _matcherView;
    static Entitas.IMatcher<GameEntity> _matcherWorldPosition;

    /// <summary>
    /// Action yields AllOf(38). An entity matches only while it holds the component at index 38,
    /// and every read after the first returns the same object.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> Action {
        get {
            // This null test is the lazy-creation check. With no static constructor or
            // initializer, the field is null until this branch fills it, so the matcher is
            // allocated on first use rather than when the class loads.
            if(_matcherAction == null) {
                // AllOf is declared to return the IMatcher interface, and the cast to
                // Matcher<GameEntity> is needed because componentNames is set on the concrete
                // class. The cast relies on AllOf handing back that concrete type; any other type
                // would throw InvalidCastException here.
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(38);
                // componentNames lets the matcher show component names instead of bare indices
                // when it is turned into a string, for example in debug output. Matching itself
                // reads only the index, so the literal above must line up with the position in
                // this same names list, or the printed label would name a different component.
                matcher.componentNames = GameComponentsLookup.componentNames;
                // The matcher is stored only after its names are attached, so whatever the field
                // holds is already fully set up.
                _matcherAction = matcher;
            }

            // Every caller that reads Action shares this one instance.
            return _matcherAction;
        }
    }

    /// <summary>
    /// Active filters on index 15, far from Action's 38 even though the two sit side by side here.
    /// The properties are ordered by name, not by index.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> Active {
        get {
            if(_matcherActive == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(15);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherActive = matcher;
            }

            return _matcherActive;
        }
    }

    /// <summary>
    /// Age uses index 0, the first slot in the component list. Zero is a valid index here, so
    /// AllOf(0) matches entities holding that first component.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> Age {
        get {
            if(_matcherAge == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(0);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherAge = matcher;
            }

            return _matcherAge;
        }
    }

    /// <summary>
    /// Ai reads index 46. An entity that gains that component starts satisfying this matcher, and
    /// it stops as soon as the component is removed.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> Ai {
        get {
            if(_matcherAi == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(46);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherAi = matcher;
            }

            return _matcherAi;
        }
    }

    /// <summary>
    /// Animator checks index 2, one of the low indices next to Age at 0 and MaxAge at 1.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> Animator {
        get {
            if(_matcherAnimator == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(2);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherAnimator = matcher;
            }

            return _matcherAnimator;
        }
    }

    /// <summary>
    /// AnswerQuestion uses index 66. No other property here asks for 66, so this is the only
    /// matcher in the class that selects on it.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> AnswerQuestion {
        get {
            if(_matcherAnswerQuestion == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(66);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherAnswerQuestion = matcher;
            }

            return _matcherAnswerQuestion;
        }
    }

    /// <summary>
    /// AreaDamage selects on index 49, while Arena and ArenaView, listed after it, take 47 and 48.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> AreaDamage {
        get {
            if(_matcherAreaDamage == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(49);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherAreaDamage = matcher;
            }

            return _matcherAreaDamage;
        }
    }

    /// <summary>
    /// Arena uses index 47. AllOf names just this one index, so any other components the entity
    /// holds do not affect the result.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> Arena {
        get {
            if(_matcherArena == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(47);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherArena = matcher;
            }

            return _matcherArena;
        }
    }

    /// <summary>
    /// ArenaView uses index 48. An entity holding both Arena and ArenaView satisfies both matchers
    /// separately, because neither excludes the other.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> ArenaView {
        get {
            if(_matcherArenaView == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(48);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherArenaView = matcher;
            }

            return _matcherArenaView;
        }
    }

    /// <summary>
    /// Attack starts a run of consecutive indices: Attack 3, AttackCoolDown 4 and AttackDamage 5,
    /// then AttackTiming 6 and AttackWindUp 7 after AttackReady breaks the listing.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> Attack {
        get {
            if(_matcherAttack == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(3);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherAttack = matcher;
            }

            return _matcherAttack;
        }
    }

    /// <summary>
    /// AttackCoolDown checks index 4 alone. Each matcher here holds exactly one index, so selecting
    /// entities that have both Attack and its cooldown needs a matcher built elsewhere.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> AttackCoolDown {
        get {
            if(_matcherAttackCoolDown == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(4);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherAttackCoolDown = matcher;
            }

            return _matcherAttackCoolDown;
        }
    }

    /// <summary>
    /// AttackDamage uses index 5, which is separate from BaseAttackDamage at 50 further down; the
    /// shared words in the names do not link their indices.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> AttackDamage {
        get {
            if(_matcherAttackDamage == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(5);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherAttackDamage = matcher;
            }

            return _matcherAttackDamage;
        }
    }

    /// <summary>
    /// AttackReady uses index 56, well outside the 3 to 7 run of its neighbours, so a name prefix
    /// says nothing about where the index lies.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> AttackReady {
        get {
            if(_matcherAttackReady == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(56);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherAttackReady = matcher;
            }

            return _matcherAttackReady;
        }
    }

    /// <summary>
    /// AttackTiming uses index 6, continuing the Attack run after the AttackReady entry.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> AttackTiming {
        get {
            if(_matcherAttackTiming == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(6);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherAttackTiming = matcher;
            }

            return _matcherAttackTiming;
        }
    }

    /// <summary>
    /// AttackWindUp uses index 7, the last of the consecutive Attack indices.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> AttackWindUp {
        get {
            if(_matcherAttackWindUp == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(7);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherAttackWindUp = matcher;
            }

            return _matcherAttackWindUp;
        }
    }

    /// <summary>
    /// BaseAttackDamage takes index 50, between AreaDamage at 49 and Damaged at 51.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> BaseAttackDamage {
        get {
            if(_matcherBaseAttackDamage == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(50);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherBaseAttackDamage = matcher;
            }

            return _matcherBaseAttackDamage;
        }
    }

    /// <summary>
    /// BaseVelocity uses 78. The velocity-named properties fill the top range: BuffAllUnitsVelocity
    /// 79, VelocityBuff 80 and Velocity 81.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> BaseVelocity {
        get {
            if(_matcherBaseVelocity == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(78);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherBaseVelocity = matcher;
            }

            return _matcherBaseVelocity;
        }
    }

    /// <summary>
    /// BuffAllUnitsVelocity checks index 79. On its first read the null branch runs once, and later
    /// reads skip straight to the return.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> BuffAllUnitsVelocity {
        get {
            if(_matcherBuffAllUnitsVelocity == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(79);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherBuffAllUnitsVelocity = matcher;
            }

            return _matcherBuffAllUnitsVelocity;
        }
    }

    /// <summary>
    /// Building uses index 39, between Action at 38 and Flying at 40.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> Building {
        get {
            if(_matcherBuilding == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(39);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherBuilding = matcher;
            }

            return _matcherBuilding;
        }
    }

    /// <summary>
    /// CardHover filters on index 61.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> CardHover {
        get {
            if(_matcherCardHover == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(61);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherCardHover = matcher;
            }

            return _matcherCardHover;
        }
    }

    /// <summary>
    /// CollisionInfo uses index 10, in the low block with Range 11 and Size 12.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> CollisionInfo {
        get {
            if(_matcherCollisionInfo == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(10);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherCollisionInfo = matcher;
            }

            return _matcherCollisionInfo;
        }
    }

    /// <summary>
    /// DamageAllUnits is listed before Damage yet has the lower index, 8 against 9. When pairing a
    /// property with its slot, read the literal in AllOf, not the property's place in the listing.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> DamageAllUnits {
        get {
            if(_matcherDamageAllUnits == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(8);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherDamageAllUnits = matcher;
            }

            return _matcherDamageAllUnits;
        }
    }

    /// <summary>
    /// Damage uses index 9 and matches entities holding that component regardless of DamageAllUnits
    /// at 8.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> Damage {
        get {
            if(_matcherDamage == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(9);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherDamage = matcher;
            }

            return _matcherDamage;
        }
    }

    /// <summary>
    /// DamageFeedback uses 82, the second-highest index in the class.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> DamageFeedback {
        get {
            if(_matcherDamageFeedback == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(82);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherDamageFeedback = matcher;
            }

            return _matcherDamageFeedback;
        }
    }

    /// <summary>
    /// Damageable uses 21, while the similar Damaged below uses 51. Swapping the two properties in
    /// a system would select an entirely different set of entities.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> Damageable {
        get {
            if(_matcherDamageable == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(21);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherDamageable = matcher;
            }

            return _matcherDamageable;
        }
    }

    /// <summary>
    /// Damaged uses index 51.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> Damaged {
        get {
            if(_matcherDamaged == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(51);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherDamaged = matcher;
            }

            return _matcherDamaged;
        }
    }

    /// <summary>
    /// Deck filters on index 13.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> Deck {
        get {
            if(_matcherDeck == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(13);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherDeck = matcher;
            }

            return _matcherDeck;
        }
    }

    /// <summary>
    /// DelayedAction uses index 35, next to RemainingTime at 36.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> DelayedAction {
        get {
            if(_matcherDelayedAction == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(35);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherDelayedAction = matcher;
            }

            return _matcherDelayedAction;
        }
    }

    /// <summary>
    /// Destroying uses index 53.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> Destroying {
        get {
            if(_matcherDestroying == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(53);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherDestroying = matcher;
            }

            return _matcherDestroying;
        }
    }

    /// <summary>
    /// Dome uses 54, and DomeView right after uses 55.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> Dome {
        get {
            if(_matcherDome == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(54);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherDome = matcher;
            }

            return _matcherDome;
        }
    }

    /// <summary>
    /// DomeView checks index 55. Like every getter here, it returns null only if AllOf itself
    /// returned null, because the cached value is assigned just before the return.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> DomeView {
        get {
            if(_matcherDomeView == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(55);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherDomeView = matcher;
            }

            return _matcherDomeView;
        }
    }

    /// <summary>
    /// Dying uses index 57, apart from Destroying at 53.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> Dying {
        get {
            if(_matcherDying == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(57);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherDying = matcher;
            }

            return _matcherDying;
        }
    }

    /// <summary>
    /// Enemy filters on index 14, next to Active at 15.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> Enemy {
        get {
            if(_matcherEnemy == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(14);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherEnemy = matcher;
            }

            return _matcherEnemy;
        }
    }

    /// <summary>
    /// Flying uses index 40.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> Flying {
        get {
            if(_matcherFlying == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(40);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherFlying = matcher;
            }

            return _matcherFlying;
        }
    }

    /// <summary>
    /// GemChange uses 19, and PlayerGem further down uses the adjacent 20.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> GemChange {
        get {
            if(_matcherGemChange == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(19);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherGemChange = matcher;
            }

            return _matcherGemChange;
        }
    }

    /// <summary>
    /// HealthBar is listed before Health but uses the much higher index 58; Health is at 22.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> HealthBar {
        get {
            if(_matcherHealthBar == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(58);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherHealthBar = matcher;
            }

            return _matcherHealthBar;
        }
    }

    /// <summary>
    /// Health selects on index 22.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> Health {
        get {
            if(_matcherHealth == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(22);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherHealth = matcher;
            }

            return _matcherHealth;
        }
    }

    /// <summary>
    /// HeroAnimationParameters uses 59 and Hero below uses 60, so here the listing runs against
    /// index order.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> HeroAnimationParameters {
        get {
            if(_matcherHeroAnimationParameters == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(59);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherHeroAnimationParameters = matcher;
            }

            return _matcherHeroAnimationParameters;
        }
    }

    /// <summary>
    /// Hero checks index 60.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> Hero {
        get {
            if(_matcherHero == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(60);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherHero = matcher;
            }

            return _matcherHero;
        }
    }

    /// <summary>
    /// IgnoreMatchFinish uses index 69, far from MatchEnded at 63.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> IgnoreMatchFinish {
        get {
            if(_matcherIgnoreMatchFinish == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(69);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherIgnoreMatchFinish = matcher;
            }

            return _matcherIgnoreMatchFinish;
        }
    }

    /// <summary>
    /// Lane starts a run of lane indices: Lane 23, LaneNumber 24, LaneOffset 25, Lanes 26 and
    /// LaneView 27.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> Lane {
        get {
            if(_matcherLane == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(23);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherLane = matcher;
            }

            return _matcherLane;
        }
    }

    /// <summary>
    /// LaneNumber uses index 24.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> LaneNumber {
        get {
            if(_matcherLaneNumber == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(24);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherLaneNumber = matcher;
            }

            return _matcherLaneNumber;
        }
    }

    /// <summary>
    /// LaneOffset uses index 25.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> LaneOffset {
        get {
            if(_matcherLaneOffset == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(25);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherLaneOffset = matcher;
            }

            return _matcherLaneOffset;
        }
    }

    /// <summary>
    /// LaneView uses 27 but is listed before Lanes at 26, another place where the listing and the
    /// index order differ.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> LaneView {
        get {
            if(_matcherLaneView == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(27);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherLaneView = matcher;
            }

            return _matcherLaneView;
        }
    }

    /// <summary>
    /// Lanes uses index 26. It is a separate matcher from Lane at 23, so an entity holding only one
    /// of them matches only one.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> Lanes {
        get {
            if(_matcherLanes == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(26);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherLanes = matcher;
            }

            return _matcherLanes;
        }
    }

    /// <summary>
    /// MatchEnded filters on index 63.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> MatchEnded {
        get {
            if(_matcherMatchEnded == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(63);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherMatchEnded = matcher;
            }

            return _matcherMatchEnded;
        }
    }

    /// <summary>
    /// MaxAge uses index 1, right after Age at 0.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> MaxAge {
        get {
            if(_matcherMaxAge == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(1);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherMaxAge = matcher;
            }

            return _matcherMaxAge;
        }
    }

    /// <summary>
    /// PeriodicDamagingAura uses 72, and PeriodicDamagingAuraTime uses the next index, 73.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> PeriodicDamagingAura {
        get {
            if(_matcherPeriodicDamagingAura == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(72);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherPeriodicDamagingAura = matcher;
            }

            return _matcherPeriodicDamagingAura;
        }
    }

    /// <summary>
    /// PeriodicDamagingAuraTime checks index 73 alone, so it does not require the aura component at
    /// 72.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> PeriodicDamagingAuraTime {
        get {
            if(_matcherPeriodicDamagingAuraTime == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(73);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherPeriodicDamagingAuraTime = matcher;
            }

            return _matcherPeriodicDamagingAuraTime;
        }
    }

    /// <summary>
    /// PlayerBuildings uses 41, while Player, listed after it, uses 29.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> PlayerBuildings {
        get {
            if(_matcherPlayerBuildings == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(41);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherPlayerBuildings = matcher;
            }

            return _matcherPlayerBuildings;
        }
    }

    /// <summary>
    /// Player selects on index 29.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> Player {
        get {
            if(_matcherPlayer == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(29);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherPlayer = matcher;
            }

            return _matcherPlayer;
        }
    }

    /// <summary>
    /// PlayerGem uses index 20.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> PlayerGem {
        get {
            if(_matcherPlayerGem == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(20);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherPlayerGem = matcher;
            }

            return _matcherPlayerGem;
        }
    }

    /// <summary>
    /// Position uses 28, and WorldPosition at the end of the class uses 83. They are independent
    /// matchers.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> Position {
        get {
            if(_matcherPosition == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(28);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherPosition = matcher;
            }

            return _matcherPosition;
        }
    }

    /// <summary>
    /// Projectile uses 64, and ProjectileView uses 65.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> Projectile {
        get {
            if(_matcherProjectile == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(64);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherProjectile = matcher;
            }

            return _matcherProjectile;
        }
    }

    /// <summary>
    /// ProjectileView checks index 65 without requiring Projectile's 64.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> ProjectileView {
        get {
            if(_matcherProjectileView == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(65);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherProjectileView = matcher;
            }

            return _matcherProjectileView;
        }
    }

    /// <summary>
    /// RadialLaneSelection uses index 62, outside the 23 to 27 lane block.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> RadialLaneSelection {
        get {
            if(_matcherRadialLaneSelection == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(62);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherRadialLaneSelection = matcher;
            }

            return _matcherRadialLaneSelection;
        }
    }

    /// <summary>
    /// Range filters on index 11.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> Range {
        get {
            if(_matcherRange == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(11);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherRange = matcher;
            }

            return _matcherRange;
        }
    }

    /// <summary>
    /// RemainingTime uses index 36.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> RemainingTime {
        get {
            if(_matcherRemainingTime == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(36);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherRemainingTime = matcher;
            }

            return _matcherRemainingTime;
        }
    }

    /// <summary>
    /// RenderGroup uses index 67.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> RenderGroup {
        get {
            if(_matcherRenderGroup == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(67);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherRenderGroup = matcher;
            }

            return _matcherRenderGroup;
        }
    }

    /// <summary>
    /// Resource uses index 43.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> Resource {
        get {
            if(_matcherResource == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(43);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherResource = matcher;
            }

            return _matcherResource;
        }
    }

    /// <summary>
    /// Rotation uses index 68.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> Rotation {
        get {
            if(_matcherRotation == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(68);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherRotation = matcher;
            }

            return _matcherRotation;
        }
    }

    /// <summary>
    /// SimulationAction uses 30, and StopSimulation further down uses the next index, 31.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> SimulationAction {
        get {
            if(_matcherSimulationAction == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(30);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherSimulationAction = matcher;
            }

            return _matcherSimulationAction;
        }
    }

    /// <summary>
    /// Size filters on index 12.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> Size {
        get {
            if(_matcherSize == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(12);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherSize = matcher;
            }

            return _matcherSize;
        }
    }

    /// <summary>
    /// Slot uses 32, and SlotCoolDown uses 33.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> Slot {
        get {
            if(_matcherSlot == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(32);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherSlot = matcher;
            }

            return _matcherSlot;
        }
    }

    /// <summary>
    /// SlotCoolDown checks index 33 alone, without requiring Slot's 32.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> SlotCoolDown {
        get {
            if(_matcherSlotCoolDown == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(33);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherSlotCoolDown = matcher;
            }

            return _matcherSlotCoolDown;
        }
    }

    /// <summary>
    /// Sound uses 70, and StopAllSounds below uses 71.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> Sound {
        get {
            if(_matcherSound == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(70);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherSound = matcher;
            }

            return _matcherSound;
        }
    }

    /// <summary>
    /// SpawnUnit uses index 16.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> SpawnUnit {
        get {
            if(_matcherSpawnUnit == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(16);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherSpawnUnit = matcher;
            }

            return _matcherSpawnUnit;
        }
    }

    /// <summary>
    /// SplashDamage uses index 52, separate from AreaDamage at 49.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> SplashDamage {
        get {
            if(_matcherSplashDamage == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(52);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherSplashDamage = matcher;
            }

            return _matcherSplashDamage;
        }
    }

    /// <summary>
    /// Step uses index 34.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> Step {
        get {
            if(_matcherStep == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(34);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherStep = matcher;
            }

            return _matcherStep;
        }
    }

    /// <summary>
    /// StopAllSounds checks index 71.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> StopAllSounds {
        get {
            if(_matcherStopAllSounds == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(71);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherStopAllSounds = matcher;
            }

            return _matcherStopAllSounds;
        }
    }

    /// <summary>
    /// StopSimulation uses index 31.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> StopSimulation {
        get {
            if(_matcherStopSimulation == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(31);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherStopSimulation = matcher;
            }

            return _matcherStopSimulation;
        }
    }

    /// <summary>
    /// Tackle uses index 74.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> Tackle {
        get {
            if(_matcherTackle == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(74);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherTackle = matcher;
            }

            return _matcherTackle;
        }
    }

    /// <summary>
    /// TargetPriority uses 17 and Targets uses 18, while TargetType, listed between them, uses 42.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> TargetPriority {
        get {
            if(_matcherTargetPriority == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(17);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherTargetPriority = matcher;
            }

            return _matcherTargetPriority;
        }
    }

    /// <summary>
    /// TargetType filters on index 42.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> TargetType {
        get {
            if(_matcherTargetType == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(42);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherTargetType = matcher;
            }

            return _matcherTargetType;
        }
    }

    /// <summary>
    /// Targets uses index 18.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> Targets {
        get {
            if(_matcherTargets == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(18);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherTargets = matcher;
            }

            return _matcherTargets;
        }
    }

    /// <summary>
    /// TeamMaterials uses index 75.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> TeamMaterials {
        get {
            if(_matcherTeamMaterials == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(75);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherTeamMaterials = matcher;
            }

            return _matcherTeamMaterials;
        }
    }

    /// <summary>
    /// TryPlayCard uses index 37, just below Action at 38.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> TryPlayCard {
        get {
            if(_matcherTryPlayCard == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(37);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherTryPlayCard = matcher;
            }

            return _matcherTryPlayCard;
        }
    }

    /// <summary>
    /// UITransaction uses index 45.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> UITransaction {
        get {
            if(_matcherUITransaction == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(45);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherUITransaction = matcher;
            }

            return _matcherUITransaction;
        }
    }

    /// <summary>
    /// Unit uses 76, and UnitView uses 77.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> Unit {
        get {
            if(_matcherUnit == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(76);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherUnit = matcher;
            }

            return _matcherUnit;
        }
    }

    /// <summary>
    /// UnitView checks index 77 without requiring Unit's 76.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> UnitView {
        get {
            if(_matcherUnitView == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(77);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherUnitView = matcher;
            }

            return _matcherUnitView;
        }
    }

    /// <summary>
    /// VelocityBuff uses index 80, between BuffAllUnitsVelocity at 79 and Velocity at 81.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> VelocityBuff {
        get {
            if(_matcherVelocityBuff == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(80);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherVelocityBuff = matcher;
            }

            return _matcherVelocityBuff;
        }
    }

    /// <summary>
    /// Velocity uses index 81. It is not linked to BaseVelocity at 78 beyond sharing part of a
    /// name.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> Velocity {
        get {
            if(_matcherVelocity == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(81);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherVelocity = matcher;
            }

            return _matcherVelocity;
        }
    }

    /// <summary>
    /// View uses index 44, in the middle of the range, apart from the view-named matchers ArenaView
    /// 48, DomeView 55, ProjectileView 65 and UnitView 77.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> View {
        get {
            if(_matcherView == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(44);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherView = matcher;
            }

            return _matcherView;
        }
    }

    /// <summary>
    /// WorldPosition uses 83, the highest index here. Together with Age at 0, the properties cover
    /// 0 through 83 with no gaps or repeats.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> WorldPosition {
        get {
            if(_matcherWorldPosition == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(83);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherWorldPosition = matcher;
            }

            // Returns the cached WorldPosition matcher, built and stored on its first read just
            // like every other getter in the class.
            return _matcherWorldPosition;
        }
    }
}
