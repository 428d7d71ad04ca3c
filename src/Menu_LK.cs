using Lidgren.Network;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.Input;

namespace Diplomatie {
    class Menu_LK : Menu_EX {
        public Menu_LK(Game G, Data D) : base(G, D) {
        }

        /// <summary>
        /// Base buttons are added first. The loop adds a 4x4 grid of page-11 buttons on a 31-pixel
        /// pitch, at x 2, 33, 64, 95 and y 472, 503, 534, 565.
        /// </summary>
        public override void init() {
            base.init();

            float scale = 0.5f;
            for (int i = 0; i < 4; i++) {
                addButton((int)EMenu.build, new Vector2(2.0f,  472 + i * 31), 2, scale, "");
                addButton((int)EMenu.build, new Vector2(33.0f, 472 + i * 31), 2, scale, "");
                addButton((int)EMenu.build, new Vector2(64.0f, 472 + i * 31), 2, scale, "");
                addButton((int)EMenu.build, new Vector2(95.0f, 472 + i * 31), 2, scale, "");
            }
            addButton((int)EMenu.trade, new Vector2(25.0f, 495), 0, 0.5f, "");
            addButton((int)EMenu.trade, new Vector2(25.0f, 530), 0, 0.5f, "");
            addButton((int)EMenu.trade, new Vector2(25.0f, 565), 0, 0.5f, "");
            // These page-13 buttons sit at exactly the same positions as the page-12 buttons
            // above.
            addButton((int)EMenu.select, new Vector2(25.0f, 495), 0, 0.5f, "");
            addButton((int)EMenu.select, new Vector2(25.0f, 530), 0, 0.5f, "");
            addButton((int)EMenu.select, new Vector2(25.0f, 565), 0, 0.5f, "");
            
            // Pages 10 to 15 each get one button, all at (760, 0) with scale 0.3.
            for (int i = 10; i <= 15; i++) {
                addButton(i, new Vector2(760.0f, 0), 2, 0.3f, "");
            }
        }
    }
}
