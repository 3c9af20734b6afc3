/*
 * Gives one cached AllOf matcher per Input component, built on first read and reused afterwards.
 */
#pragma warning disable 1591
public sealed class InputMatcher {

    /// <summary>
    /// Null until Destroying is first read; the same instance is then returned on every later read.
    /// </summary>
    static Entitas.IMatcher<InputEntity> _matcherDestroying;

    public static Entitas.IMatcher<InputEntity> Destroying {
        get {
            if (_matcherDestroying == null) {
                // The cast to the concrete Matcher type is needed to set componentNames, which
                // lets the matcher describe itself with readable names instead of bare indices.
                var matcher = (Entitas.Matcher<InputEntity>)Entitas.Matcher<InputEntity>.AllOf(InputComponentsLookup.Destroying);
                matcher.componentNames = InputComponentsLookup.componentNames;
                _matcherDestroying = matcher;
            }

            return _matcherDestroying;
        }
    }

    static Entitas.IMatcher<InputEntity> _matcherLaneHover;

    public static Entitas.IMatcher<InputEntity> LaneHover {
        get {
            // Each matcher accepts entities that have the component at its single index, whatever
            // other components they hold.
            if (_matcherLaneHover == null) {
                var matcher = (Entitas.Matcher<InputEntity>)Entitas.Matcher<InputEntity>.AllOf(InputComponentsLookup.LaneHover);
                matcher.componentNames = InputComponentsLookup.componentNames;
                _matcherLaneHover = matcher;
            }

            return _matcherLaneHover;
        }
    }

    static Entitas.IMatcher<InputEntity> _matcherLaneHoverExit;

    public static Entitas.IMatcher<InputEntity> LaneHoverExit {
        get {
            if (_matcherLaneHoverExit == null) {
                var matcher = (Entitas.Matcher<InputEntity>)Entitas.Matcher<InputEntity>.AllOf(InputComponentsLookup.LaneHoverExit);
                matcher.componentNames = InputComponentsLookup.componentNames;
                _matcherLaneHoverExit = matcher;
            }

            return _matcherLaneHoverExit;
        }
    }

    static Entitas.IMatcher<InputEntity> _matcherLaneSelected;

    public static Entitas.IMatcher<InputEntity> LaneSelected {
        get {
            if (_matcherLaneSelected == null) {
                // LaneSelected matches entities holding index 3, whatever lane number, position or
                // slot they carry.
                var matcher = (Entitas.Matcher<InputEntity>)Entitas.Matcher<InputEntity>.AllOf(InputComponentsLookup.LaneSelected);
                matcher.componentNames = InputComponentsLookup.componentNames;
                _matcherLaneSelected = matcher;
            }

            return _matcherLaneSelected;
        }
    }
}
#pragma warning restore 1591
