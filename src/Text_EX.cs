/*
 * Subclass of Text that only passes the game and data through.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;

namespace Diplomatie {
	class Text_EX : Text {

		public Text_EX(Game G, Data D): base(G, D) {}
	}
}
