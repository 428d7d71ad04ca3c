/*
 * Adds no behaviour of its own; it only passes Game and Data on to Menu.
 */
namespace Diplomatie
{
    using Microsoft.Xna.Framework;
    class Menu_EX : Menu 
    {
        public Menu_EX(Game G, Data D) : base(G, D) { }
    }
}
