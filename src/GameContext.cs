/*
 * Holds every Game entity and gives typed access to five components that are each kept on a single
 * entity: Lanes, MatchEnded, PlayerBuildings, RemainingTime and Step. Each follows the same
 * pattern. An xEntity property finds the entity through a matcher group, and the component and
 * hasX properties read through it. SetX creates a new entity and throws if one already exists.
 * ReplaceX updates the existing entity or falls back to SetX, and RemoveX destroys the entity.
 */
#pragma warning disable 1591
public sealed class GameContext : Entitas.Context<GameEntity> {

    /// <summary>
    /// Component count, names and types come from GameComponentsLookup so this context's indices
    /// match its constants; the 0 is passed as the start creation index.
    /// </summary>
    public GameContext()
        : base(
            GameComponentsLookup.TotalComponents,
            0,
            new Entitas.ContextInfo(
                "Game",
                GameComponentsLookup.componentNames,
                GameComponentsLookup.componentTypes
            )
        )
    {
    }

    /// <summary>
    /// GetSingleEntity returns null when no entity matches, which hasLanes relies on; lanes
    /// dereferences the result without a check, so read it only after hasLanes is true.
    /// </summary>
    public GameEntity lanesEntity { get { return GetGroup(GameMatcher.Lanes).GetSingleEntity(); } }
    public Assets.Scripts.Game.Lane.LanesComponent lanes { get { return lanesEntity.lanes; } }
    public bool hasLanes { get { return lanesEntity != null; } }

    public GameEntity SetLanes(System.Collections.Generic.Dictionary<int,GameEntity> newLanes) {
        if (hasLanes) {
            // Refuses a second Lanes entity so lanesEntity keeps resolving to one match; code that
            // may run twice should call ReplaceLanes instead.
            throw new Entitas.EntitasException("Could not set Lanes!\n" + this + " already has an entity with Assets.Scripts.Game.Lane.LanesComponent!",
                "You should check if the context already has a lanesEntity before setting it or use context.ReplaceLanes().");
        }
        // A fresh entity is created for the component rather than attaching it to any existing
        // entity.
        var entity = CreateEntity();
        entity.AddLanes(newLanes);
        return entity;
    }

    public void ReplaceLanes(System.Collections.Generic.Dictionary<int,GameEntity> newLanes) {
        var entity = lanesEntity;
        if (entity == null) {
            // When no Lanes entity exists yet this creates one, so ReplaceLanes serves both as the
            // first set and as a later update.
            entity = SetLanes(newLanes);
        } else {
            entity.ReplaceLanes(newLanes);
        }
    }

    public void RemoveLanes() {
        // Destroys the whole entity, not just the component, so anything else added to that entity
        // disappears with it.
        DestroyEntity(lanesEntity);
    }

    public GameEntity matchEndedEntity { get { return GetGroup(GameMatcher.MatchEnded).GetSingleEntity(); } }
    /// <summary>
    /// Same caveat as lanes: matchEnded throws a NullReferenceException when no MatchEnded entity
    /// exists.
    /// </summary>
    public Game.MatchTermination.MatchEndedComponent matchEnded { get { return matchEndedEntity.matchEnded; } }
    public bool hasMatchEnded { get { return matchEndedEntity != null; } }

    /// <summary>
    /// The match result and the int remaining match time are handed to AddMatchEnded unchanged on a
    /// newly created entity.
    /// </summary>
    public GameEntity SetMatchEnded(Assets.Scripts.Domain.Model.MatchResult newMatchResult, int newRemainingMatchTime) {
        if (hasMatchEnded) {
            throw new Entitas.EntitasException("Could not set MatchEnded!\n" + this + " already has an entity with Game.MatchTermination.MatchEndedComponent!",
                "You should check if the context already has a matchEndedEntity before setting it or use context.ReplaceMatchEnded().");
        }
        var entity = CreateEntity();
        entity.AddMatchEnded(newMatchResult, newRemainingMatchTime);
        return entity;
    }

    public void ReplaceMatchEnded(Assets.Scripts.Domain.Model.MatchResult newMatchResult, int newRemainingMatchTime) {
        var entity = matchEndedEntity;
        if (entity == null) {
            entity = SetMatchEnded(newMatchResult, newRemainingMatchTime);
        } else {
            entity.ReplaceMatchEnded(newMatchResult, newRemainingMatchTime);
        }
    }

    public void RemoveMatchEnded() {
        DestroyEntity(matchEndedEntity);
    }

