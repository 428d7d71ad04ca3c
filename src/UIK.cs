/*
 * Handles in-game clicks and menu buttons for the building and diplomacy mode. Selecting a
 * building type on page 11 stores (-2, type) as the selection, and the next click on the map tries
 * to build it. Clicking one of the hero's cells opens trade page 12, and clicking a rival's cell
 * opens treaty page 13. B either cancels the selection or demolishes a building on one of the
 * hero's cells.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Diplomatie{
	class UIK : UI {
        public UIK(Game G, Data D) : base(G, D){ }


		//IN GAME
		//======

	    public override void checkGamePress(){
			base.checkGamePress();

            Menu menu = _G.getMenu();
            // Pages above 10 are the in-game pages; clicks outside the game area are ignored.
            if(menu.getPage() > 10){
    			Point cursor = getCursor();
				if(!_G.inGameArea(cursor)) return;
				checkInGameClick();
            }
		}


		private void checkInGameClick(){
			int hero = _D.getHero();
			if(check("A", true, true)) {
				Point cursorCase = _D.getCursorCase();
				if(_D.getMap().inBorder(cursorCase)){
					Point select = _D.getSelect();
					// X == -2 marks a chosen building type, stored in Y.
					if(select.X == -2){
						if(_D.isConstructionOk(hero, cursorCase, select.Y)){
							bool build = _D.createBuilding(hero, cursorCase, select.Y);
							if(build) {
								// A successful build of types 4, 5 or 6 queues a fixed series of
								// dialogs.
								if(select.Y == 4){
									_G.getText().setDialog(4);
									_G.getText().setDialog(5);
								}
								if(select.Y == 5){
									_G.getText().setDialog(6);
									_G.getText().setDialog(20);
									_G.getText().setDialog(7);
								}
								if(select.Y == 6){
									_G.getText().setDialog(12);
									_G.getText().setDialog(23);
									_G.getText().setDialog(24);
									_G.getText().setDialog(13);
								}
							}
						}
					}else{
						int deco = _D.getMap().getDeco(cursorCase);
						int owner = _D.getMap().getOwner(cursorCase);
						// Picking one of the hero's cells opens the trade page, while a rival's
						// cell opens the treaty page; either way the cell becomes the selection.
						if(owner == hero){
							_G.getMenu().setPage(12);
							_D.setSelect(cursorCase);
							_G.getText().setDialog(10);
						}else if(owner != -1 && owner != hero){
							_G.getMenu().setPage(13);
							_D.setSelect(cursorCase);
							_G.getText().setDialog(15);
						}
					}
				}
			}

			// Only acts when no dialog is showing; it first clears any selection, and otherwise
			// demolishes a building (deco 4 and above) on one of the hero's cells.
			if(check("B", true, true) && _G.getText().noDialogue()) {
				if(_D.getSelect().X != -1) {
					_D.setSelect(new Point(-1,-1));
					_G.getMenu().setPage(11);
				}else{
					Point cursorCase = _D.getCursorCase();
					if(_D.getMap().inBorder(cursorCase)){
						int owner = _D.getMap().getOwner(cursorCase);
						if(hero == owner){
							int deco = _D.getMap().getDeco(cursorCase);
							if(deco >= 4) _D.deleteBuilding(cursorCase, hero, deco);
						}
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
				// Buttons map to deco = button + 3, so button 1 gives 4 and button 5 gives 8;
				// buttons 4, 8, 12, 15 and 16 select nothing.
				if(check("A", true, true) && (button > 0 && button != 4 && button != 8 && button != 12 && button != 16 && button != 15)){
					int deco = 4 + button -1;
					_D.setSelect(new Point(-2, deco));
					_G.getText().setDialog(3);
				}
			}else if(page == 12){
				if(check("A", true, true) && button > 0) {
					_D.getPlayer().changeTrade(_D.getHero(), button-1);
					_G.getText().setDialog(11);
				}
			}else if(page == 13){
				if(check("A", true, true) && button > 0) {
					int owner = _D.getMap().getOwner(_D.getSelect());
					// The treaty value is the button number minus one, set between the hero and
					// the owner of the selected cell.
					_D.getPlayer().setTreaty(_D.getHero(), owner, button-1);
					// Players 0 and 4 reaching treaty 1 triggers three extra dialogs.
					if(_D.getPlayer().getTreaty(0,4) == 1) {
						_G.getText().setDialog(16);
						_G.getText().setDialog(17);
						_G.getText().setDialog(18);
					}
				}
			}
		}
	}
}
