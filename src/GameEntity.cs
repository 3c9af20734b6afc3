/// <summary>
/// Gives each entity typed access to its components, each kept in a fixed numbered slot of the base
/// Entitas entity's component array; slots 0 through 83 each belong to exactly one component type.
/// Data components get a casting getter, a has-check, and Add, Replace and Remove methods; Add and
/// Replace take an instance from that slot's pool, set every field, then attach it. Data-free
/// components are bool properties that attach or detach one static instance shared by all entities.
/// Check has or is before reading or removing, and use Replace when the slot may be filled, because
/// the base entity throws on a missing or already filled slot.
/// </summary>
public sealed class GameEntity : Entitas.Entity {
    /// <summary>
    /// Adds no setup of its own; the component array and the per-slot pools belong to the base
    /// entity.
    /// </summary>
    public GameEntity() {
    }
    /// <summary>
    /// Returns the live instance in slot 38 cast to ActionComponent, and the base entity throws
    /// when that slot is empty, so guard reads with hasAction. Writing to the returned object's
    /// fields changes the entity without raising any component event, so groups and reactive
    /// collectors watching slot 38 will not see it; go through ReplaceAction when they must.
    /// </summary>
    public Assets.Scripts.Game.Unit.ActionComponent action {
        get {
            return (Assets.Scripts.Game.Unit.ActionComponent)GetComponent(38);
        }
    }

    /// <summary>
    /// Only tests whether slot 38 is filled, so it is the cheap guard for the getter above and for
    /// RemoveAction.
    /// </summary>
    public bool hasAction {
        get {
            return HasComponent(38);
        }
    }

    /// <summary>
    /// Throws if slot 38 already holds a component or if the entity is disabled; when the entity
    /// may already carry an action, ReplaceAction covers both cases.
    /// </summary>
    public void AddAction(Assets.Scripts.Game.Unit.Action newAction) {
        var index = 38;
        // CreateComponent pops an instance that an earlier Remove or Replace put back into slot
        // 38's pool, or builds a new one when the pool is empty, so a reused instance still holds
        // its old Action until the next line overwrites it. Any field later added to
        // ActionComponent has to be assigned here and in ReplaceAction, or it will leak values
        // between entities.
        var component = CreateComponent<Assets.Scripts.Game.Unit.ActionComponent>(index);
        component.Action = newAction;
        AddComponent(index, component);
    }

    /// <summary>
    /// Works whether or not slot 38 is filled: on an empty slot it acts like AddAction and raises
    /// the added event, otherwise the new instance takes the slot, the old one goes back to the
    /// pool, and the replaced event fires.
    /// </summary>
    public void ReplaceAction(Assets.Scripts.Game.Unit.Action newAction) {
        var index = 38;
        var component = CreateComponent<Assets.Scripts.Game.Unit.ActionComponent>(index);
        component.Action = newAction;
        ReplaceComponent(index, component);
    }

    /// <summary>
    /// Throws when no action is attached; the detached instance is pushed onto slot 38's pool,
    /// which is where the next CreateComponent for this slot may take it from.
    /// </summary>
    public void RemoveAction() {
        RemoveComponent(38);
    }

    /// <summary>
    /// Reading is a test on slot 15; writing true attaches the shared activeComponent and writing
    /// false detaches it. The comparison with the current state makes repeated writes harmless:
    /// isActive = true on an already active entity skips AddComponent, which would throw for a
    /// filled slot, and isActive = false on an inactive one skips RemoveComponent, which throws on
    /// an empty slot. Such no-op writes raise no event.
    /// </summary>
    public bool isActive {
        get { return HasComponent(15); }
        set {
            if (value != isActive) {
                if (value) {
                    AddComponent(15, activeComponent);
                } else {
                    RemoveComponent(15);
                }
            }
        }
    }

    /// <summary>
    /// A single static instance: every entity flagged active holds this same object, so any state
    /// placed on it would be seen through all of them.
    /// </summary>
    static readonly Assets.Scripts.Game.Fight.ActiveComponent activeComponent = new Assets.Scripts.Game.Fight.ActiveComponent();

    /// <summary>
    /// Slot 0; the getter throws when no age is attached, so check hasAge first.
    /// </summary>
    public Assets.Scripts.Game.Age.AgeComponent age {
        get {
            return (Assets.Scripts.Game.Age.AgeComponent)GetComponent(0);
        }
    }

    public bool hasAge {
        get {
            return HasComponent(0);
        }
    }

    /// <summary>
    /// Changes to Age that other systems must observe go through ReplaceAge; assigning age.Age
    /// directly on the returned component updates the value but raises no replaced event.
    /// </summary>
    public void AddAge(DeterministicSimulation.fint newAge) {
        var index = 0;
        var component = CreateComponent<Assets.Scripts.Game.Age.AgeComponent>(index);
        component.Age = newAge;
        AddComponent(index, component);
    }

    /// <summary>
    /// Builds a fresh or pooled AgeComponent rather than editing the attached one, so each call
    /// costs one pool pop plus one push of the previous instance.
    /// </summary>
    public void ReplaceAge(DeterministicSimulation.fint newAge) {
        var index = 0;
        var component = CreateComponent<Assets.Scripts.Game.Age.AgeComponent>(index);
        component.Age = newAge;
        ReplaceComponent(index, component);
    }

    /// <summary>
    /// Throws if slot 0 is empty; maxAge in slot 1 stays attached, since nothing here links the two
    /// components.
    /// </summary>
    public void RemoveAge() {
        RemoveComponent(0);
    }

    /// <summary>
    /// Returns slot 46 as AiComponent; its AiStrategy is whatever object AddAi or ReplaceAi
    /// received, and neither method checks it for null.
    /// </summary>
    public Game.Ai.AiComponent ai {
        get {
            return (Game.Ai.AiComponent)GetComponent(46);
        }
    }

    public bool hasAi {
        get {
            return HasComponent(46);
        }
    }

    /// <summary>
    /// A second AddAi on the same entity throws on the filled slot, so swapping the strategy of an
    /// entity that already has one needs ReplaceAi.
    /// </summary>
    public void AddAi(Game.Ai.IAiStrategy newAiStrategy) {
        var index = 46;
        var component = CreateComponent<Game.Ai.AiComponent>(index);
        component.AiStrategy = newAiStrategy;
        AddComponent(index, component);
    }

    public void ReplaceAi(Game.Ai.IAiStrategy newAiStrategy) {
        var index = 46;
        var component = CreateComponent<Game.Ai.AiComponent>(index);
        component.AiStrategy = newAiStrategy;
        ReplaceComponent(index, component);
    }

    public void RemoveAi() {
        RemoveComponent(46);
    }

    /// <summary>
    /// Slot 2 holds a UnityEngine.Animator reference; if that Unity object is destroyed, the
    /// reference stays in the component until ReplaceAnimator or RemoveAnimator changes it.
    /// </summary>
    public Assets.Scripts.Game.Animation.AnimatorComponent animator {
        get {
            return (Assets.Scripts.Game.Animation.AnimatorComponent)GetComponent(2);
        }
    }

    public bool hasAnimator {
        get {
            return HasComponent(2);
        }
    }

    /// <summary>
    /// The reference is stored as passed and not checked for null.
    /// </summary>
    public void AddAnimator(UnityEngine.Animator newAnimator) {
        var index = 2;
        var component = CreateComponent<Assets.Scripts.Game.Animation.AnimatorComponent>(index);
        component.Animator = newAnimator;
        AddComponent(index, component);
    }

    public void ReplaceAnimator(UnityEngine.Animator newAnimator) {
        var index = 2;
        var component = CreateComponent<Assets.Scripts.Game.Animation.AnimatorComponent>(index);
        component.Animator = newAnimator;
        ReplaceComponent(index, component);
    }

    public void RemoveAnimator() {
        RemoveComponent(2);
    }

    /// <summary>
    /// Flag in slot 66 backed by the shared answerQuestionComponent; it uses the same guarded
    /// toggle as isActive, so writing the current value does nothing and raises no event.
    /// </summary>
    public bool isAnswerQuestion {
        get { return HasComponent(66); }
        set {
            if (value != isAnswerQuestion) {
                if (value) {
                    AddComponent(66, answerQuestionComponent);
                } else {
                    RemoveComponent(66);
                }
            }
        }
    }

    /// <summary>
    /// Shared by every entity with the flag set.
    /// </summary>
    static readonly Game.Question.AnswerQuestionComponent answerQuestionComponent = new Game.Question.AnswerQuestionComponent();

    /// <summary>
    /// Slot 49 holds five values set together; reading one of them does not require the others to
    /// be meaningful, since nothing here validates them.
    /// </summary>
    public Game.Attack.AreaDamageComponent areaDamage {
        get {
            return (Game.Attack.AreaDamageComponent)GetComponent(49);
        }
    }

    public bool hasAreaDamage {
        get {
            return HasComponent(49);
        }
    }

    /// <summary>
    /// Argument order is damage, position, radius, lane, affected type. Position and radius are
    /// both fint, so swapping them compiles and silently stores, for example, a radius of 12 at
    /// position 3 instead of a radius of 3 at position 12.
    /// </summary>
    public void AddAreaDamage(int newDamage, DeterministicSimulation.fint newPosition, DeterministicSimulation.fint newRadius, int newLane, Assets.Scripts.Domain.Model.UnitTargetType newAffectedUnitType) {
        var index = 49;
        var component = CreateComponent<Game.Attack.AreaDamageComponent>(index);
        component.Damage = newDamage;
        component.Position = newPosition;
        component.Radius = newRadius;
        component.Lane = newLane;
        component.AffectedUnitType = newAffectedUnitType;
        AddComponent(index, component);
    }

    /// <summary>
    /// Every field is assigned on a fresh or pooled instance, so nothing carries over from the
    /// current AreaDamageComponent. To change only the radius, pass the other four values back from
    /// areaDamage, for example ReplaceAreaDamage(areaDamage.Damage, areaDamage.Position, newRadius,
    /// areaDamage.Lane, areaDamage.AffectedUnitType).
    /// </summary>
    public void ReplaceAreaDamage(int newDamage, DeterministicSimulation.fint newPosition, DeterministicSimulation.fint newRadius, int newLane, Assets.Scripts.Domain.Model.UnitTargetType newAffectedUnitType) {
        var index = 49;
        var component = CreateComponent<Game.Attack.AreaDamageComponent>(index);
        component.Damage = newDamage;
        component.Position = newPosition;
        component.Radius = newRadius;
        component.Lane = newLane;
        component.AffectedUnitType = newAffectedUnitType;
        ReplaceComponent(index, component);
    }

    public void RemoveAreaDamage() {
        RemoveComponent(49);
    }

    /// <summary>
    /// Flag in slot 47 with the shared arenaComponent; setting it adds no arenaView, and the view
    /// in slot 48 can exist without the flag or the other way round.
    /// </summary>
    public bool isArena {
        get { return HasComponent(47); }
        set {
            if (value != isArena) {
                if (value) {
                    AddComponent(47, arenaComponent);
                } else {
                    RemoveComponent(47);
                }
            }
        }
    }

    /// <summary>
    /// One instance for all entities carrying the arena flag.
    /// </summary>
    static readonly Game.Arena.ArenaComponent arenaComponent = new Game.Arena.ArenaComponent();

    /// <summary>
    /// Slot 48; throws if no view is attached, so test hasArenaView first.
    /// </summary>
    public Game.Arena.ArenaViewComponent arenaView {
        get {
            return (Game.Arena.ArenaViewComponent)GetComponent(48);
        }
    }

    public bool hasArenaView {
        get {
            return HasComponent(48);
        }
    }

    /// <summary>
    /// The IArenaView is held as passed and not checked for null; a second AddArenaView without a
    /// RemoveArenaView in between throws.
    /// </summary>
    public void AddArenaView(Game.Arena.IArenaView newView) {
        var index = 48;
        var component = CreateComponent<Game.Arena.ArenaViewComponent>(index);
        component.View = newView;
        AddComponent(index, component);
    }

    public void ReplaceArenaView(Game.Arena.IArenaView newView) {
        var index = 48;
        var component = CreateComponent<Game.Arena.ArenaViewComponent>(index);
        component.View = newView;
        ReplaceComponent(index, component);
    }

    public void RemoveArenaView() {
        RemoveComponent(48);
    }

    /// <summary>
    /// Slot 3 holds seven values at once; reading attack without hasAttack throws when the slot is
    /// empty.
    /// </summary>
    public Assets.Scripts.Game.Attack.AttackComponent attack {
        get {
            return (Assets.Scripts.Game.Attack.AttackComponent)GetComponent(3);
        }
    }

    public bool hasAttack {
        get {
            return HasComponent(3);
        }
    }

