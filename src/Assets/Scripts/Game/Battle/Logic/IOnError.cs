/*
 * Callback receiving an exception, registered through IBattleStateMachine.AddOnErrorListener.
 */
using System;

namespace Assets.Scripts.Game.Battle.Logic
{
    public interface IOnError
    {
        void OnError(Exception exception);
    }
}
