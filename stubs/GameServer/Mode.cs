// Stand-in for the game server: the PVP modes around a battle (ranked, fun match, treasury, star ocean, weekly, magic box) and replays.
using System;
using System.Collections.Generic;
using System.Linq;
using Selrifen.NetWorker;

namespace LocalServer
{
    public partial class GameServer
    {
        void HandleMode(Session s, Account a, Message m)
        {
            switch (m)
            {
            }
        }
    }
}