    /// <summary>
    /// The Victim argument is a GameEntity reference held as given; it is not updated here if that
    /// entity is later destroyed or reused, so later readers of attack.Victim get whatever that
    /// reference points to at the time.
    /// </summary>
    public void AddAttack(DeterministicSimulation.fint newDelay, int newDamage, int newLane, DeterministicSimulation.fint newRadius, Assets.Scripts.Domain.Model.UnitTargetType newAffectedTargetType, GameEntity newVictim, Model.AttackType newEffect) {
        var index = 3;
        var component = CreateComponent<Assets.Scripts.Game.Attack.AttackComponent>(index);
        // Delay and Radius are fint while Damage and Lane are adjacent ints, so AddAttack(delay,
        // 2, 30, ...) stores damage 2 in lane 30 with no error if the two were meant the other way
        // round.
        component.Delay = newDelay;
        component.Damage = newDamage;
        component.Lane = newLane;
        component.Radius = newRadius;
        component.AffectedTargetType = newAffectedTargetType;
        component.Victim = newVictim;
        component.Effect = newEffect;
        AddComponent(index, component);
    }

    /// <summary>
    /// Every field is overwritten, Victim and Effect included, so retargeting an attack means
    /// passing the current delay, damage, lane, radius and target type back in alongside the new
    /// victim.
    /// </summary>
    public void ReplaceAttack(DeterministicSimulation.fint newDelay, int newDamage, int newLane, DeterministicSimulation.fint newRadius, Assets.Scripts.Domain.Model.UnitTargetType newAffectedTargetType, GameEntity newVictim, Model.AttackType newEffect) {
        var index = 3;
        var component = CreateComponent<Assets.Scripts.Game.Attack.AttackComponent>(index);
        component.Delay = newDelay;
        component.Damage = newDamage;
        component.Lane = newLane;
        component.Radius = newRadius;
        component.AffectedTargetType = newAffectedTargetType;
        component.Victim = newVictim;
        component.Effect = newEffect;
        ReplaceComponent(index, component);
    }

    /// <summary>
    /// Throws when slot 3 is empty; the removed AttackComponent, victim reference included, sits in
    /// the pool until the next CreateComponent for this slot overwrites its fields.
    /// </summary>
    public void RemoveAttack() {
        RemoveComponent(3);
    }

    /// <summary>
    /// Slot 4 holds only CurrentTime; the cooldown length lives separately in attackTiming at slot
    /// 6, and nothing here relates the two values.
    /// </summary>
    public Assets.Scripts.Game.Attack.AttackCoolDownComponent attackCoolDown {
        get {
            return (Assets.Scripts.Game.Attack.AttackCoolDownComponent)GetComponent(4);
        }
    }

    public bool hasAttackCoolDown {
        get {
            return HasComponent(4);
        }
    }

    /// <summary>
    /// Throws if a cooldown is already attached, so restarting one on an entity that may still hold
    /// the old one needs ReplaceAttackCoolDown.
    /// </summary>
    public void AddAttackCoolDown(DeterministicSimulation.fint newCurrentTime) {
        var index = 4;
        var component = CreateComponent<Assets.Scripts.Game.Attack.AttackCoolDownComponent>(index);
        component.CurrentTime = newCurrentTime;
        AddComponent(index, component);
    }

    /// <summary>
    /// Each call swaps in another instance instead of editing the attached one, so per-step updates
    /// through this method keep reactive collectors informed at the cost of one pool pop and push.
    /// </summary>
    public void ReplaceAttackCoolDown(DeterministicSimulation.fint newCurrentTime) {
        var index = 4;
        var component = CreateComponent<Assets.Scripts.Game.Attack.AttackCoolDownComponent>(index);
        component.CurrentTime = newCurrentTime;
        ReplaceComponent(index, component);
    }

    public void RemoveAttackCoolDown() {
        RemoveComponent(4);
    }

    /// <summary>
    /// Slot 5; distinct from baseAttackDamage in slot 50, and reading one says nothing about the
    /// other.
    /// </summary>
    public Assets.Scripts.Game.Attack.AttackDamageComponent attackDamage {
        get {
            return (Assets.Scripts.Game.Attack.AttackDamageComponent)GetComponent(5);
        }
    }

    public bool hasAttackDamage {
        get {
            return HasComponent(5);
        }
    }

    /// <summary>
    /// Values are AttackDamage, MaxTargets and Delay in that order; the first two are ints, so
    /// AddAttackDamage(3, 40, delay) gives 3 damage to at most 40 targets, while reversing them
    /// compiles just as well.
    /// </summary>
    public void AddAttackDamage(int newAttackDamage, int newMaxTargets, DeterministicSimulation.fint newDelay) {
        var index = 5;
        var component = CreateComponent<Assets.Scripts.Game.Attack.AttackDamageComponent>(index);
        component.AttackDamage = newAttackDamage;
        component.MaxTargets = newMaxTargets;
        component.Delay = newDelay;
        AddComponent(index, component);
    }

    /// <summary>
    /// All three fields are replaced together, so keeping the current Delay means passing
    /// attackDamage.Delay back in.
    /// </summary>
    public void ReplaceAttackDamage(int newAttackDamage, int newMaxTargets, DeterministicSimulation.fint newDelay) {
        var index = 5;
        var component = CreateComponent<Assets.Scripts.Game.Attack.AttackDamageComponent>(index);
        component.AttackDamage = newAttackDamage;
        component.MaxTargets = newMaxTargets;
        component.Delay = newDelay;
        ReplaceComponent(index, component);
    }

    public void RemoveAttackDamage() {
        RemoveComponent(5);
    }

    /// <summary>
    /// Slot 56 holds the Victims list; the getter throws when no attackReady is attached.
    /// </summary>
    public Game.Fight.AttackReadyComponent attackReady {
        get {
            return (Game.Fight.AttackReadyComponent)GetComponent(56);
        }
    }

    public bool hasAttackReady {
        get {
            return HasComponent(56);
        }
    }

    /// <summary>
    /// The list argument is assigned to Victims without a null or emptiness check, so an empty list
    /// is stored as readily as a full one.
    /// </summary>
    public void AddAttackReady(System.Collections.Generic.IList<GameEntity> newVictims) {
        var index = 56;
        var component = CreateComponent<Game.Fight.AttackReadyComponent>(index);
        component.Victims = newVictims;
        AddComponent(index, component);
    }

    /// <summary>
    /// Replacing puts the previous AttackReadyComponent, still referring to its old list, back into
    /// the pool until a later CreateComponent reassigns Victims.
    /// </summary>
    public void ReplaceAttackReady(System.Collections.Generic.IList<GameEntity> newVictims) {
        var index = 56;
        var component = CreateComponent<Game.Fight.AttackReadyComponent>(index);
        component.Victims = newVictims;
        ReplaceComponent(index, component);
    }

    public void RemoveAttackReady() {
        RemoveComponent(56);
    }

    /// <summary>
    /// Slot 6 pairs WindUp and CoolDown; the running timers are kept elsewhere, in attackWindUp at
    /// slot 7 and attackCoolDown at slot 4.
    /// </summary>
    public Assets.Scripts.Game.Attack.AttackTimingComponent attackTiming {
        get {
            return (Assets.Scripts.Game.Attack.AttackTimingComponent)GetComponent(6);
        }
    }

    public bool hasAttackTiming {
        get {
            return HasComponent(6);
        }
    }

    /// <summary>
    /// WindUp comes before CoolDown and both are fint, so swapping the arguments compiles and
    /// quietly exchanges the two durations.
    /// </summary>
    public void AddAttackTiming(DeterministicSimulation.fint newWindUp, DeterministicSimulation.fint newCoolDown) {
        var index = 6;
        var component = CreateComponent<Assets.Scripts.Game.Attack.AttackTimingComponent>(index);
        component.WindUp = newWindUp;
        component.CoolDown = newCoolDown;
        AddComponent(index, component);
    }

    /// <summary>
    /// Both durations are always written, so changing only the cooldown requires passing
    /// attackTiming.WindUp back in.
    /// </summary>
    public void ReplaceAttackTiming(DeterministicSimulation.fint newWindUp, DeterministicSimulation.fint newCoolDown) {
        var index = 6;
        var component = CreateComponent<Assets.Scripts.Game.Attack.AttackTimingComponent>(index);
        component.WindUp = newWindUp;
        component.CoolDown = newCoolDown;
        ReplaceComponent(index, component);
    }

    public void RemoveAttackTiming() {
        RemoveComponent(6);
    }

    /// <summary>
    /// Slot 7 holds one CurrentTime value; the getter throws if the slot is empty.
    /// </summary>
    public Assets.Scripts.Game.Attack.AttackWindUpComponent attackWindUp {
        get {
            return (Assets.Scripts.Game.Attack.AttackWindUpComponent)GetComponent(7);
        }
    }

    public bool hasAttackWindUp {
        get {
            return HasComponent(7);
        }
    }

    /// <summary>
    /// Adding when a wind-up is already attached throws; ReplaceAttackWindUp restarts or updates it
    /// in either state.
    /// </summary>
    public void AddAttackWindUp(DeterministicSimulation.fint newCurrentTime) {
        var index = 7;
        var component = CreateComponent<Assets.Scripts.Game.Attack.AttackWindUpComponent>(index);
        component.CurrentTime = newCurrentTime;
        AddComponent(index, component);
    }

    /// <summary>
    /// Behaves as an add on an empty slot 7 and as a swap otherwise, raising the added or replaced
    /// event accordingly.
    /// </summary>
    public void ReplaceAttackWindUp(DeterministicSimulation.fint newCurrentTime) {
        var index = 7;
        var component = CreateComponent<Assets.Scripts.Game.Attack.AttackWindUpComponent>(index);
        component.CurrentTime = newCurrentTime;
        ReplaceComponent(index, component);
    }

    public void RemoveAttackWindUp() {
        RemoveComponent(7);
    }

    /// <summary>
    /// Slot 50; separate from attackDamage in slot 5, so updating one through its Replace method
    /// leaves the other untouched.
    /// </summary>
    public Game.Attack.BaseAttackDamageComponent baseAttackDamage {
        get {
            return (Game.Attack.BaseAttackDamageComponent)GetComponent(50);
        }
    }

    public bool hasBaseAttackDamage {
        get {
            return HasComponent(50);
        }
    }

