/*
 * Gives the base audio class its assets: load passes the content manager with three music paths,
 * then one sound path, to the inherited add helpers.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Media;

namespace Diplomatie {
    class Audio_DS : Audio_EX {
        public Audio_DS(Game G, Data D) : base(G, D) {
        }

        public override void load(ContentManager content) {
            addMusic(content, "music/Folk Round");
            addMusic(content, "music/Finding the Balance");
            addMusic(content, "music/Chee Zee Cave");
            addSound(content, "music/sound/click");
        }
    }
}
