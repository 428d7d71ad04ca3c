/*
 * Adds this menu's buttons after the base init.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Diplomatie
{
    class MenuK : Menu
    {
        public MenuK(Game G, Data D) : base(G, D) { }
        public override void init()
        {
            base.init();

            Text Text = _G.getText();

            float Size = 0.5f;

            // Builds a four-by-four grid of type 11 buttons. The columns are at x 2, 33, 64 and
            // 95, and the rows are 31 pixels apart at y 472, 503, 534 and 565.
            for (int i = 0; i < 4; i++)
            {
                addButton(11, new Vector2(2, 472 + i * 31), 2, Size, ""); //trade button
                addButton(11, new Vector2(33, 472 + i * 31), 2, Size, ""); //trade button
                addButton(11, new Vector2(64, 472 + i * 31), 2, Size, ""); //trade button
                addButton(11, new Vector2(95, 472 + i * 31), 2, Size, ""); //trade button
            }

            addButton(12, new Vector2(25, 495), 0, 0.5f, ""); //Trading menu button
            addButton(12, new Vector2(25, 530), 0, 0.5f, ""); //Trading menu button
            addButton(12, new Vector2(25, 565), 0, 0.5f, ""); //Trading menu button

            // The type 13 buttons sit at the same three positions as the type 12 buttons above.
            addButton(13, new Vector2(25, 495), 0, 0.5f, "");
            addButton(13, new Vector2(25, 530), 0, 0.5f, "");
            addButton(13, new Vector2(25, 565), 0, 0.5f, "");
        }
    }
}
