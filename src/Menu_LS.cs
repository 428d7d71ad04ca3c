/*
 * Adds labelled and unlabelled buttons to the menu and caps the campaign value reported for
 * campaigns 0 and 1.
 */
namespace Diplomatie
{
    using Microsoft.Xna.Framework;

    class Menu_LS : Menu_EX
    {
        public Menu_LS(Game G, Data D) : base(G, D) { }

        public override void init()
        {
            Text text = _G.getText();
            base.init();
            addButton(1,  new Vector2(358, 200), 1, 1.0f, text.getText(115));
            addButton(11, new Vector2(10, 500), 1, 1.0f, text.getText(116));
            addButton(12, new Vector2(10, 500), 1, 1.0f, text.getText(116));
            addButton(13, new Vector2(10, 500), 1, 1.0f, text.getText(116));
            // These three buttons share x 160, stacked 40 pixels apart from y 480, with empty
            // labels.
            addButton(12, new Vector2(160, 480), 2, 0.5f, "");
            addButton(12, new Vector2(160, 520), 2, 0.5f, "");
            addButton(12, new Vector2(160, 560), 2, 0.5f, "");
            addButton(13, new Vector2(160, 480), 2, 0.5f, "");
        }
        
        /// <summary>
        /// Clamps the base value: campaign 0 reports at most 7 and campaign 1 at most 2, so a base
        /// result of 9 for campaign 0 becomes 7; other campaigns pass through unchanged.
        /// </summary>
        internal override int getCampaign(int num)
        {
            int camp = base.getCampaign(num);
            if(num == 0 && camp > 7)
                return(7);
            if(num == 1 && camp > 2)
                return(2);
            return(camp);
        }
    }
}
