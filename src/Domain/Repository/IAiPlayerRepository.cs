using System;
using Domain.Model.Ai;

namespace Domain.Repository
{
    /// <summary>
    /// The computer opponents by code: the scripted ones from the server and the periodic one built
    /// at login.
    /// </summary>
    public interface IAiPlayerRepository
    {
        IObservable<int> FetchPlayers();

        void Store(string code, IAiPlayer aiPlayer);

        IAiPlayer Get(string code);
    }
}
