/*
 * Handles in-game clicks and menu buttons for the unit and card mode. The selection doubles as
 * state: (-1,-1) for none, a cell for a chosen soldier stack, or (-2, slot) for a chosen card. A
 * map click then plays the card, moves the stack, or selects a cell.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Diplomatie{
	class UIS : UI {
		//CONSTRUCTOR
        public UIS(Game G, Data D) : base(G, D){ }


		//IN GAME
		//======

	    public override void checkGamePress(){
			base.checkGamePress();

            Menu menu = _G.getMenu();
            if(menu.getPage() > 10){
    			Point cursor = getCursor();
                if(_G.inGameArea(cursor)) {
                    checkInGamePress();
                }
				
				// B clears the selection even when the cursor is outside the game area.
				if(check("B", true, true) && _D.getSelect().X != -1) {
					_D.setSelect(new Point(-1,-1));
				}
            }
		}

		private void checkInGamePress(){
			int hero = _D.getHero();
			if(check("A", true, true)) {
				Point cursorCase = _D.getCursorCase();
				if(_D.getMap().inBorder(cursorCase)){
					int soldier = _D.getMap().getUnit(cursorCase);
					int moved = _D.getMap().getMoved(cursorCase);
					Point select = _D.getSelect();
					if(select.X == -2){
						_D.useCard(hero, select.Y, _D.getCursorCase());
						_D.setSelect(new Point(-1,-1));
					}else if(select.X > -1){
						_D.getMap().move(select, _D.getCursorCase());
						_D.setSelect(new Point(-1,-1));
					}else{
						// Only cells with at least one soldier not yet moved can be selected.
						if(soldier != 0 && soldier > moved) _D.setSelect(_D.getCursorCase());
					}
				}
			}
		}


		//IN MENU
		//========

	    internal override void checkPagePress(){
			base.checkPagePress();
			Menu menu=_G.getMenu();
			menu.checkButton();
			int page = menu.getPage();
			int button = menu.getButton();

			if(page == 11){
				if(button == 1){
					if(check("A", true, true)) {
						// Button 1 is the "End turn" button.
						_D.newTurn();
					}
				}
			}
		}
		

		//========================  Set  =========================

		protected override void checkInterfacePress(){
            Point mouse = _G.getUI().getCursor();
			if(check("A", true, true)) {
				// Inverts the hand layout, e.g. the mouse at (300, 560) gives column 3 and row 1,
				// so slot 13.
				if(mouse.X > 150 && mouse.X < 600 && mouse.Y > 485 && mouse.Y < 800){
					mouse.X -= 150;
					mouse.Y -= 485;
					mouse.X = mouse.X/45;
					mouse.Y = mouse.Y/60;
					int caseId = mouse.X + mouse.Y * 10;
					if(_D.getPlayer().getCard(_D.getHero(), caseId) != -1) {
						// Empty slots, which hold -1, leave the selection unchanged.
						_D.setSelect(new Point(-2, caseId));
					}
				}
			}
        }
	}
}
