/*
 * Subclasses Window_EX without adding anything; the constructor only passes G and D on.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Diplomatie
{
    class Window_DS : Window_EX
    {
        public Window_DS(Game G, Data D) : base(G,D)
        {
        }
    }
}
