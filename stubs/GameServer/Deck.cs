// Stand-in for the game server: the card collection and the decks.
using System;
using System.Collections.Generic;
using System.Linq;
using Selrifen.NetWorker;

namespace LocalServer
{
    public partial class GameServer
    {
        void HandleDeck(Session s, Account a, Message m)
        {
            switch (m)
            {
            }
        }
    }
}
