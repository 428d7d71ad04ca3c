/*
 * Window_EX subclass adding nothing; the constructor just forwards Game and Data.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Diplomatie
{
    class Window_LK : Window_EX
    {
        public Window_LK(Game G, Data D) : base(G, D) { }
    }
}
