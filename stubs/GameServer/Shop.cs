// Stand-in for the game server: card packs, the dust and secret shops and the paid store.
using System;
using System.Collections.Generic;
using System.Linq;
using Selrifen.NetWorker;

namespace LocalServer
{
    public partial class GameServer
    {
        void HandleShop(Session s, Account a, Message m)
        {
            switch (m)
            {
            }
        }
    }
}
