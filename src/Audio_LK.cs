/*
 * Registers three music tracks and one click sound with the Audio base when content loads, in the
 * listed order.
 */
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Media;

namespace Diplomatie {
	class Audio_LK : Audio_EX {

		public Audio_LK(Game G, Data D): base(G, D) {}

		public override void load(ContentManager content) {
			addMusic(content, "music/Folk Round");
			addMusic(content, "music/Finding the Balance");
			addMusic(content, "music/Chee Zee Cave");
			addSound(content, "music/sound/click");
		}

	}
}
