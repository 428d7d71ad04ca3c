/*
 * Extends the base network class only by storing the constructor's Game and Data references in
 * private fields.
 */
using Microsoft.Xna.Framework;
using Lidgren.Network;
using Microsoft.Xna.Framework.Content;

namespace Diplomatie {
    class Network_DS : Network_EX {
        private Game _G;
        private Data _D;

        public Network_DS(Game G, Data D) : base(G, D) {
            this._G = G;
            this._D = D;
        }
    }
}
