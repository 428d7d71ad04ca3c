/*
 * Adds an "End turn" button to the base menu on page 11.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Diplomatie{
    class MenuS : Menu {
		public MenuS(Game G, Data D) : base(G, D) {}
		

		//INIT
        public override void init() { 
            base.init();
            // This becomes button 1 on page 11, which the UI maps to starting a new turn.
            addButton(11, new Vector2(10f, 500f), 1, 1f, "End turn");
        }
	}
}
