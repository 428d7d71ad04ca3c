/*
 * Adds nothing to Window_EX beyond passing the game and data to its constructor.
 */
using Microsoft.Xna.Framework;

namespace Diplomatie
{
    internal class Window_LS : Window_EX
    {
        #region Constructor

        public Window_LS(Game G, Data D) : base(G, D) { }

        #endregion
    }
}
