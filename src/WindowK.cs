/*
 * Adds nothing beyond the base Window constructor.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Diplomatie
{
    class WindowK : Window
    {
        public WindowK(Game G, Data D) : base(G, D) { }
    }
}
