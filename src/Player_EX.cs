/*
 * Subclass of Player that only passes the game and data through.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;

namespace Diplomatie {
	class Player_EX : Player {

		public Player_EX(Game G, Data D): base(G, D) {}
	}
}
