/*
 * Typed accessors for InputEntity. Destroying and LaneHoverExit are flags set or cleared through
 * bool properties. LaneHover and LaneSelected each carry a lane number, a fint position and a
 * slot, and have Add, Replace and Remove methods. Every member reads or writes the component at
 * its InputComponentsLookup index.
 */
#pragma warning disable 1591
public sealed class InputEntity : Entitas.Entity {

    /// <summary>
    /// Flag components hold no data, so one shared static instance is added to every entity that
    /// sets the flag.
    /// </summary>
    static readonly Game.Destroy.DestroyingComponent destroyingComponent = new Game.Destroy.DestroyingComponent();

    public bool isDestroying {
        get { return HasComponent(InputComponentsLookup.Destroying); }
        set {
            // Acts only when the value changes, so setting true on an entity that already has the
            // flag does not add it twice, and false on one without it removes nothing.
            if (value != isDestroying) {
                if (value) {
                    AddComponent(InputComponentsLookup.Destroying, destroyingComponent);
                } else {
                    RemoveComponent(InputComponentsLookup.Destroying);
                }
            }
        }
    }

    public Game.Input.LaneHoverComponent laneHover { get { return (Game.Input.LaneHoverComponent)GetComponent(InputComponentsLookup.LaneHover); } }
    public bool hasLaneHover { get { return HasComponent(InputComponentsLookup.LaneHover); } }

    public void AddLaneHover(int newLaneNumber, DeterministicSimulation.fint newPosition, int newSlotIndex) {
        var index = InputComponentsLookup.LaneHover;
        // CreateComponent can hand back a pooled instance, so every field is assigned before the
        // component is added.
        var component = this.CreateComponent<Game.Input.LaneHoverComponent>(index);
        component.LaneNumber = newLaneNumber;
        component.Position = newPosition;
        component.SlotIndex = newSlotIndex;
        AddComponent(index, component);
    }

    public void ReplaceLaneHover(int newLaneNumber, DeterministicSimulation.fint newPosition, int newSlotIndex) {
        var index = InputComponentsLookup.LaneHover;
        var component = this.CreateComponent<Game.Input.LaneHoverComponent>(index);
        component.LaneNumber = newLaneNumber;
        component.Position = newPosition;
        component.SlotIndex = newSlotIndex;
        // ReplaceComponent swaps in the new instance instead of adding it, for entities that
        // already carry LaneHover.
        ReplaceComponent(index, component);
    }

    public void RemoveLaneHover() {
        RemoveComponent(InputComponentsLookup.LaneHover);
    }

    static readonly Game.Input.LaneHoverExitComponent laneHoverExitComponent = new Game.Input.LaneHoverExitComponent();

    public bool isLaneHoverExit {
        get { return HasComponent(InputComponentsLookup.LaneHoverExit); }
        set {
            if (value != isLaneHoverExit) {
                if (value) {
                    AddComponent(InputComponentsLookup.LaneHoverExit, laneHoverExitComponent);
                } else {
                    RemoveComponent(InputComponentsLookup.LaneHoverExit);
                }
            }
        }
    }

    public Game.Input.LaneSelectedComponent laneSelected { get { return (Game.Input.LaneSelectedComponent)GetComponent(InputComponentsLookup.LaneSelected); } }
    public bool hasLaneSelected { get { return HasComponent(InputComponentsLookup.LaneSelected); } }

    public void AddLaneSelected(int newLaneNumber, DeterministicSimulation.fint newLanePosition, int newSlot) {
        var index = InputComponentsLookup.LaneSelected;
        var component = this.CreateComponent<Game.Input.LaneSelectedComponent>(index);
        component.LaneNumber = newLaneNumber;
        // LaneSelected names its fields LanePosition and Slot where LaneHover uses Position and
        // SlotIndex; the parameter order is the same.
        component.LanePosition = newLanePosition;
        component.Slot = newSlot;
        AddComponent(index, component);
    }

    public void ReplaceLaneSelected(int newLaneNumber, DeterministicSimulation.fint newLanePosition, int newSlot) {
        var index = InputComponentsLookup.LaneSelected;
        var component = this.CreateComponent<Game.Input.LaneSelectedComponent>(index);
        component.LaneNumber = newLaneNumber;
        component.LanePosition = newLanePosition;
        component.Slot = newSlot;
        ReplaceComponent(index, component);
    }

    public void RemoveLaneSelected() {
        RemoveComponent(InputComponentsLookup.LaneSelected);
    }
}
#pragma warning restore 1591
