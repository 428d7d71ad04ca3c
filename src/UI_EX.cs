/*
 * Subclass of UI that only passes the game and data through.
 */
using Microsoft.Xna.Framework;

namespace Diplomatie {
	class UI_EX : UI {

		public UI_EX(Game G, Data D): base(G, D) {}
	}
}
