/*
 * Subclass of Audio that only passes the game and data to its base.
 */
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework;

namespace Diplomatie {
	class Audio_EX : Audio {

		public Audio_EX(Game G, Data D): base(G, D) {}
	}
}