    public GameEntity playerBuildingsEntity { get { return GetGroup(GameMatcher.PlayerBuildings).GetSingleEntity(); } }
    public Assets.Scripts.Game.Unit.PlayerBuildingsComponent playerBuildings { get { return playerBuildingsEntity.playerBuildings; } }
    public bool hasPlayerBuildings { get { return playerBuildingsEntity != null; } }

    /// <summary>
    /// Takes an IDictionary keyed by PlayerBuildingKey, unlike SetLanes, which takes a concrete
    /// Dictionary&lt;int, GameEntity&gt;.
    /// </summary>
    public GameEntity SetPlayerBuildings(System.Collections.Generic.IDictionary<Assets.Scripts.Game.Unit.PlayerBuildingKey, GameEntity> newBuildings) {
        if (hasPlayerBuildings) {
            throw new Entitas.EntitasException("Could not set PlayerBuildings!\n" + this + " already has an entity with Assets.Scripts.Game.Unit.PlayerBuildingsComponent!",
                "You should check if the context already has a playerBuildingsEntity before setting it or use context.ReplacePlayerBuildings().");
        }
        var entity = CreateEntity();
        entity.AddPlayerBuildings(newBuildings);
        return entity;
    }

    public void ReplacePlayerBuildings(System.Collections.Generic.IDictionary<Assets.Scripts.Game.Unit.PlayerBuildingKey, GameEntity> newBuildings) {
        var entity = playerBuildingsEntity;
        if (entity == null) {
            entity = SetPlayerBuildings(newBuildings);
        } else {
            entity.ReplacePlayerBuildings(newBuildings);
        }
    }

    public void RemovePlayerBuildings() {
        DestroyEntity(playerBuildingsEntity);
    }

    public GameEntity remainingTimeEntity { get { return GetGroup(GameMatcher.RemainingTime).GetSingleEntity(); } }
    public Assets.Scripts.Game.Time.RemainingTimeComponent remainingTime { get { return remainingTimeEntity.remainingTime; } }
    public bool hasRemainingTime { get { return remainingTimeEntity != null; } }

    /// <summary>
    /// Stores the remaining time twice, as whole seconds in an int and as a fint; callers pass
    /// both, and nothing here keeps them consistent.
    /// </summary>
    public GameEntity SetRemainingTime(int newRemainingSeconds, DeterministicSimulation.fint newRemainingTime) {
        if (hasRemainingTime) {
            throw new Entitas.EntitasException("Could not set RemainingTime!\n" + this + " already has an entity with Assets.Scripts.Game.Time.RemainingTimeComponent!",
                "You should check if the context already has a remainingTimeEntity before setting it or use context.ReplaceRemainingTime().");
        }
        var entity = CreateEntity();
        entity.AddRemainingTime(newRemainingSeconds, newRemainingTime);
        return entity;
    }

    public void ReplaceRemainingTime(int newRemainingSeconds, DeterministicSimulation.fint newRemainingTime) {
        var entity = remainingTimeEntity;
        if (entity == null) {
            entity = SetRemainingTime(newRemainingSeconds, newRemainingTime);
        } else {
            entity.ReplaceRemainingTime(newRemainingSeconds, newRemainingTime);
        }
    }

    public void RemoveRemainingTime() {
        DestroyEntity(remainingTimeEntity);
    }

    public GameEntity stepEntity { get { return GetGroup(GameMatcher.Step).GetSingleEntity(); } }
    public Assets.Scripts.Game.Tick.StepComponent step { get { return stepEntity.step; } }
    public bool hasStep { get { return stepEntity != null; } }

    /// <summary>
    /// The Step entity holds the fixed delta time as a fint; ReplaceStep changes it in place on
    /// that same entity rather than creating another.
    /// </summary>
    public GameEntity SetStep(DeterministicSimulation.fint newFixedDeltaTime) {
        if (hasStep) {
            throw new Entitas.EntitasException("Could not set Step!\n" + this + " already has an entity with Assets.Scripts.Game.Tick.StepComponent!",
                "You should check if the context already has a stepEntity before setting it or use context.ReplaceStep().");
        }
        var entity = CreateEntity();
        entity.AddStep(newFixedDeltaTime);
        return entity;
    }

    public void ReplaceStep(DeterministicSimulation.fint newFixedDeltaTime) {
        var entity = stepEntity;
        if (entity == null) {
            entity = SetStep(newFixedDeltaTime);
        } else {
            entity.ReplaceStep(newFixedDeltaTime);
        }
    }

    public void RemoveStep() {
        DestroyEntity(stepEntity);
    }
}
#pragma warning restore 1591
