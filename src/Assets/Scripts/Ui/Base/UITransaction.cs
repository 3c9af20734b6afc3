/*
 * Describes one UIManager screen change; REMOVE_BY_TAG reads only _tag.
 */
using Entitas;

namespace Assets.Scripts.Ui.Base {
    public class UITransaction : IComponent {
        public UIScreen _uiScreen;
        public UITransactionType _action;
        public string _tag;
    }
}
