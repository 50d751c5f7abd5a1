// Stand-in for the game server: mail.
using System;
using System.Collections.Generic;
using System.Linq;
using Selrifen.NetWorker;

namespace LocalServer
{
    public partial class GameServer
    {
        void HandleMail(Session s, Account a, Message m)
        {
            switch (m)
            {
            }
        }
    }
}
