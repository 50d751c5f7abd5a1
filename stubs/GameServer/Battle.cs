// Stand-in for the game server: battles (the referee and relay), the PVE campaign, vitality and the tutorial.
using System;
using System.Collections.Generic;
using System.Linq;
using Selrifen.NetWorker;

namespace LocalServer
{
    public partial class GameServer
    {
        void HandleBattle(Session s, Account a, Message m)
        {
            switch (m)
            {
            }
        }
    }
}
