/*
 * Adds two message headers to the base network handling: 4 carries a player's interaction with a
 * map cell and 5 carries a treaty change. It also reads a full map snapshot cell by cell. Each
 * outgoing interact or treaty message ends with the sender's four resource values. A receiver
 * ignores messages naming its own player. Otherwise it first copies those resources into the
 * shared data and then applies the interaction or treaty.
 */
using Microsoft.Xna.Framework;
using Lidgren.Network;

namespace Diplomatie
{
    internal class Network_LK : Network_EX
    {
        // ATTRIBUT
        private Game _G;
        private Data _D;

        // CONTRUCTOR & DESTRUCTOR
        public Network_LK(Game G, Data D) : base(G, D)
        {
            _G = G;
            _D = D;
        }

        // NETWORK
        public override int readMessage(NetIncomingMessage msg)
        {
            // The base reads the header and handles its own kinds, and this override then
            // dispatches headers 4 and 5. The header is returned so callers can react too.
            int header = base.readMessage(msg);
            if (header == 4)
                readInteract(msg);
            if (header == 5)
                readTreaty(msg);
            
            return header;
        }

        protected override void readMap(NetIncomingMessage msg)
        {
            Point size = new Point(msg.ReadInt32(),msg.ReadInt32());
            // Each cell carries three Int32 values, followed by one Int32 for the player count
            long remainingBits = (long)msg.LengthBits - (long)msg.Position;
            // Example: a 10 by 10 map needs 100 × 96 = 9600 bits plus 32 for the player count. If
            // fewer remain, or a size is negative, the message is dropped before the data is
            // touched. The product is computed in long so large sizes cannot overflow.
            if (size.X < 0 || size.Y < 0 || (long)size.X * size.Y > (remainingBits - 32) / 96)
                return;
            _D.getMap().setSize(size);
            // The reset runs after setSize, so it works on the new dimensions before the cells are
            // filled.
            _D.reset();
            for (int x = 0; x < size.X; x++)
            {
                for (int y = 0; y < size.Y; y++)
                {
                    Point pos = new Point(x, y);
                    _D.getMap().setGround(pos, msg.ReadInt32());
                    int deco = msg.ReadInt32();
                    int player = msg.ReadInt32();
                    // A deco value of 4 marks a player's position. That cell's third value goes to
                    // setPlayer, and its deco and owner are left as they are.
                    if (deco == 4)
                        _D.setPlayer(pos, player);
                    else
                    {
                        _D.getMap().setDeco(pos, deco);
                        _D.getMap().setOwner(pos, player);
                    }
                }
            }
            _D.getPlayer().setNb(msg.ReadInt32());
        }

        internal override void sendInteract(int player, Point pos, int action, int kind)
        {
            int owner = _D.getMap().getOwner(pos);
            int treaty = _D.getPlayer().getTreaty(owner, player);
            // The server always sends. A client needs a treaty between the cell owner and the
            // player: action 3 needs treaty 2, and any other action needs a treaty above 0. So
            // treaty 1 allows action 0 but not action 3.
            if (isServer() || (isClient() && (action == 3 && treaty==2 || action!=3 && treaty > 0)))
            {
                // Nothing is sent while a menu is open.
                if (!_G.getMenu().inMenu())
                {
                    NetOutgoingMessage message = createMessage(4);
                    message.Write(player);
                    message.Write(pos.X);
                    message.Write(pos.Y);
                    message.Write(action);
                    message.Write(kind);
                    writeResource(message, player);
                    sendMessage(message);
                }
            }
        }

        internal override void readInteract(NetIncomingMessage msg)
        {
            int player = msg.ReadInt32();
            Point pos = new Point(msg.ReadInt32(), msg.ReadInt32());
            int action = msg.ReadInt32();
            int kind = msg.ReadInt32();
            // Our own echoed message is skipped entirely, including its trailing resource values.
            if (getUs() != player)
            {
                readResource(msg, player);
                _D.interact(player, pos, action, kind, true);
            }
        }

        public override void writeTreaty(int player, int player2, int treaty)
        {
            // A client may only announce treaties in which it is the first player.
            if (isServer() || isClient() && getUs() == player)
            {
                NetOutgoingMessage message = createMessage(5);
                message.Write(player);
                message.Write(player2);
                message.Write(treaty);
                writeResource(message, player);
                sendMessage(message);
            }
        }

        protected override void readTreaty(NetIncomingMessage msg)
        {
            int player = msg.ReadInt32();
            int player2 = msg.ReadInt32();
            int treaty = msg.ReadInt32();
            if (getUs() != player)
            {
                readResource(msg, player);
                _D.getPlayer().setTreaty(player, player2, treaty);
            }
        }

        private void writeResource(NetOutgoingMessage msg, int player)
        {
            // The four slots are written in index order 0 to 3, and readResource depends on that
            // same order.
            for (int i = 0; i < 4; i++)
                msg.Write(_D.getPlayer().getResource(player, i));
        }

        private void readResource(NetIncomingMessage msg, int player)
        {
            for (int i = 0; i < 4; i++)
                _D.getPlayer().setResource(player, i, msg.ReadInt32());
        }
    }
}
