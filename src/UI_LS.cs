/*
 * Adds map play to the base input for pages above 10. A left click in the game area first selects
 * a tile, and the next click orders a move there. A right click clears the selection. Extra page
 * buttons start a world, end a turn and trigger interactions, with dialogs queued alongside.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Diplomatie {
	class UI_LS : UI_EX {

		public UI_LS(Game G, Data D):
			base(G, D) {}

		public override void checkGamePress() {
			// The base call runs first, so interface clicks outside the game area are handled
			// before map play.
			base.checkGamePress();
			Menu Me = _G.getMenu();

			if(Me.getPage() > 10) {
				Point XY = getCursor();

				if(_G.inGameArea(XY)) {
					checkInGamePress();
				}
				if(check("B", true, true)) {
					if(_D.getSelect().X != -1) {
						_D.setSelect(new Point(-1, -1));
					}
					_G.getMenu().setPage(11);
				}
			}
		}

		private void checkInGamePress() {
			int us = _G.getNetwork().getUs();
			Point cursorCase = _D.getCursorCase();
			// The first click selects a tile with a unit, a nonzero decoration that is a multiple
			// of 4, or sea. The page is then set in turn, so sea overrides the decoration and the
			// decoration overrides ownership. The second click sets the aim, moves directly to a
			// neighbouring tile or follows an AI path otherwise, then clears the selection.
			if(check("A", true, true) == true) {
				if(_D.getMap().inBorder(cursorCase) == true) {
					int unit = _D.getMap().getUnit(cursorCase).Y;
					int moved = _D.getMap().getMoved(cursorCase);
					int deco = _D.getMap().getDeco(cursorCase);
					int ground = _D.getMap().getGround(cursorCase);

					Point Select = _D.getSelect();
					if(Select.X > -1) {
						Point Cursor = _D.getCursorCase();
						_D.getMap().setAim(Select, Cursor);
						if(_D.getMap().areNeighbor(Select, Cursor)) {
							_D.getMap().move(Select, Cursor);
						} else {
							_D.getAI().followPath(Select);
						}
						_D.setSelect(new Point(-1, -1));
						_G.getMenu().setPage(11);
						_G.getText().setDialog(9);
					} else {
						if(unit != 0 | (deco != 0 & deco % 4 == 0) | ground == Ground.Sea) {
							Point newSelect = _D.getCursorCase();
							_D.setSelect(newSelect);
							if(us == _D.getMap().getOwner(newSelect)) {
								_G.getMenu().setPage(11);
							}
							if(deco != 0 & deco % 4 == 0) {
								_G.getMenu().setPage(12);
							}
							if(ground == Ground.Sea) {
								_G.getMenu().setPage(13);
							}
						}
					}
				}
			} 
		}

		protected override void checkInterfacePress() {
			base.checkInterfacePress();
		}

		/// <summary>
		/// Runs the base page handling first, then the extra buttons of the page the click was on.
		/// </summary>
		internal override void checkPagePress() {
			Menu Me = _G.getMenu();
			int page = Me.getPage();
			base.checkPagePress();
			// The button is read after the base call, which is the point that has updated it for
			// this frame.
			int button = Me.getButton();
			int us = _G.getNetwork().getUs();

			if(page == 1 & button == 7 & check("A", true, true)) {
				_D.resetWorld(1);
			}
			// Button 1 on any play page ends the turn. On turn 3, four more dialogs are queued
			// after dialog 10.
			if(page > 10 & button == 1 & check("A", true, true)) {
				_D.newTurn();
				_G.getText().setDialog(10);
				if(_D.getTurn() == 3) {
					_G.getText().setDialog(11);
					_G.getText().setDialog(19);
					_G.getText().setDialog(20);
					_G.getText().setDialog(26);
				}
			}
			// On page 12, buttons from 2 up pass option button - 2 to interact as kind 1 on the
			// selected tile.
			if(page == 12 & button > 1 & check("A", true, true)) {
				_D.interact(us, _D.getSelect(), 1, button - 2, false);
				_G.getText().setDialog(12);
				_G.getText().setDialog(13);
			}
			if(page == 13 & button == 2 & check("A", true, true)) {
				_D.interact(us, _D.getSelect(), 2, 1, false);
			}
		}
	}
}
