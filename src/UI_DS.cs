/*
 * Turns controller presses into game actions once the menu is past page 10: selecting, moving and
 * card play on the map, choosing a card from the hand, and ending the turn. The selection lives in
 * Data as a Point: an X of -1 means nothing is chosen, -2 means card select.Y is chosen, and any
 * other X is a chosen unit cell. Graphic_DS reads the same value to draw the hand and animate the
 * selected stack.
 */
namespace Diplomatie
{
    using Microsoft.Xna.Framework;
    using Microsoft.Xna.Framework.Graphics;
    using Microsoft.Xna.Framework.Input;

    #region LP_CLASS
    class UI_DS : UI_EX
    {
        public UI_DS(Game G, Data D) : base(G, D) { }

        public override void checkGamePress()
        {
            base.checkGamePress();
            Menu menu = _G.getMenu();
            if(menu.getPage() > 10)
            {
                Point cursor = getCursor();
                if(_G.inGameArea(cursor))
                    checkInGamePress();
                // B clears any selection.
                if(check("B", true, true))
                if(_D.getSelect().X != -1)
                    _D.setSelect(new Point(-1,-1));
            }
        }
        private void checkInGamePress()
        {
            int us = _G.getNetwork().getUs();
            Point pos = _D.getCursorCase();
            if(check("A", true, true) && _D.getMap().inBorder(pos))
            {
                int units = _D.getMap().getUnit(pos).Y;
                int moved = _D.getMap().getMoved(pos);
                Point select = _D.getSelect();
                // The branches are exclusive, so a press with something selected only plays the
                // card or moves, and never selects a new stack in the same press; either way the
                // selection is cleared.
                if(select.X == -2)
                {
                    Point cible = _D.getCursorCase();
                    _D.useCard(us, select.Y, cible);
                    _D.setSelect(new Point(-1,-1));
                }
                else if(select.X > -1)
                {
                    Point destination = _D.getCursorCase();
                    _D.getMap().move(select, destination);
                    _D.setSelect(new Point(-1,-1));
                }
                else if(units != 0 && units > moved)
                {
                    // Only stacks that still have unmoved units and belong to this player can be
                    // chosen.
                    Point unitPos = _D.getCursorCase();
                    if(us == _D.getMap().getOwner(unitPos))
                        _D.setSelect(unitPos);
                }
            }
        }
        internal override void checkPagePress()
        {
            Menu menu = _G.getMenu();
            int page = menu.getPage();
            base.checkPagePress();
            int btn  = menu.getButton();
            // On page 11, pressing A on button 1 starts a new turn.
            if(page == 11)
                if(btn == 1 && check("A", true, true))
                    _D.newTurn();
        }
        protected override void checkInterfacePress()
        {
            base.checkInterfacePress();
            int us = _G.getNetwork().getUs();
            Point cursor = _G.getUI().getCursor();
            if(check("A", true, true))
            if(cursor.X > 150 && cursor.X < 600 && cursor.Y > 485 && cursor.Y < 800)
            {
                // Maps the cursor to a hand slot using the grid Graphic_DS draws: (250, 560) gives
                // column 2, row 1, slot 12. Slots past 19 and empty slots are ignored.
                cursor.X -= 150;
                cursor.Y -= 485;
                cursor.X /= 45;
                cursor.Y /= 60;
                int card = cursor.X + cursor.Y * 10;
                if(card < 20 && _D.getPlayer().getCard(us, card) != -1)
                    _D.setSelect(new Point(-2, card));
            }
        }
    }
    #endregion
}
