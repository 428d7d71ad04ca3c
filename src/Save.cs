using Microsoft.Xna.Framework;

namespace Diplomatie
{
    /// <summary>
    /// The campaign progression and the principal
    /// settings of the game.
    /// </summary>
    public class Save
    {
        /// <summary>
        /// Fields are public so a serializer can write and read them; the defaults below apply to a
        /// new save.
        /// </summary>
        public Save()
        {
        }

        /// <summary>
        /// Campaign progression 0.
        /// </summary>
        public int _Campaign0 = 0;

        /// <summary>
        /// Campaign progression 1.
        /// </summary>
        public int _Campaign1 = 0;

        /// <summary>
        /// Campaign progression 2.
        /// </summary>
        public int _Campaign2 = 0;

        /// <summary>
        /// The type of screen.
        /// </summary>
        public bool _FullScreen = false;

        /// <summary>
        /// The music volume.
        /// </summary>
        public int _Music = 6;

        /// <summary>
        /// The sound volume.
        /// </summary>
        public int _Sound = 6;

        /// <summary>
        /// The resolution of the screen.
        /// </summary>
        public int _Resolution = 1024;
    }

    class Save_EX : Save
    { 
    }
}
