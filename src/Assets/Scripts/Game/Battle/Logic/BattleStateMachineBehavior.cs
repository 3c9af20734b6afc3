/*
 * A Unity component that fetches the shared battle state machine from the application context in
 * Start, then advances it each frame by Unity's scaled frame time.
 */
using UnityEngine;

namespace Assets.Scripts.Game.Battle.Logic
{
    public class BattleStateMachineBehavior : MonoBehaviour
    {
        private BattleStateMachine _battleStateMachine;

        public void Start()
        {
            var applicationComponent = ApplicationContext.Get().GetApplicationComponent();
            _battleStateMachine = applicationComponent.GetBattleStateMachine();
        }

        public void Update()
        {
            _battleStateMachine.Update(UnityEngine.Time.deltaTime);
        }
    }
}