    /// <summary>
    /// Takes a plain int with no range check, so zero or negative values are stored as given.
    /// </summary>
    public void AddBaseAttackDamage(int newValue) {
        var index = 50;
        var component = CreateComponent<Game.Attack.BaseAttackDamageComponent>(index);
        component.Value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceBaseAttackDamage(int newValue) {
        var index = 50;
        var component = CreateComponent<Game.Attack.BaseAttackDamageComponent>(index);
        component.Value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveBaseAttackDamage() {
        RemoveComponent(50);
    }

    /// <summary>
    /// Slot 78; this class does not derive velocity in slot 81 from it or from any buff, and each
    /// of these slots changes only through its own Add, Replace or Remove.
    /// </summary>
    public Game.Velocity.BaseVelocityComponent baseVelocity {
        get {
            return (Game.Velocity.BaseVelocityComponent)GetComponent(78);
        }
    }

    public bool hasBaseVelocity {
        get {
            return HasComponent(78);
        }
    }

    /// <summary>
    /// Throws if a base velocity is already present.
    /// </summary>
    public void AddBaseVelocity(DeterministicSimulation.fint newValue) {
        var index = 78;
        var component = CreateComponent<Game.Velocity.BaseVelocityComponent>(index);
        component.Value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceBaseVelocity(DeterministicSimulation.fint newValue) {
        var index = 78;
        var component = CreateComponent<Game.Velocity.BaseVelocityComponent>(index);
        component.Value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveBaseVelocity() {
        RemoveComponent(78);
    }

    /// <summary>
    /// Slot 79 holds Duration, Multiplier and Lane; it is a separate component from velocityBuff in
    /// slot 80, and adding one does not add the other.
    /// </summary>
    public Game.Velocity.BuffAllUnitsVelocityComponent buffAllUnitsVelocity {
        get {
            return (Game.Velocity.BuffAllUnitsVelocityComponent)GetComponent(79);
        }
    }

    public bool hasBuffAllUnitsVelocity {
        get {
            return HasComponent(79);
        }
    }

    /// <summary>
    /// Duration and Multiplier are both fint and adjacent, so their order matters:
    /// AddBuffAllUnitsVelocity(2, 5, lane) stores duration 2 and multiplier 5.
    /// </summary>
    public void AddBuffAllUnitsVelocity(DeterministicSimulation.fint newDuration, DeterministicSimulation.fint newMultiplier, int newLane) {
        var index = 79;
        var component = CreateComponent<Game.Velocity.BuffAllUnitsVelocityComponent>(index);
        component.Duration = newDuration;
        component.Multiplier = newMultiplier;
        component.Lane = newLane;
        AddComponent(index, component);
    }

    /// <summary>
    /// All three fields are written every time, so keeping the current Lane while changing the
    /// multiplier means passing buffAllUnitsVelocity.Lane back in.
    /// </summary>
    public void ReplaceBuffAllUnitsVelocity(DeterministicSimulation.fint newDuration, DeterministicSimulation.fint newMultiplier, int newLane) {
        var index = 79;
        var component = CreateComponent<Game.Velocity.BuffAllUnitsVelocityComponent>(index);
        component.Duration = newDuration;
        component.Multiplier = newMultiplier;
        component.Lane = newLane;
        ReplaceComponent(index, component);
    }

    public void RemoveBuffAllUnitsVelocity() {
        RemoveComponent(79);
    }

    /// <summary>
    /// Flag in slot 39 using the shared buildingComponent; guarded like the other flags, so
    /// redundant writes neither throw nor raise events.
    /// </summary>
    public bool isBuilding {
        get { return HasComponent(39); }
        set {
            if (value != isBuilding) {
                if (value) {
                    AddComponent(39, buildingComponent);
                } else {
                    RemoveComponent(39);
                }
            }
        }
    }

    /// <summary>
    /// Shared by every entity whose isBuilding is true.
    /// </summary>
    static readonly Assets.Scripts.Game.Unit.BuildingComponent buildingComponent = new Assets.Scripts.Game.Unit.BuildingComponent();

    /// <summary>
    /// Slot 61 holds a fint Position and an int CardIndex; throws on read when the slot is empty.
    /// </summary>
    public Game.Lane.CardHoverComponent cardHover {
        get {
            return (Game.Lane.CardHoverComponent)GetComponent(61);
        }
    }

    public bool hasCardHover {
        get {
            return HasComponent(61);
        }
    }

    /// <summary>
    /// The position comes first and the card index second; no range check is made on CardIndex, so
    /// any int, negative ones included, is stored.
    /// </summary>
    public void AddCardHover(DeterministicSimulation.fint newPosition, int newCardIndex) {
        var index = 61;
        var component = CreateComponent<Game.Lane.CardHoverComponent>(index);
        component.Position = newPosition;
        component.CardIndex = newCardIndex;
        AddComponent(index, component);
    }

    /// <summary>
    /// Swapping in a new CardHoverComponent raises a replaced event even when both values equal the
    /// current ones.
    /// </summary>
    public void ReplaceCardHover(DeterministicSimulation.fint newPosition, int newCardIndex) {
        var index = 61;
        var component = CreateComponent<Game.Lane.CardHoverComponent>(index);
        component.Position = newPosition;
        component.CardIndex = newCardIndex;
        ReplaceComponent(index, component);
    }

    public void RemoveCardHover() {
        RemoveComponent(61);
    }

    /// <summary>
    /// Slot 10 holds a List&lt;GameEntity&gt;, a concrete list type, unlike the IList used by
    /// targets and attackReady.
    /// </summary>
    public Assets.Scripts.Game.Collision.CollisionInfoComponent collisionInfo {
        get {
            return (Assets.Scripts.Game.Collision.CollisionInfoComponent)GetComponent(10);
        }
    }

    public bool hasCollisionInfo {
        get {
            return HasComponent(10);
        }
    }

    /// <summary>
    /// The list argument is assigned to Collisions without a null check.
    /// </summary>
    public void AddCollisionInfo(System.Collections.Generic.List<GameEntity> newCollisions) {
        var index = 10;
        var component = CreateComponent<Assets.Scripts.Game.Collision.CollisionInfoComponent>(index);
        component.Collisions = newCollisions;
        AddComponent(index, component);
    }

    /// <summary>
    /// Replacing returns the previous component, still referring to its old list, to the pool until
    /// CreateComponent for slot 10 reuses and reassigns it.
    /// </summary>
    public void ReplaceCollisionInfo(System.Collections.Generic.List<GameEntity> newCollisions) {
        var index = 10;
        var component = CreateComponent<Assets.Scripts.Game.Collision.CollisionInfoComponent>(index);
        component.Collisions = newCollisions;
        ReplaceComponent(index, component);
    }

    public void RemoveCollisionInfo() {
        RemoveComponent(10);
    }

    /// <summary>
    /// Slot 8 holds Damage, Lane and AffectedUnitType; the getter throws if none is attached.
    /// </summary>
    public Assets.Scripts.Game.Attack.DamageAllUnitsComponent damageAllUnits {
        get {
            return (Assets.Scripts.Game.Attack.DamageAllUnitsComponent)GetComponent(8);
        }
    }

    public bool hasDamageAllUnits {
        get {
            return HasComponent(8);
        }
    }

    /// <summary>
    /// Damage and Lane are adjacent ints, so AddDamageAllUnits(1, 10, type) means 1 damage in lane
    /// 10, and swapped arguments compile unchanged.
    /// </summary>
    public void AddDamageAllUnits(int newDamage, int newLane, Assets.Scripts.Domain.Model.UnitTargetType newAffectedUnitType) {
        var index = 8;
        var component = CreateComponent<Assets.Scripts.Game.Attack.DamageAllUnitsComponent>(index);
        component.Damage = newDamage;
        component.Lane = newLane;
        component.AffectedUnitType = newAffectedUnitType;
        AddComponent(index, component);
    }

    /// <summary>
    /// All three fields are rewritten, so an unchanged lane or type has to be passed back from
    /// damageAllUnits.
    /// </summary>
    public void ReplaceDamageAllUnits(int newDamage, int newLane, Assets.Scripts.Domain.Model.UnitTargetType newAffectedUnitType) {
        var index = 8;
        var component = CreateComponent<Assets.Scripts.Game.Attack.DamageAllUnitsComponent>(index);
        component.Damage = newDamage;
        component.Lane = newLane;
        component.AffectedUnitType = newAffectedUnitType;
        ReplaceComponent(index, component);
    }

    public void RemoveDamageAllUnits() {
        RemoveComponent(8);
    }

    /// <summary>
    /// Slot 9 holds a single Damage, Victim and Effect, so an entity carries at most one pending
    /// damage record at a time.
    /// </summary>
    public Assets.Scripts.Game.Attack.DamageComponent damage {
        get {
            return (Assets.Scripts.Game.Attack.DamageComponent)GetComponent(9);
        }
    }

    public bool hasDamage {
        get {
            return HasComponent(9);
        }
    }

    /// <summary>
    /// A second AddDamage on the same entity throws; ReplaceDamage instead overwrites the first
    /// record, so AddDamage(3, ...) followed by ReplaceDamage(5, ...) leaves 5, not 8.
    /// </summary>
    public void AddDamage(int newDamage, GameEntity newVictim, Model.AttackType newEffect) {
        var index = 9;
        var component = CreateComponent<Assets.Scripts.Game.Attack.DamageComponent>(index);
        component.Damage = newDamage;
        component.Victim = newVictim;
        component.Effect = newEffect;
        AddComponent(index, component);
    }

    /// <summary>
    /// Victim is taken as given, and replacing drops the previous victim reference along with its
    /// damage and effect.
    /// </summary>
    public void ReplaceDamage(int newDamage, GameEntity newVictim, Model.AttackType newEffect) {
        var index = 9;
        var component = CreateComponent<Assets.Scripts.Game.Attack.DamageComponent>(index);
        component.Damage = newDamage;
        component.Victim = newVictim;
        component.Effect = newEffect;
        ReplaceComponent(index, component);
    }

    public void RemoveDamage() {
        RemoveComponent(9);
    }

    /// <summary>
    /// Slot 82 uses float times and a UnityEngine.Color, unlike the fint-based timing components
    /// elsewhere in this class.
    /// </summary>
    public Game.View.DamageFeedbackComponent damageFeedback {
        get {
            return (Game.View.DamageFeedbackComponent)GetComponent(82);
        }
    }

    public bool hasDamageFeedback {
        get {
            return HasComponent(82);
        }
    }

    /// <summary>
    /// ElapsedTime and TotalTime are adjacent floats, so swapping them compiles; nothing here
    /// checks that ElapsedTime stays within 0..TotalTime.
    /// </summary>
    public void AddDamageFeedback(UnityEngine.Color newFeedbackColor, float newElapsedTime, float newTotalTime) {
        var index = 82;
        var component = CreateComponent<Game.View.DamageFeedbackComponent>(index);
        component.FeedbackColor = newFeedbackColor;
        component.ElapsedTime = newElapsedTime;
        component.TotalTime = newTotalTime;
        AddComponent(index, component);
    }

    /// <summary>
    /// Updating only the elapsed time still means passing the current colour and total time back
    /// in, since all three fields are reassigned.
    /// </summary>
    public void ReplaceDamageFeedback(UnityEngine.Color newFeedbackColor, float newElapsedTime, float newTotalTime) {
        var index = 82;
        var component = CreateComponent<Game.View.DamageFeedbackComponent>(index);
        component.FeedbackColor = newFeedbackColor;
        component.ElapsedTime = newElapsedTime;
        component.TotalTime = newTotalTime;
        ReplaceComponent(index, component);
    }

    public void RemoveDamageFeedback() {
        RemoveComponent(82);
    }

    /// <summary>
    /// Flag in slot 21 with the shared damageableComponent; separate from isDamaged in slot 51, and
    /// setting one leaves the other as it was.
    /// </summary>
    public bool isDamageable {
        get { return HasComponent(21); }
        set {
            if (value != isDamageable) {
                if (value) {
                    AddComponent(21, damageableComponent);
                } else {
                    RemoveComponent(21);
                }
            }
        }
    }

    /// <summary>
    /// Single shared instance for all damageable entities.
    /// </summary>
    static readonly Assets.Scripts.Game.Health.DamageableComponent damageableComponent = new Assets.Scripts.Game.Health.DamageableComponent();

    /// <summary>
    /// Flag in slot 51 using damagedComponent; the guard means a second isDamaged = true within the
    /// same state raises no extra added event.
    /// </summary>
    public bool isDamaged {
        get { return HasComponent(51); }
        set {
            if (value != isDamaged) {
                if (value) {
                    AddComponent(51, damagedComponent);
                } else {
                    RemoveComponent(51);
                }
            }
        }
    }

    /// <summary>
    /// One instance for every entity flagged damaged.
    /// </summary>
    static readonly Game.Attack.DamagedComponent damagedComponent = new Game.Attack.DamagedComponent();

    /// <summary>
    /// Slot 13 holds a unit provider strategy; the getter throws if no deck is attached.
    /// </summary>
    public Assets.Scripts.Game.Deck.DeckComponent deck {
        get {
            return (Assets.Scripts.Game.Deck.DeckComponent)GetComponent(13);
        }
    }

    public bool hasDeck {
        get {
            return HasComponent(13);
        }
    }

    /// <summary>
    /// The strategy argument is stored without a null check; a second AddDeck throws on the filled
    /// slot.
    /// </summary>
    public void AddDeck(Domain.Model.IUnitProviderStrategy newUnitProviderStrategy) {
        var index = 13;
        var component = CreateComponent<Assets.Scripts.Game.Deck.DeckComponent>(index);
        component.UnitProviderStrategy = newUnitProviderStrategy;
        AddComponent(index, component);
    }

    public void ReplaceDeck(Domain.Model.IUnitProviderStrategy newUnitProviderStrategy) {
        var index = 13;
        var component = CreateComponent<Assets.Scripts.Game.Deck.DeckComponent>(index);
        component.UnitProviderStrategy = newUnitProviderStrategy;
        ReplaceComponent(index, component);
    }

    public void RemoveDeck() {
        RemoveComponent(13);
    }

    /// <summary>
    /// Slot 35 pairs a fint Delay with a DelayedAction, and only one pending pair fits per entity.
    /// </summary>
    public Assets.Scripts.Game.Time.DelayedActionComponent delayedAction {
        get {
            return (Assets.Scripts.Game.Time.DelayedActionComponent)GetComponent(35);
        }
    }

    public bool hasDelayedAction {
        get {
            return HasComponent(35);
        }
    }

    /// <summary>
    /// Throws if a delayed action is already queued on this entity, so scheduling a second one
    /// means either another entity or replacing the first.
    /// </summary>
    public void AddDelayedAction(DeterministicSimulation.fint newDelay, Assets.Scripts.Game.Time.DelayedAction newAction) {
        var index = 35;
        var component = CreateComponent<Assets.Scripts.Game.Time.DelayedActionComponent>(index);
        component.Delay = newDelay;
        component.Action = newAction;
        AddComponent(index, component);
    }

    /// <summary>
    /// Replacing discards the queued action and its delay together, since both fields are assigned
    /// on the new instance.
    /// </summary>
    public void ReplaceDelayedAction(DeterministicSimulation.fint newDelay, Assets.Scripts.Game.Time.DelayedAction newAction) {
        var index = 35;
        var component = CreateComponent<Assets.Scripts.Game.Time.DelayedActionComponent>(index);
        component.Delay = newDelay;
        component.Action = newAction;
        ReplaceComponent(index, component);
    }

    public void RemoveDelayedAction() {
        RemoveComponent(35);
    }

    /// <summary>
    /// Flag in slot 53 with the shared destroyingComponent; writing true twice adds it once and
    /// raises one added event.
    /// </summary>
    public bool isDestroying {
        get { return HasComponent(53); }
        set {
            if (value != isDestroying) {
                if (value) {
                    AddComponent(53, destroyingComponent);
                } else {
                    RemoveComponent(53);
                }
            }
        }
    }

    /// <summary>
    /// Shared by every entity flagged destroying.
    /// </summary>
    static readonly Game.Destroy.DestroyingComponent destroyingComponent = new Game.Destroy.DestroyingComponent();

    /// <summary>
    /// Flag in slot 54 backed by domeComponent; setting it attaches no domeView, which lives in
    /// slot 55 and is managed on its own.
    /// </summary>
    public bool isDome {
        get { return HasComponent(54); }
        set {
            if (value != isDome) {
                if (value) {
                    AddComponent(54, domeComponent);
                } else {
                    RemoveComponent(54);
                }
            }
        }
    }

    /// <summary>
    /// One instance for all dome-flagged entities.
    /// </summary>
    static readonly Game.Dome.DomeComponent domeComponent = new Game.Dome.DomeComponent();

    /// <summary>
    /// Slot 55; throws when empty, so test hasDomeView before reading.
    /// </summary>
    public Game.Dome.DomeViewComponent domeView {
        get {
            return (Game.Dome.DomeViewComponent)GetComponent(55);
        }
    }

    public bool hasDomeView {
        get {
            return HasComponent(55);
        }
    }

    /// <summary>
    /// Holds the IDomeView as passed; adding it twice throws.
    /// </summary>
    public void AddDomeView(Game.Dome.IDomeView newView) {
        var index = 55;
        var component = CreateComponent<Game.Dome.DomeViewComponent>(index);
        component.View = newView;
        AddComponent(index, component);
    }

    public void ReplaceDomeView(Game.Dome.IDomeView newView) {
        var index = 55;
        var component = CreateComponent<Game.Dome.DomeViewComponent>(index);
        component.View = newView;
        ReplaceComponent(index, component);
    }

    public void RemoveDomeView() {
        RemoveComponent(55);
    }

    /// <summary>
    /// Flag in slot 57 using dyingComponent; the guard makes repeated writes of the same value
    /// silent.
    /// </summary>
    public bool isDying {
        get { return HasComponent(57); }
        set {
            if (value != isDying) {
                if (value) {
                    AddComponent(57, dyingComponent);
                } else {
                    RemoveComponent(57);
                }
            }
        }
    }

    /// <summary>
    /// Shared by every entity flagged dying.
    /// </summary>
    static readonly Game.Health.DyingComponent dyingComponent = new Game.Health.DyingComponent();

    /// <summary>
    /// Flag in slot 14 using enemyComponent; it is independent of the Enemy bool inside spawnUnit
    /// and of TryPlayCard's IsEnemy, and neither of those sets it here.
    /// </summary>
    public bool isEnemy {
        get { return HasComponent(14); }
        set {
            if (value != isEnemy) {
                if (value) {
                    AddComponent(14, enemyComponent);
                } else {
                    RemoveComponent(14);
                }
            }
        }
    }

    /// <summary>
    /// One instance for all enemy-flagged entities.
    /// </summary>
    static readonly Assets.Scripts.Game.Enemy.EnemyComponent enemyComponent = new Assets.Scripts.Game.Enemy.EnemyComponent();

    /// <summary>
    /// Flag in slot 40 with the shared flyingComponent; it does not change targetType in slot 42.
    /// </summary>
    public bool isFlying {
        get { return HasComponent(40); }
        set {
            if (value != isFlying) {
                if (value) {
                    AddComponent(40, flyingComponent);
                } else {
                    RemoveComponent(40);
                }
            }
        }
    }

    /// <summary>
    /// Single shared instance for flying entities.
    /// </summary>
    static readonly Assets.Scripts.Game.Unit.FlyingComponent flyingComponent = new Assets.Scripts.Game.Unit.FlyingComponent();

    /// <summary>
    /// Slot 19 holds an int Value, while playerGem in slot 20 holds a fint; nothing in this class
    /// applies one to the other.
    /// </summary>
    public Assets.Scripts.Game.Gem.GemChangeComponent gemChange {
        get {
            return (Assets.Scripts.Game.Gem.GemChangeComponent)GetComponent(19);
        }
    }

    public bool hasGemChange {
        get {
            return HasComponent(19);
        }
    }

    /// <summary>
    /// No sign or range check, so negative and zero values are stored as given; a second
    /// AddGemChange throws.
    /// </summary>
    public void AddGemChange(int newValue) {
        var index = 19;
        var component = CreateComponent<Assets.Scripts.Game.Gem.GemChangeComponent>(index);
        component.Value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceGemChange(int newValue) {
        var index = 19;
        var component = CreateComponent<Assets.Scripts.Game.Gem.GemChangeComponent>(index);
        component.Value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveGemChange() {
        RemoveComponent(19);
    }

    /// <summary>
    /// Slot 58 holds a health bar view and a string Name; it reads nothing from health in slot 22.
    /// </summary>
    public Game.HealthBar.HealthBarComponent healthBar {
        get {
            return (Game.HealthBar.HealthBarComponent)GetComponent(58);
        }
    }

    public bool hasHealthBar {
        get {
            return HasComponent(58);
        }
    }

    /// <summary>
    /// Both arguments are stored unchecked, null name included.
    /// </summary>
    public void AddHealthBar(Assets.Scripts.Ui.Widgets.IHealthBarView newHealthBarView, string newName) {
        var index = 58;
        var component = CreateComponent<Game.HealthBar.HealthBarComponent>(index);
        component.HealthBarView = newHealthBarView;
        component.Name = newName;
        AddComponent(index, component);
    }

    public void ReplaceHealthBar(Assets.Scripts.Ui.Widgets.IHealthBarView newHealthBarView, string newName) {
        var index = 58;
        var component = CreateComponent<Game.HealthBar.HealthBarComponent>(index);
        component.HealthBarView = newHealthBarView;
        component.Name = newName;
        ReplaceComponent(index, component);
    }

    public void RemoveHealthBar() {
        RemoveComponent(58);
    }

    /// <summary>
    /// Slot 22 holds Value and MaxHealth; nothing here keeps Value within 0..MaxHealth.
    /// </summary>
    public Assets.Scripts.Game.Health.HealthComponent health {
        get {
            return (Assets.Scripts.Game.Health.HealthComponent)GetComponent(22);
        }
    }

    public bool hasHealth {
        get {
            return HasComponent(22);
        }
    }

    /// <summary>
    /// Argument order is value then max, both ints, so AddHealth(100, 80) stores a value of 100
    /// against a maximum of 80 without complaint.
    /// </summary>
    public void AddHealth(int newValue, int newMaxHealth) {
        var index = 22;
        var component = CreateComponent<Assets.Scripts.Game.Health.HealthComponent>(index);
        component.Value = newValue;
        component.MaxHealth = newMaxHealth;
        AddComponent(index, component);
    }

    /// <summary>
    /// Both fields are rewritten, so lowering only the current value looks like
    /// ReplaceHealth(health.Value - 20, health.MaxHealth); with 100 and 100 that stores 80 and 100.
    /// </summary>
    public void ReplaceHealth(int newValue, int newMaxHealth) {
        var index = 22;
        var component = CreateComponent<Assets.Scripts.Game.Health.HealthComponent>(index);
        component.Value = newValue;
        component.MaxHealth = newMaxHealth;
        ReplaceComponent(index, component);
    }

    public void RemoveHealth() {
        RemoveComponent(22);
    }

    /// <summary>
    /// Slot 59 holds the bools IsHappy and IsAngry; nothing here stops both being true at once.
    /// </summary>
    public Game.Hero.HeroAnimationParametersComponent heroAnimationParameters {
        get {
            return (Game.Hero.HeroAnimationParametersComponent)GetComponent(59);
        }
    }

    public bool hasHeroAnimationParameters {
        get {
            return HasComponent(59);
        }
    }

    /// <summary>
    /// Happy comes first and angry second; swapping them compiles.
    /// </summary>
    public void AddHeroAnimationParameters(bool newIsHappy, bool newIsAngry) {
        var index = 59;
        var component = CreateComponent<Game.Hero.HeroAnimationParametersComponent>(index);
        component.IsHappy = newIsHappy;
        component.IsAngry = newIsAngry;
        AddComponent(index, component);
    }

    public void ReplaceHeroAnimationParameters(bool newIsHappy, bool newIsAngry) {
        var index = 59;
        var component = CreateComponent<Game.Hero.HeroAnimationParametersComponent>(index);
        component.IsHappy = newIsHappy;
        component.IsAngry = newIsAngry;
        ReplaceComponent(index, component);
    }

    public void RemoveHeroAnimationParameters() {
        RemoveComponent(59);
    }

    /// <summary>
    /// Flag in slot 60 using heroComponent; it attaches no heroAnimationParameters, which are added
    /// separately in slot 59.
    /// </summary>
    public bool isHero {
        get { return HasComponent(60); }
        set {
            if (value != isHero) {
                if (value) {
                    AddComponent(60, heroComponent);
                } else {
                    RemoveComponent(60);
                }
            }
        }
    }

    /// <summary>
    /// Shared instance for every hero-flagged entity.
    /// </summary>
    static readonly Game.Hero.HeroComponent heroComponent = new Game.Hero.HeroComponent();

    /// <summary>
    /// Named with a should prefix instead of is, but it works like the other flags: a test on slot
    /// 69, with guarded add and remove of ignoreMatchFinishComponent.
    /// </summary>
    public bool shouldIgnoreMatchFinish {
        get { return HasComponent(69); }
        set {
            if (value != shouldIgnoreMatchFinish) {
                if (value) {
                    AddComponent(69, ignoreMatchFinishComponent);
                } else {
                    RemoveComponent(69);
                }
            }
        }
    }

    /// <summary>
    /// One instance shared by every entity with this flag.
    /// </summary>
    static readonly Game.Sound.IgnoreMatchFinishComponent ignoreMatchFinishComponent = new Game.Sound.IgnoreMatchFinishComponent();

    /// <summary>
    /// Slot 23 holds an int named Number; laneNumber in slot 24 is a separate component whose int
    /// field is named Lane, so lane.Number and laneNumber.Lane are easy to confuse.
    /// </summary>
    public Assets.Scripts.Game.Lane.LaneComponent lane {
        get {
            return (Assets.Scripts.Game.Lane.LaneComponent)GetComponent(23);
        }
    }

    public bool hasLane {
        get {
            return HasComponent(23);
        }
    }

    /// <summary>
    /// No range check on the number; a second AddLane throws.
    /// </summary>
    public void AddLane(int newNumber) {
        var index = 23;
        var component = CreateComponent<Assets.Scripts.Game.Lane.LaneComponent>(index);
        component.Number = newNumber;
        AddComponent(index, component);
    }

    public void ReplaceLane(int newNumber) {
        var index = 23;
        var component = CreateComponent<Assets.Scripts.Game.Lane.LaneComponent>(index);
        component.Number = newNumber;
        ReplaceComponent(index, component);
    }

    public void RemoveLane() {
        RemoveComponent(23);
    }

    /// <summary>
    /// Slot 24, distinct from lane at slot 23; nothing here keeps the two values equal.
    /// </summary>
    public Assets.Scripts.Game.Lane.LaneNumberComponent laneNumber {
        get {
            return (Assets.Scripts.Game.Lane.LaneNumberComponent)GetComponent(24);
        }
    }

    public bool hasLaneNumber {
        get {
            return HasComponent(24);
        }
    }

    /// <summary>
    /// Sets the field named Lane, not Number.
    /// </summary>
    public void AddLaneNumber(int newLane) {
        var index = 24;
        var component = CreateComponent<Assets.Scripts.Game.Lane.LaneNumberComponent>(index);
        component.Lane = newLane;
        AddComponent(index, component);
    }

    public void ReplaceLaneNumber(int newLane) {
        var index = 24;
        var component = CreateComponent<Assets.Scripts.Game.Lane.LaneNumberComponent>(index);
        component.Lane = newLane;
        ReplaceComponent(index, component);
    }

    public void RemoveLaneNumber() {
        RemoveComponent(24);
    }

    /// <summary>
    /// Slot 25 holds a float Percentage with no range check, so values outside 0..1 or 0..100 are
    /// stored as given.
    /// </summary>
    public Assets.Scripts.Game.Lane.LaneOffsetComponent laneOffset {
        get {
            return (Assets.Scripts.Game.Lane.LaneOffsetComponent)GetComponent(25);
        }
    }

    public bool hasLaneOffset {
        get {
            return HasComponent(25);
        }
    }

    /// <summary>
    /// Uses a float rather than fint, unlike most values in this class.
    /// </summary>
    public void AddLaneOffset(float newPercentage) {
        var index = 25;
        var component = CreateComponent<Assets.Scripts.Game.Lane.LaneOffsetComponent>(index);
        component.Percentage = newPercentage;
        AddComponent(index, component);
    }

    public void ReplaceLaneOffset(float newPercentage) {
        var index = 25;
        var component = CreateComponent<Assets.Scripts.Game.Lane.LaneOffsetComponent>(index);
        component.Percentage = newPercentage;
        ReplaceComponent(index, component);
    }

    public void RemoveLaneOffset() {
        RemoveComponent(25);
    }

    /// <summary>
    /// Slot 27 holds an ILaneView; the getter throws when empty.
    /// </summary>
    public Assets.Scripts.Game.Lane.LaneViewComponent laneView {
        get {
            return (Assets.Scripts.Game.Lane.LaneViewComponent)GetComponent(27);
        }
    }

    public bool hasLaneView {
        get {
            return HasComponent(27);
        }
    }

    /// <summary>
    /// Adding a second view without removing the first throws.
    /// </summary>
    public void AddLaneView(Game.Lane.ILaneView newView) {
        var index = 27;
        var component = CreateComponent<Assets.Scripts.Game.Lane.LaneViewComponent>(index);
        component.View = newView;
        AddComponent(index, component);
    }

    public void ReplaceLaneView(Game.Lane.ILaneView newView) {
        var index = 27;
        var component = CreateComponent<Assets.Scripts.Game.Lane.LaneViewComponent>(index);
        component.View = newView;
        ReplaceComponent(index, component);
    }

    public void RemoveLaneView() {
        RemoveComponent(27);
    }

    /// <summary>
    /// Slot 26 holds a Dictionary&lt;int, GameEntity&gt;; the key set is whatever the caller built,
    /// and nothing here checks it.
    /// </summary>
    public Assets.Scripts.Game.Lane.LanesComponent lanes {
        get {
            return (Assets.Scripts.Game.Lane.LanesComponent)GetComponent(26);
        }
    }

    public bool hasLanes {
        get {
            return HasComponent(26);
        }
    }

    /// <summary>
    /// The dictionary is stored without a null check.
    /// </summary>
    public void AddLanes(System.Collections.Generic.Dictionary<int, GameEntity> newLanes) {
        var index = 26;
        var component = CreateComponent<Assets.Scripts.Game.Lane.LanesComponent>(index);
        component.Lanes = newLanes;
        AddComponent(index, component);
    }

    public void ReplaceLanes(System.Collections.Generic.Dictionary<int, GameEntity> newLanes) {
        var index = 26;
        var component = CreateComponent<Assets.Scripts.Game.Lane.LanesComponent>(index);
        component.Lanes = newLanes;
        ReplaceComponent(index, component);
    }

    public void RemoveLanes() {
        RemoveComponent(26);
    }

    /// <summary>
    /// Slot 63 pairs a MatchResult with an int RemainingMatchTime; its presence is the only thing
    /// hasMatchEnded reports.
    /// </summary>
    public Game.MatchTermination.MatchEndedComponent matchEnded {
        get {
            return (Game.MatchTermination.MatchEndedComponent)GetComponent(63);
        }
    }

    public bool hasMatchEnded {
        get {
            return HasComponent(63);
        }
    }

    /// <summary>
    /// Adding it twice throws, so code that may end a match more than once has to check
    /// hasMatchEnded or use ReplaceMatchEnded.
    /// </summary>
    public void AddMatchEnded(Assets.Scripts.Domain.Model.MatchResult newMatchResult, int newRemainingMatchTime) {
        var index = 63;
        var component = CreateComponent<Game.MatchTermination.MatchEndedComponent>(index);
        component.MatchResult = newMatchResult;
        component.RemainingMatchTime = newRemainingMatchTime;
        AddComponent(index, component);
    }

    public void ReplaceMatchEnded(Assets.Scripts.Domain.Model.MatchResult newMatchResult, int newRemainingMatchTime) {
        var index = 63;
        var component = CreateComponent<Game.MatchTermination.MatchEndedComponent>(index);
        component.MatchResult = newMatchResult;
        component.RemainingMatchTime = newRemainingMatchTime;
        ReplaceComponent(index, component);
    }

    public void RemoveMatchEnded() {
        RemoveComponent(63);
    }

    /// <summary>
    /// Slot 1; maxAge is not compared with age in slot 0 anywhere in this class.
    /// </summary>
    public Assets.Scripts.Game.Age.MaxAgeComponent maxAge {
        get {
            return (Assets.Scripts.Game.Age.MaxAgeComponent)GetComponent(1);
        }
    }

    public bool hasMaxAge {
        get {
            return HasComponent(1);
        }
    }

    /// <summary>
    /// Any fint, zero or negative included, is stored as given.
    /// </summary>
    public void AddMaxAge(DeterministicSimulation.fint newMaxAge) {
        var index = 1;
        var component = CreateComponent<Assets.Scripts.Game.Age.MaxAgeComponent>(index);
        component.MaxAge = newMaxAge;
        AddComponent(index, component);
    }

    public void ReplaceMaxAge(DeterministicSimulation.fint newMaxAge) {
        var index = 1;
        var component = CreateComponent<Assets.Scripts.Game.Age.MaxAgeComponent>(index);
        component.MaxAge = newMaxAge;
        ReplaceComponent(index, component);
    }

    public void RemoveMaxAge() {
        RemoveComponent(1);
    }

    /// <summary>
    /// Slot 72 holds Damage, Radius and Period; the elapsed time sits separately in
    /// periodicDamagingAuraTime at slot 73.
    /// </summary>
    public Game.Specials.PeriodicDamagingAura.PeriodicDamagingAuraComponent periodicDamagingAura {
        get {
            return (Game.Specials.PeriodicDamagingAura.PeriodicDamagingAuraComponent)GetComponent(72);
        }
    }

    public bool hasPeriodicDamagingAura {
        get {
            return HasComponent(72);
        }
    }

    /// <summary>
    /// Radius and Period are adjacent fint values, so AddPeriodicDamagingAura(4, 2, 1) gives damage
    /// 4, radius 2 and period 1; swapped arguments compile.
    /// </summary>
    public void AddPeriodicDamagingAura(int newDamage, DeterministicSimulation.fint newRadius, DeterministicSimulation.fint newPeriod) {
        var index = 72;
        var component = CreateComponent<Game.Specials.PeriodicDamagingAura.PeriodicDamagingAuraComponent>(index);
        component.Damage = newDamage;
        component.Radius = newRadius;
        component.Period = newPeriod;
        AddComponent(index, component);
    }

    /// <summary>
    /// All three fields are rewritten, so keeping the current period means passing
    /// periodicDamagingAura.Period back in.
    /// </summary>
    public void ReplacePeriodicDamagingAura(int newDamage, DeterministicSimulation.fint newRadius, DeterministicSimulation.fint newPeriod) {
        var index = 72;
        var component = CreateComponent<Game.Specials.PeriodicDamagingAura.PeriodicDamagingAuraComponent>(index);
        component.Damage = newDamage;
        component.Radius = newRadius;
        component.Period = newPeriod;
        ReplaceComponent(index, component);
    }

    public void RemovePeriodicDamagingAura() {
        RemoveComponent(72);
    }

    /// <summary>
    /// Slot 73; it can be present without the aura in slot 72, since adding or removing one here
    /// does not touch the other.
    /// </summary>
    public Game.Specials.PeriodicDamagingAura.PeriodicDamagingAuraTimeComponent periodicDamagingAuraTime {
        get {
            return (Game.Specials.PeriodicDamagingAura.PeriodicDamagingAuraTimeComponent)GetComponent(73);
        }
    }

    public bool hasPeriodicDamagingAuraTime {
        get {
            return HasComponent(73);
        }
    }

    /// <summary>
    /// Throws if a time is already attached; ReplacePeriodicDamagingAuraTime handles both states.
    /// </summary>
    public void AddPeriodicDamagingAuraTime(DeterministicSimulation.fint newTime) {
        var index = 73;
        var component = CreateComponent<Game.Specials.PeriodicDamagingAura.PeriodicDamagingAuraTimeComponent>(index);
        component.Time = newTime;
        AddComponent(index, component);
    }

    public void ReplacePeriodicDamagingAuraTime(DeterministicSimulation.fint newTime) {
        var index = 73;
        var component = CreateComponent<Game.Specials.PeriodicDamagingAura.PeriodicDamagingAuraTimeComponent>(index);
        component.Time = newTime;
        ReplaceComponent(index, component);
    }

    public void RemovePeriodicDamagingAuraTime() {
        RemoveComponent(73);
    }

    /// <summary>
    /// Slot 41 holds an IDictionary keyed by PlayerBuildingKey, stored as passed.
    /// </summary>
    public Assets.Scripts.Game.Unit.PlayerBuildingsComponent playerBuildings {
        get {
            return (Assets.Scripts.Game.Unit.PlayerBuildingsComponent)GetComponent(41);
        }
    }

    public bool hasPlayerBuildings {
        get {
            return HasComponent(41);
        }
    }

    /// <summary>
    /// A second AddPlayerBuildings throws on the filled slot.
    /// </summary>
    public void AddPlayerBuildings(System.Collections.Generic.IDictionary<Assets.Scripts.Game.Unit.PlayerBuildingKey, GameEntity> newBuildings) {
        var index = 41;
        var component = CreateComponent<Assets.Scripts.Game.Unit.PlayerBuildingsComponent>(index);
        component.Buildings = newBuildings;
        AddComponent(index, component);
    }

    public void ReplacePlayerBuildings(System.Collections.Generic.IDictionary<Assets.Scripts.Game.Unit.PlayerBuildingKey, GameEntity> newBuildings) {
        var index = 41;
        var component = CreateComponent<Assets.Scripts.Game.Unit.PlayerBuildingsComponent>(index);
        component.Buildings = newBuildings;
        ReplaceComponent(index, component);
    }

    public void RemovePlayerBuildings() {
        RemoveComponent(41);
    }

    /// <summary>
    /// Slot 29 holds a string Id; the getter throws if no player is attached.
    /// </summary>
    public Assets.Scripts.Game.Player.PlayerComponent player {
        get {
            return (Assets.Scripts.Game.Player.PlayerComponent)GetComponent(29);
        }
    }

    public bool hasPlayer {
        get {
            return HasComponent(29);
        }
    }

    /// <summary>
    /// The id is stored without null or empty checks.
    /// </summary>
    public void AddPlayer(string newId) {
        var index = 29;
        var component = CreateComponent<Assets.Scripts.Game.Player.PlayerComponent>(index);
        component.Id = newId;
        AddComponent(index, component);
    }

    public void ReplacePlayer(string newId) {
        var index = 29;
        var component = CreateComponent<Assets.Scripts.Game.Player.PlayerComponent>(index);
        component.Id = newId;
        ReplaceComponent(index, component);
    }

    public void RemovePlayer() {
        RemoveComponent(29);
    }

    /// <summary>
    /// Slot 20 holds a fint Value, unlike the int in gemChange at slot 19.
    /// </summary>
    public Assets.Scripts.Game.Gem.PlayerGemComponent playerGem {
        get {
            return (Assets.Scripts.Game.Gem.PlayerGemComponent)GetComponent(20);
        }
    }

    public bool hasPlayerGem {
        get {
            return HasComponent(20);
        }
    }

    /// <summary>
    /// No range check, so negative values are stored as given.
    /// </summary>
    public void AddPlayerGem(DeterministicSimulation.fint newValue) {
        var index = 20;
        var component = CreateComponent<Assets.Scripts.Game.Gem.PlayerGemComponent>(index);
        component.Value = newValue;
        AddComponent(index, component);
    }

    public void ReplacePlayerGem(DeterministicSimulation.fint newValue) {
        var index = 20;
        var component = CreateComponent<Assets.Scripts.Game.Gem.PlayerGemComponent>(index);
        component.Value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemovePlayerGem() {
        RemoveComponent(20);
    }

    /// <summary>
    /// Slot 28 holds a fint Value; worldPosition in slot 83 holds a Vector3, and nothing here keeps
    /// the two in step.
    /// </summary>
    public Assets.Scripts.Game.Movement.PositionComponent position {
        get {
            return (Assets.Scripts.Game.Movement.PositionComponent)GetComponent(28);
        }
    }

    public bool hasPosition {
        get {
            return HasComponent(28);
        }
    }

    /// <summary>
    /// Throws if a position already exists, so moving an entity that has one uses ReplacePosition.
    /// </summary>
    public void AddPosition(DeterministicSimulation.fint newValue) {
        var index = 28;
        var component = CreateComponent<Assets.Scripts.Game.Movement.PositionComponent>(index);
        component.Value = newValue;
        AddComponent(index, component);
    }

    /// <summary>
    /// Each move through this method raises a replaced event, which is what lets collectors
    /// watching slot 28 notice it; writing position.Value directly would not.
    /// </summary>
    public void ReplacePosition(DeterministicSimulation.fint newValue) {
        var index = 28;
        var component = CreateComponent<Assets.Scripts.Game.Movement.PositionComponent>(index);
        component.Value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemovePosition() {
        RemoveComponent(28);
    }

    /// <summary>
    /// Slot 64 holds fint ElapsedTime and TravelTime plus Vector3 From and To.
    /// </summary>
    public Game.Projectile.ProjectileComponent projectile {
        get {
            return (Game.Projectile.ProjectileComponent)GetComponent(64);
        }
    }

    public bool hasProjectile {
        get {
            return HasComponent(64);
        }
    }

    /// <summary>
    /// ElapsedTime comes before TravelTime and both are fint, so swapping them compiles; nothing
    /// here keeps ElapsedTime at or below TravelTime.
    /// </summary>
    public void AddProjectile(DeterministicSimulation.fint newElapsedTime, DeterministicSimulation.fint newTravelTime, UnityEngine.Vector3 newFrom, UnityEngine.Vector3 newTo) {
        var index = 64;
        var component = CreateComponent<Game.Projectile.ProjectileComponent>(index);
        component.ElapsedTime = newElapsedTime;
        component.TravelTime = newTravelTime;
        component.From = newFrom;
        component.To = newTo;
        AddComponent(index, component);
    }

    /// <summary>
    /// All four fields are reassigned, so advancing only ElapsedTime means passing the current
    /// TravelTime, From and To back in.
    /// </summary>
    public void ReplaceProjectile(DeterministicSimulation.fint newElapsedTime, DeterministicSimulation.fint newTravelTime, UnityEngine.Vector3 newFrom, UnityEngine.Vector3 newTo) {
        var index = 64;
        var component = CreateComponent<Game.Projectile.ProjectileComponent>(index);
        component.ElapsedTime = newElapsedTime;
        component.TravelTime = newTravelTime;
        component.From = newFrom;
        component.To = newTo;
        ReplaceComponent(index, component);
    }

    public void RemoveProjectile() {
        RemoveComponent(64);
    }

    /// <summary>
    /// Slot 65 holds an IProjectileView, separate from the projectile data in slot 64.
    /// </summary>
    public Game.Projectile.ProjectileViewComponent projectileView {
        get {
            return (Game.Projectile.ProjectileViewComponent)GetComponent(65);
        }
    }

    public bool hasProjectileView {
        get {
            return HasComponent(65);
        }
    }

    /// <summary>
    /// The view is stored as passed; adding it twice throws.
    /// </summary>
    public void AddProjectileView(Game.Projectile.IProjectileView newView) {
        var index = 65;
        var component = CreateComponent<Game.Projectile.ProjectileViewComponent>(index);
        component.View = newView;
        AddComponent(index, component);
    }

    public void ReplaceProjectileView(Game.Projectile.IProjectileView newView) {
        var index = 65;
        var component = CreateComponent<Game.Projectile.ProjectileViewComponent>(index);
        component.View = newView;
        ReplaceComponent(index, component);
    }

    public void RemoveProjectileView() {
        RemoveComponent(65);
    }

    /// <summary>
    /// Slot 62 holds Radius and Position, both fint.
    /// </summary>
    public Game.Lane.RadialLaneSelectionComponent radialLaneSelection {
        get {
            return (Game.Lane.RadialLaneSelectionComponent)GetComponent(62);
        }
    }

    public bool hasRadialLaneSelection {
        get {
            return HasComponent(62);
        }
    }

    /// <summary>
    /// Radius comes first and position second here, the reverse of AddAreaDamage and AddCardHover
    /// where position leads, so arguments copied between these calls can swap silently.
    /// </summary>
    public void AddRadialLaneSelection(DeterministicSimulation.fint newRadius, DeterministicSimulation.fint newPosition) {
        var index = 62;
        var component = CreateComponent<Game.Lane.RadialLaneSelectionComponent>(index);
        component.Radius = newRadius;
        component.Position = newPosition;
        AddComponent(index, component);
    }

    public void ReplaceRadialLaneSelection(DeterministicSimulation.fint newRadius, DeterministicSimulation.fint newPosition) {
        var index = 62;
        var component = CreateComponent<Game.Lane.RadialLaneSelectionComponent>(index);
        component.Radius = newRadius;
        component.Position = newPosition;
        ReplaceComponent(index, component);
    }

    public void RemoveRadialLaneSelection() {
        RemoveComponent(62);
    }

    /// <summary>
    /// Slot 11 holds a single fint Range.
    /// </summary>
    public Assets.Scripts.Game.Collision.RangeComponent range {
        get {
            return (Assets.Scripts.Game.Collision.RangeComponent)GetComponent(11);
        }
    }

    public bool hasRange {
        get {
            return HasComponent(11);
        }
    }

    /// <summary>
    /// No sign check, so zero or negative ranges are stored as given.
    /// </summary>
    public void AddRange(DeterministicSimulation.fint newRange) {
        var index = 11;
        var component = CreateComponent<Assets.Scripts.Game.Collision.RangeComponent>(index);
        component.Range = newRange;
        AddComponent(index, component);
    }

    public void ReplaceRange(DeterministicSimulation.fint newRange) {
        var index = 11;
        var component = CreateComponent<Assets.Scripts.Game.Collision.RangeComponent>(index);
        component.Range = newRange;
        ReplaceComponent(index, component);
    }

    public void RemoveRange() {
        RemoveComponent(11);
    }

    /// <summary>
    /// Slot 36 holds an int RemainingSeconds and a fint RemainingTime; nothing here keeps the two
    /// consistent.
    /// </summary>
    public Assets.Scripts.Game.Time.RemainingTimeComponent remainingTime {
        get {
            return (Assets.Scripts.Game.Time.RemainingTimeComponent)GetComponent(36);
        }
    }

    public bool hasRemainingTime {
        get {
            return HasComponent(36);
        }
    }

    /// <summary>
    /// Both values must be supplied together; for example AddRemainingTime(90, t) stores 90 seconds
    /// alongside whatever fint t holds.
    /// </summary>
    public void AddRemainingTime(int newRemainingSeconds, DeterministicSimulation.fint newRemainingTime) {
        var index = 36;
        var component = CreateComponent<Assets.Scripts.Game.Time.RemainingTimeComponent>(index);
        component.RemainingSeconds = newRemainingSeconds;
        component.RemainingTime = newRemainingTime;
        AddComponent(index, component);
    }

    /// <summary>
    /// Both fields are rewritten on every call, so updating one without the other means reading the
    /// current one from remainingTime.
    /// </summary>
    public void ReplaceRemainingTime(int newRemainingSeconds, DeterministicSimulation.fint newRemainingTime) {
        var index = 36;
        var component = CreateComponent<Assets.Scripts.Game.Time.RemainingTimeComponent>(index);
        component.RemainingSeconds = newRemainingSeconds;
        component.RemainingTime = newRemainingTime;
        ReplaceComponent(index, component);
    }

    public void RemoveRemainingTime() {
        RemoveComponent(36);
    }

    /// <summary>
    /// Slot 67 holds an IRenderGroup; the getter throws if absent.
    /// </summary>
    public Game.Render.RenderGroupComponent renderGroup {
        get {
            return (Game.Render.RenderGroupComponent)GetComponent(67);
        }
    }

    public bool hasRenderGroup {
        get {
            return HasComponent(67);
        }
    }

    /// <summary>
    /// The group is stored without a null check.
    /// </summary>
    public void AddRenderGroup(Game.Render.IRenderGroup newGroup) {
        var index = 67;
        var component = CreateComponent<Game.Render.RenderGroupComponent>(index);
        component.Group = newGroup;
        AddComponent(index, component);
    }

    public void ReplaceRenderGroup(Game.Render.IRenderGroup newGroup) {
        var index = 67;
        var component = CreateComponent<Game.Render.RenderGroupComponent>(index);
        component.Group = newGroup;
        ReplaceComponent(index, component);
    }

    public void RemoveRenderGroup() {
        RemoveComponent(67);
    }

    /// <summary>
    /// Slot 43 holds a string Name.
    /// </summary>
    public Assets.Scripts.Game.View.ResourceComponent resource {
        get {
            return (Assets.Scripts.Game.View.ResourceComponent)GetComponent(43);
        }
    }

    public bool hasResource {
        get {
            return HasComponent(43);
        }
    }

    /// <summary>
    /// The name is stored as passed, null and empty included.
    /// </summary>
    public void AddResource(string newName) {
        var index = 43;
        var component = CreateComponent<Assets.Scripts.Game.View.ResourceComponent>(index);
        component.Name = newName;
        AddComponent(index, component);
    }

    public void ReplaceResource(string newName) {
        var index = 43;
        var component = CreateComponent<Assets.Scripts.Game.View.ResourceComponent>(index);
        component.Name = newName;
        ReplaceComponent(index, component);
    }

    public void RemoveResource() {
        RemoveComponent(43);
    }

    /// <summary>
    /// Slot 68 holds an int Angle with no range limit, so 370 is stored as 370.
    /// </summary>
    public Game.Rotation.RotationComponent rotation {
        get {
            return (Game.Rotation.RotationComponent)GetComponent(68);
        }
    }

    public bool hasRotation {
        get {
            return HasComponent(68);
        }
    }

    /// <summary>
    /// No wrapping or clamping is applied to the angle.
    /// </summary>
    public void AddRotation(int newAngle) {
        var index = 68;
        var component = CreateComponent<Game.Rotation.RotationComponent>(index);
        component.Angle = newAngle;
        AddComponent(index, component);
    }

    public void ReplaceRotation(int newAngle) {
        var index = 68;
        var component = CreateComponent<Game.Rotation.RotationComponent>(index);
        component.Angle = newAngle;
        ReplaceComponent(index, component);
    }

    public void RemoveRotation() {
        RemoveComponent(68);
    }

    /// <summary>
    /// Slot 30; its component's field is the lowercase action, not Action like ActionComponent in
    /// slot 38.
    /// </summary>
    public Assets.Scripts.Game.Simulation.SimulationActionComponent simulationAction {
        get {
            return (Assets.Scripts.Game.Simulation.SimulationActionComponent)GetComponent(30);
        }
    }

    public bool hasSimulationAction {
        get {
            return HasComponent(30);
        }
    }

    /// <summary>
    /// Throws if a simulation action is already attached.
    /// </summary>
    public void AddSimulationAction(Assets.Scripts.Game.Simulation.SimulationAction newAction) {
        var index = 30;
        var component = CreateComponent<Assets.Scripts.Game.Simulation.SimulationActionComponent>(index);
        component.action = newAction;
        AddComponent(index, component);
    }

    public void ReplaceSimulationAction(Assets.Scripts.Game.Simulation.SimulationAction newAction) {
        var index = 30;
        var component = CreateComponent<Assets.Scripts.Game.Simulation.SimulationActionComponent>(index);
        component.action = newAction;
        ReplaceComponent(index, component);
    }

    public void RemoveSimulationAction() {
        RemoveComponent(30);
    }

    /// <summary>
    /// Slot 12 holds a single fint Size.
    /// </summary>
    public Assets.Scripts.Game.Collision.SizeComponent size {
        get {
            return (Assets.Scripts.Game.Collision.SizeComponent)GetComponent(12);
        }
    }

    public bool hasSize {
        get {
            return HasComponent(12);
        }
    }

    /// <summary>
    /// No sign check; zero and negative sizes are stored as given.
    /// </summary>
    public void AddSize(DeterministicSimulation.fint newSize) {
        var index = 12;
        var component = CreateComponent<Assets.Scripts.Game.Collision.SizeComponent>(index);
        component.Size = newSize;
        AddComponent(index, component);
    }

    public void ReplaceSize(DeterministicSimulation.fint newSize) {
        var index = 12;
        var component = CreateComponent<Assets.Scripts.Game.Collision.SizeComponent>(index);
        component.Size = newSize;
        ReplaceComponent(index, component);
    }

    public void RemoveSize() {
        RemoveComponent(12);
    }

    /// <summary>
    /// Slot 32 holds an int Position and an IUnit.
    /// </summary>
    public Assets.Scripts.Game.Slot.SlotComponent slot {
        get {
            return (Assets.Scripts.Game.Slot.SlotComponent)GetComponent(32);
        }
    }

    public bool hasSlot {
        get {
            return HasComponent(32);
        }
    }

    /// <summary>
    /// The slot position is not range-checked, and the unit is stored as passed.
    /// </summary>
    public void AddSlot(int newPosition, Domain.Model.IUnit newUnit) {
        var index = 32;
        var component = CreateComponent<Assets.Scripts.Game.Slot.SlotComponent>(index);
        component.Position = newPosition;
        component.Unit = newUnit;
        AddComponent(index, component);
    }

    public void ReplaceSlot(int newPosition, Domain.Model.IUnit newUnit) {
        var index = 32;
        var component = CreateComponent<Assets.Scripts.Game.Slot.SlotComponent>(index);
        component.Position = newPosition;
        component.Unit = newUnit;
        ReplaceComponent(index, component);
    }

    public void RemoveSlot() {
        RemoveComponent(32);
    }

    /// <summary>
    /// Slot 33 holds SlotPosition, CoolDown and CurrentCoolDown; it has its own SlotPosition and
    /// does not read slot in slot 32.
    /// </summary>
    public Assets.Scripts.Game.Slot.SlotCoolDownComponent slotCoolDown {
        get {
            return (Assets.Scripts.Game.Slot.SlotCoolDownComponent)GetComponent(33);
        }
    }

    public bool hasSlotCoolDown {
        get {
            return HasComponent(33);
        }
    }

    /// <summary>
    /// CoolDown and CurrentCoolDown are both fint and adjacent, so swapping them compiles; nothing
    /// here keeps CurrentCoolDown within 0..CoolDown.
    /// </summary>
    public void AddSlotCoolDown(int newSlotPosition, DeterministicSimulation.fint newCoolDown, DeterministicSimulation.fint newCurrentCoolDown) {
        var index = 33;
        var component = CreateComponent<Assets.Scripts.Game.Slot.SlotCoolDownComponent>(index);
        component.SlotPosition = newSlotPosition;
        component.CoolDown = newCoolDown;
        component.CurrentCoolDown = newCurrentCoolDown;
        AddComponent(index, component);
    }

    /// <summary>
    /// Every field is reassigned, so ticking the current cooldown means passing SlotPosition and
    /// CoolDown back from slotCoolDown.
    /// </summary>
    public void ReplaceSlotCoolDown(int newSlotPosition, DeterministicSimulation.fint newCoolDown, DeterministicSimulation.fint newCurrentCoolDown) {
        var index = 33;
        var component = CreateComponent<Assets.Scripts.Game.Slot.SlotCoolDownComponent>(index);
        component.SlotPosition = newSlotPosition;
        component.CoolDown = newCoolDown;
        component.CurrentCoolDown = newCurrentCoolDown;
        ReplaceComponent(index, component);
    }

    public void RemoveSlotCoolDown() {
        RemoveComponent(33);
    }

    /// <summary>
    /// Slot 70 holds one SoundsId, so one entity carries at most one sound request at a time.
    /// </summary>
    public Game.Sound.SoundComponent sound {
        get {
            return (Game.Sound.SoundComponent)GetComponent(70);
        }
    }

    public bool hasSound {
        get {
            return HasComponent(70);
        }
    }

    /// <summary>
    /// A second AddSound on the same entity throws; ReplaceSound overwrites the pending id instead.
    /// </summary>
    public void AddSound(Sound.SoundsId newId) {
        var index = 70;
        var component = CreateComponent<Game.Sound.SoundComponent>(index);
        component.Id = newId;
        AddComponent(index, component);
    }

    public void ReplaceSound(Sound.SoundsId newId) {
        var index = 70;
        var component = CreateComponent<Game.Sound.SoundComponent>(index);
        component.Id = newId;
        ReplaceComponent(index, component);
    }

    public void RemoveSound() {
        RemoveComponent(70);
    }

    /// <summary>
    /// Slot 16 holds Unit, Enemy, Lane and Position.
    /// </summary>
    public Assets.Scripts.Game.Fight.SpawnUnitComponent spawnUnit {
        get {
            return (Assets.Scripts.Game.Fight.SpawnUnitComponent)GetComponent(16);
        }
    }

    public bool hasSpawnUnit {
        get {
            return HasComponent(16);
        }
    }

    /// <summary>
    /// The Enemy bool is stored only on this component and does not set the isEnemy flag on this
    /// entity.
    /// </summary>
    public void AddSpawnUnit(Domain.Model.IUnit newUnit, bool newEnemy, int newLane, DeterministicSimulation.fint newPosition) {
        var index = 16;
        var component = CreateComponent<Assets.Scripts.Game.Fight.SpawnUnitComponent>(index);
        component.Unit = newUnit;
        component.Enemy = newEnemy;
        component.Lane = newLane;
        component.Position = newPosition;
        AddComponent(index, component);
    }

    /// <summary>
    /// All four fields are reassigned, so changing just the lane means passing Unit, Enemy and
    /// Position back in.
    /// </summary>
    public void ReplaceSpawnUnit(Domain.Model.IUnit newUnit, bool newEnemy, int newLane, DeterministicSimulation.fint newPosition) {
        var index = 16;
        var component = CreateComponent<Assets.Scripts.Game.Fight.SpawnUnitComponent>(index);
        component.Unit = newUnit;
        component.Enemy = newEnemy;
        component.Lane = newLane;
        component.Position = newPosition;
        ReplaceComponent(index, component);
    }

    public void RemoveSpawnUnit() {
        RemoveComponent(16);
    }

    /// <summary>
    /// Slot 52 holds a single fint Radius.
    /// </summary>
    public Game.Attack.SplashDamageComponent splashDamage {
        get {
            return (Game.Attack.SplashDamageComponent)GetComponent(52);
        }
    }

    public bool hasSplashDamage {
        get {
            return HasComponent(52);
        }
    }

    /// <summary>
    /// The radius is stored unchecked; a second AddSplashDamage throws.
    /// </summary>
    public void AddSplashDamage(DeterministicSimulation.fint newRadius) {
        var index = 52;
        var component = CreateComponent<Game.Attack.SplashDamageComponent>(index);
        component.Radius = newRadius;
        AddComponent(index, component);
    }

    public void ReplaceSplashDamage(DeterministicSimulation.fint newRadius) {
        var index = 52;
        var component = CreateComponent<Game.Attack.SplashDamageComponent>(index);
        component.Radius = newRadius;
        ReplaceComponent(index, component);
    }

    public void RemoveSplashDamage() {
        RemoveComponent(52);
    }

    /// <summary>
    /// Slot 34 holds a fint FixedDeltaTime.
    /// </summary>
    public Assets.Scripts.Game.Tick.StepComponent step {
        get {
            return (Assets.Scripts.Game.Tick.StepComponent)GetComponent(34);
        }
    }

    public bool hasStep {
        get {
            return HasComponent(34);
        }
    }

    /// <summary>
    /// No check that the step is positive, so zero or negative values are stored as given.
    /// </summary>
    public void AddStep(DeterministicSimulation.fint newFixedDeltaTime) {
        var index = 34;
        var component = CreateComponent<Assets.Scripts.Game.Tick.StepComponent>(index);
        component.FixedDeltaTime = newFixedDeltaTime;
        AddComponent(index, component);
    }

    public void ReplaceStep(DeterministicSimulation.fint newFixedDeltaTime) {
        var index = 34;
        var component = CreateComponent<Assets.Scripts.Game.Tick.StepComponent>(index);
        component.FixedDeltaTime = newFixedDeltaTime;
        ReplaceComponent(index, component);
    }

    public void RemoveStep() {
        RemoveComponent(34);
    }

    /// <summary>
    /// Flag in slot 71 using stopAllSoundsComponent; guarded like every other flag, so redundant
    /// writes do nothing.
    /// </summary>
    public bool isStopAllSounds {
        get { return HasComponent(71); }
        set {
            if (value != isStopAllSounds) {
                if (value) {
                    AddComponent(71, stopAllSoundsComponent);
                } else {
                    RemoveComponent(71);
                }
            }
        }
    }

    /// <summary>
    /// One instance shared by every entity carrying this flag.
    /// </summary>
    static readonly Game.Sound.StopAllSoundsComponent stopAllSoundsComponent = new Game.Sound.StopAllSoundsComponent();

    /// <summary>
    /// Flag in slot 31 backed by stopSimulationComponent; setting it true on an entity that already
    /// has it raises no second event.
    /// </summary>
    public bool isStopSimulation {
        get { return HasComponent(31); }
        set {
            if (value != isStopSimulation) {
                if (value) {
                    AddComponent(31, stopSimulationComponent);
                } else {
                    RemoveComponent(31);
                }
            }
        }
    }

    /// <summary>
    /// Single shared instance for this flag.
    /// </summary>
    static readonly Assets.Scripts.Game.Simulation.StopSimulationComponent stopSimulationComponent = new Assets.Scripts.Game.Simulation.StopSimulationComponent();

    /// <summary>
    /// Slot 74 holds VelocityMultiplier and AttackMultiplier, both fint.
    /// </summary>
    public Game.Specials.Tackle.TackleComponent tackle {
        get {
            return (Game.Specials.Tackle.TackleComponent)GetComponent(74);
        }
    }

    public bool hasTackle {
        get {
            return HasComponent(74);
        }
    }

    /// <summary>
    /// Velocity multiplier comes first and attack multiplier second, so AddTackle(2, 3) doubles one
    /// and triples the other; swapped arguments compile.
    /// </summary>
    public void AddTackle(DeterministicSimulation.fint newVelocityMultiplier, DeterministicSimulation.fint newAttackMultiplier) {
        var index = 74;
        var component = CreateComponent<Game.Specials.Tackle.TackleComponent>(index);
        component.VelocityMultiplier = newVelocityMultiplier;
        component.AttackMultiplier = newAttackMultiplier;
        AddComponent(index, component);
    }

    /// <summary>
    /// Both multipliers are always written, so keeping one means passing it back from tackle.
    /// </summary>
    public void ReplaceTackle(DeterministicSimulation.fint newVelocityMultiplier, DeterministicSimulation.fint newAttackMultiplier) {
        var index = 74;
        var component = CreateComponent<Game.Specials.Tackle.TackleComponent>(index);
        component.VelocityMultiplier = newVelocityMultiplier;
        component.AttackMultiplier = newAttackMultiplier;
        ReplaceComponent(index, component);
    }

    public void RemoveTackle() {
        RemoveComponent(74);
    }

    /// <summary>
    /// Slot 17 holds one UnitTargetPriority.
    /// </summary>
    public Assets.Scripts.Game.Fight.TargetPriorityComponent targetPriority {
        get {
            return (Assets.Scripts.Game.Fight.TargetPriorityComponent)GetComponent(17);
        }
    }

    public bool hasTargetPriority {
        get {
            return HasComponent(17);
        }
    }

    /// <summary>
    /// Adding twice throws; ReplaceTargetPriority works whether or not one is attached.
    /// </summary>
    public void AddTargetPriority(Assets.Scripts.Domain.Model.UnitTargetPriority newPriority) {
        var index = 17;
        var component = CreateComponent<Assets.Scripts.Game.Fight.TargetPriorityComponent>(index);
        component.Priority = newPriority;
        AddComponent(index, component);
    }

    public void ReplaceTargetPriority(Assets.Scripts.Domain.Model.UnitTargetPriority newPriority) {
        var index = 17;
        var component = CreateComponent<Assets.Scripts.Game.Fight.TargetPriorityComponent>(index);
        component.Priority = newPriority;
        ReplaceComponent(index, component);
    }

    public void RemoveTargetPriority() {
        RemoveComponent(17);
    }

    /// <summary>
    /// Slot 42 holds one UnitTargetType and is not derived from isFlying or any other flag here.
    /// </summary>
    public Assets.Scripts.Game.Unit.TargetTypeComponent targetType {
        get {
            return (Assets.Scripts.Game.Unit.TargetTypeComponent)GetComponent(42);
        }
    }

    public bool hasTargetType {
        get {
            return HasComponent(42);
        }
    }

    /// <summary>
    /// The type is stored as passed.
    /// </summary>
    public void AddTargetType(Assets.Scripts.Domain.Model.UnitTargetType newType) {
        var index = 42;
        var component = CreateComponent<Assets.Scripts.Game.Unit.TargetTypeComponent>(index);
        component.Type = newType;
        AddComponent(index, component);
    }

    public void ReplaceTargetType(Assets.Scripts.Domain.Model.UnitTargetType newType) {
        var index = 42;
        var component = CreateComponent<Assets.Scripts.Game.Unit.TargetTypeComponent>(index);
        component.Type = newType;
        ReplaceComponent(index, component);
    }

    public void RemoveTargetType() {
        RemoveComponent(42);
    }

    /// <summary>
    /// Slot 18 holds an IList&lt;GameEntity&gt;; the getter throws if absent.
    /// </summary>
    public Assets.Scripts.Game.Fight.TargetsComponent targets {
        get {
            return (Assets.Scripts.Game.Fight.TargetsComponent)GetComponent(18);
        }
    }

    public bool hasTargets {
        get {
            return HasComponent(18);
        }
    }

    /// <summary>
    /// The list is assigned without a null or emptiness check.
    /// </summary>
    public void AddTargets(System.Collections.Generic.IList<GameEntity> newTargets) {
        var index = 18;
        var component = CreateComponent<Assets.Scripts.Game.Fight.TargetsComponent>(index);
        component.Targets = newTargets;
        AddComponent(index, component);
    }

    /// <summary>
    /// The previous component goes back to the pool still referring to its old list until
    /// CreateComponent for slot 18 reuses and reassigns it.
    /// </summary>
    public void ReplaceTargets(System.Collections.Generic.IList<GameEntity> newTargets) {
        var index = 18;
        var component = CreateComponent<Assets.Scripts.Game.Fight.TargetsComponent>(index);
        component.Targets = newTargets;
        ReplaceComponent(index, component);
    }

    public void RemoveTargets() {
        RemoveComponent(18);
    }

    /// <summary>
    /// Slot 75 holds a TeamMaterials value.
    /// </summary>
    public Game.Team.TeamMaterialsComponent teamMaterials {
        get {
            return (Game.Team.TeamMaterialsComponent)GetComponent(75);
        }
    }

    public bool hasTeamMaterials {
        get {
            return HasComponent(75);
        }
    }

    /// <summary>
    /// Stored as passed; a second AddTeamMaterials throws.
    /// </summary>
    public void AddTeamMaterials(Game.Team.TeamMaterials newMaterials) {
        var index = 75;
        var component = CreateComponent<Game.Team.TeamMaterialsComponent>(index);
        component.Materials = newMaterials;
        AddComponent(index, component);
    }

    public void ReplaceTeamMaterials(Game.Team.TeamMaterials newMaterials) {
        var index = 75;
        var component = CreateComponent<Game.Team.TeamMaterialsComponent>(index);
        component.Materials = newMaterials;
        ReplaceComponent(index, component);
    }

    public void RemoveTeamMaterials() {
        RemoveComponent(75);
    }

    /// <summary>
    /// Slot 37 holds eight values describing one play attempt, so one entity holds at most one
    /// attempt at a time.
    /// </summary>
    public Assets.Scripts.Game.TryPlayCard.TryPlayCardComponent tryPlayCard {
        get {
            return (Assets.Scripts.Game.TryPlayCard.TryPlayCardComponent)GetComponent(37);
        }
    }

    public bool hasTryPlayCard {
        get {
            return HasComponent(37);
        }
    }

    /// <summary>
    /// Argument order is card code, cost, lane number, slot position, success, position, is-enemy,
    /// user id. Cost, lane and slot are three adjacent ints, so AddTryPlayCard(code, 2, 4, 1, ...)
    /// means cost 2, lane 4, slot 1, and any reordering of those compiles silently.
    /// </summary>
    public void AddTryPlayCard(string newCardCode, int newCost, int newLaneNumber, int newSlotPosition, bool newSuccess, DeterministicSimulation.fint newPosition, bool newIsEnemy, string newUserId) {
        var index = 37;
        var component = CreateComponent<Assets.Scripts.Game.TryPlayCard.TryPlayCardComponent>(index);
        component.CardCode = newCardCode;
        component.Cost = newCost;
        component.LaneNumber = newLaneNumber;
        component.SlotPosition = newSlotPosition;
        component.Success = newSuccess;
        component.Position = newPosition;
        component.IsEnemy = newIsEnemy;
        component.UserId = newUserId;
        AddComponent(index, component);
    }

    /// <summary>
    /// All eight fields are rewritten, so changing only Success still means passing the other seven
    /// back from tryPlayCard.
    /// </summary>
    public void ReplaceTryPlayCard(string newCardCode, int newCost, int newLaneNumber, int newSlotPosition, bool newSuccess, DeterministicSimulation.fint newPosition, bool newIsEnemy, string newUserId) {
        var index = 37;
        var component = CreateComponent<Assets.Scripts.Game.TryPlayCard.TryPlayCardComponent>(index);
        component.CardCode = newCardCode;
        component.Cost = newCost;
        component.LaneNumber = newLaneNumber;
        component.SlotPosition = newSlotPosition;
        component.Success = newSuccess;
        component.Position = newPosition;
        component.IsEnemy = newIsEnemy;
        component.UserId = newUserId;
        ReplaceComponent(index, component);
    }

    public void RemoveTryPlayCard() {
        RemoveComponent(37);
    }

    /// <summary>
    /// Slot 45 holds a UITransaction, whose fields carry leading underscores.
    /// </summary>
    public Assets.Scripts.Ui.Base.UITransaction uITransaction {
        get {
            return (Assets.Scripts.Ui.Base.UITransaction)GetComponent(45);
        }
    }

    public bool hasUITransaction {
        get {
            return HasComponent(45);
        }
    }

    /// <summary>
    /// Screen, action and tag are stored as passed, null tag included.
    /// </summary>
    public void AddUITransaction(Assets.Scripts.Ui.Base.UIScreen new_uiScreen, Assets.Scripts.Ui.Base.UITransactionType new_action, string new_tag) {
        var index = 45;
        var component = CreateComponent<Assets.Scripts.Ui.Base.UITransaction>(index);
        component._uiScreen = new_uiScreen;
        component._action = new_action;
        component._tag = new_tag;
        AddComponent(index, component);
    }

    public void ReplaceUITransaction(Assets.Scripts.Ui.Base.UIScreen new_uiScreen, Assets.Scripts.Ui.Base.UITransactionType new_action, string new_tag) {
        var index = 45;
        var component = CreateComponent<Assets.Scripts.Ui.Base.UITransaction>(index);
        component._uiScreen = new_uiScreen;
        component._action = new_action;
        component._tag = new_tag;
        ReplaceComponent(index, component);
    }

    public void RemoveUITransaction() {
        RemoveComponent(45);
    }

    /// <summary>
    /// Flag in slot 76 using unitComponent; it attaches no unitView, which lives in slot 77.
    /// </summary>
    public bool isUnit {
        get { return HasComponent(76); }
        set {
            if (value != isUnit) {
                if (value) {
                    AddComponent(76, unitComponent);
                } else {
                    RemoveComponent(76);
                }
            }
        }
    }

    /// <summary>
    /// Shared by every entity flagged as a unit.
    /// </summary>
    static readonly Assets.Scripts.Game.Unit.UnitComponent unitComponent = new Assets.Scripts.Game.Unit.UnitComponent();

    /// <summary>
    /// Slot 77 holds an IUnitView; the getter throws when empty.
    /// </summary>
    public Game.Unit.UnitViewComponent unitView {
        get {
            return (Game.Unit.UnitViewComponent)GetComponent(77);
        }
    }

    public bool hasUnitView {
        get {
            return HasComponent(77);
        }
    }

    /// <summary>
    /// The view is stored unchecked; adding it twice throws.
    /// </summary>
    public void AddUnitView(Game.Unit.IUnitView newView) {
        var index = 77;
        var component = CreateComponent<Game.Unit.UnitViewComponent>(index);
        component.View = newView;
        AddComponent(index, component);
    }

    public void ReplaceUnitView(Game.Unit.IUnitView newView) {
        var index = 77;
        var component = CreateComponent<Game.Unit.UnitViewComponent>(index);
        component.View = newView;
        ReplaceComponent(index, component);
    }

    public void RemoveUnitView() {
        RemoveComponent(77);
    }

    /// <summary>
    /// Slot 80 holds Duration and Multiplier, both fint.
    /// </summary>
    public Game.Velocity.VelocityBuffComponent velocityBuff {
        get {
            return (Game.Velocity.VelocityBuffComponent)GetComponent(80);
        }
    }

    public bool hasVelocityBuff {
        get {
            return HasComponent(80);
        }
    }

    /// <summary>
    /// Duration comes first, so AddVelocityBuff(3, 2) means duration 3 and multiplier 2; swapped
    /// arguments compile.
    /// </summary>
    public void AddVelocityBuff(DeterministicSimulation.fint newDuration, DeterministicSimulation.fint newMultiplier) {
        var index = 80;
        var component = CreateComponent<Game.Velocity.VelocityBuffComponent>(index);
        component.Duration = newDuration;
        component.Multiplier = newMultiplier;
        AddComponent(index, component);
    }

    /// <summary>
    /// Both fields are reassigned, so counting down only the duration means passing
    /// velocityBuff.Multiplier back in.
    /// </summary>
    public void ReplaceVelocityBuff(DeterministicSimulation.fint newDuration, DeterministicSimulation.fint newMultiplier) {
        var index = 80;
        var component = CreateComponent<Game.Velocity.VelocityBuffComponent>(index);
        component.Duration = newDuration;
        component.Multiplier = newMultiplier;
        ReplaceComponent(index, component);
    }

    public void RemoveVelocityBuff() {
        RemoveComponent(80);
    }

    /// <summary>
    /// Slot 81 holds a fint Value that this class never derives from baseVelocity or the buffs.
    /// </summary>
    public Game.Velocity.VelocityComponent velocity {
        get {
            return (Game.Velocity.VelocityComponent)GetComponent(81);
        }
    }

    public bool hasVelocity {
        get {
            return HasComponent(81);
        }
    }

    /// <summary>
    /// Throws if a velocity is already attached, so updating it goes through ReplaceVelocity.
    /// </summary>
    public void AddVelocity(DeterministicSimulation.fint newValue) {
        var index = 81;
        var component = CreateComponent<Game.Velocity.VelocityComponent>(index);
        component.Value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceVelocity(DeterministicSimulation.fint newValue) {
        var index = 81;
        var component = CreateComponent<Game.Velocity.VelocityComponent>(index);
        component.Value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveVelocity() {
        RemoveComponent(81);
    }

    /// <summary>
    /// Slot 44 holds a UnityEngine.GameObject reference.
    /// </summary>
    public Assets.Scripts.Game.View.ViewComponent view {
        get {
            return (Assets.Scripts.Game.View.ViewComponent)GetComponent(44);
        }
    }

    public bool hasView {
        get {
            return HasComponent(44);
        }
    }

    /// <summary>
    /// The GameObject is stored as passed; if Unity destroys it, the reference stays here until
    /// ReplaceView or RemoveView.
    /// </summary>
    public void AddView(UnityEngine.GameObject newGameObject) {
        var index = 44;
        var component = CreateComponent<Assets.Scripts.Game.View.ViewComponent>(index);
        component.GameObject = newGameObject;
        AddComponent(index, component);
    }

    public void ReplaceView(UnityEngine.GameObject newGameObject) {
        var index = 44;
        var component = CreateComponent<Assets.Scripts.Game.View.ViewComponent>(index);
        component.GameObject = newGameObject;
        ReplaceComponent(index, component);
    }

    public void RemoveView() {
        RemoveComponent(44);
    }

    /// <summary>
    /// Slot 83 holds a Vector3 Value, separate from the fint position in slot 28.
    /// </summary>
    public Game.View.WorldPositionComponent worldPosition {
        get {
            return (Game.View.WorldPositionComponent)GetComponent(83);
        }
    }

    public bool hasWorldPosition {
        get {
            return HasComponent(83);
        }
    }

    /// <summary>
    /// Adding twice throws; ReplaceWorldPosition updates it in either state and raises the matching
    /// event.
    /// </summary>
    public void AddWorldPosition(UnityEngine.Vector3 newValue) {
        var index = 83;
        var component = CreateComponent<Game.View.WorldPositionComponent>(index);
        component.Value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceWorldPosition(UnityEngine.Vector3 newValue) {
        var index = 83;
        var component = CreateComponent<Game.View.WorldPositionComponent>(index);
        component.Value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveWorldPosition() {
        RemoveComponent(83);
    }
}
