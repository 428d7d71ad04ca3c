/*
 * Registers the game's three music tracks and one click sound with the shared Audio base.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Media;

namespace Diplomatie {
   class AudioS : Audio {
	   public AudioS(Game G, Data D) : base(G, D){ }


		/// <summary>
		/// Loads the same track list and click sound that the other Audio subclass uses.
		/// </summary>
		public override void load(ContentManager content) { 
			addMusic(content, "music/Folk Round");
            addMusic(content, "music/Finding the Balance");
            addMusic(content, "music/Chee Zee Cave");
			addSound(content, "music/sound/click");
		}
	}
}
