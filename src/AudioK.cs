/*
 * Registers the game's three music tracks and one click sound with the shared Audio base.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Media;

namespace Diplomatie {
   class AudioK : Audio {
	   public AudioK(Game G, Data D) : base(G, D){ }


		/// <summary>
		/// Registration happens through the base class's addMusic and addSound.
		/// </summary>
		public override void load(ContentManager content) { 
			addMusic(content, "music/Folk Round");
            addMusic(content, "music/Finding the Balance");
            addMusic(content, "music/Chee Zee Cave");
			addSound(content, "music/sound/click");
		}
	}
}
