/*
 * Turns button presses into game actions on the board and on menu pages. checkGamePress forwards
 * board clicks only on pages above 10 with the cursor inside the game area. The selection in _D
 * drives both handlers: X of -2 means build type Y is chosen, X of -1 means nothing is selected,
 * and any other value is a selected tile.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Diplomatie
{
	class UI_LK : UI_EX
	{
		public UI_LK(Game G, Data D) :base(G,D)
		{

		}

		public override void checkGamePress()
		{
			base.checkGamePress();
			Menu M = _G.getMenu();
			if (M.getPage() > 10)
			{
				Point cursor = getCursor();

				if (!_G.inGameArea(cursor))
				{
					return;
				}

				checkInGameClick();

			}
		}

		private void checkInGameClick()
		{
			int us = _G.getNetwork().getUs();

			Point casePos = _D.getCursorCase();

			bool pressed = check("A", true, true);

			if (pressed && _D.getMap().inBorder(casePos))
			{
				Point select = _D.getSelect();

				// In build mode the click builds the chosen type, and terraform becomes a
				// terraform build of land. Otherwise, clicking our tile opens the trade page and
				// clicking another player's tile opens the select page.
				if (select.X == -2)
				{
					if (select.Y == (int)EButtonBar.terraform)
					{
						_D.interact(us, casePos, (int)EBuild.terraform, (int)EResource.land, false);
					}
					else
					{
						_D.interact(us, casePos, 0, select.Y, false);
					}
				}
				else
				{
					int owner = _D.getMap().getOwner(casePos);

					if (owner == us)
					{
						_G.getMenu().setPage((int)EMenu.trade);
						_D.setSelect(casePos);
						_G.getText().setDialog(15);
					}
					else if (owner != -1 && owner != us)
					{
						_G.getMenu().setPage((int)EMenu.select);
						_D.setSelect(casePos);
						_G.getText().setDialog(20);
					}
				}
			}

			pressed = check("B", true, true);

			// B first cancels any selection. With nothing selected, on our own tile with
			// decoration 4 or more, it calls interact with action 3.
			if (pressed && _G.getText().noDialogue())
			{
				if (_D.getSelect().X != -1)
				{
					_D.setSelect(new Point(-1, -1));
					_G.getMenu().setPage((int)EMenu.build);
				}
				else if (_D.getMap().inBorder(casePos))
				{
					int owner = _D.getMap().getOwner(casePos);
					if (us == owner)
					{
						int deco = _D.getMap().getDeco(casePos);
						if (deco >= 4)
						{
							_D.interact(owner, casePos, 3, -1, false);
						}
					}

				}
			}
		}

		override internal  void checkPagePress()
		{
			int us = _G.getNetwork().getUs();

			Menu M = _G.getMenu();
			// The page is read before base.checkPagePress runs, so the branches below use the page
			// as it was before that call.
			int page = M.getPage();
			base.checkPagePress();

			int button = M.getButton();


			if (page == (int)EMenu.build)
			{
				if (check("A", true, true) && button > 0)
				{

					if (button == 17)
					{
						// Flips the display value between 0 and 1.
						_D.setDisplay(1 - _D.getDisplay());
					}
					else
					{
						// These buttons do nothing on this page.
						if (button ==4 || button ==8 || button ==12 ||button ==16|| button==15)
						{

						}
						else
						{
							// Button n gives build type n+3, for example button 1 gives type 4 and
							// button 14 gives type 17.
							int type = (int)EHUD.building+button -1;
							_D.setSelect(new Point (-2,type));
							_G.getText().setDialog(8);
						}
						
					}
				}
				return;

			}
			else if (page == (int)EMenu.trade)
			{
				if (check("A", true, true))
				{
					if (button == 4)
					{
						_D.setDisplay(1 - _D.getDisplay());
					}
					else if (button > 0)
					{
						// Button n picks trade index n-1.
						_D.getPlayer().changeTrade(us, button-1);
						_G.getText().setDialog(16);
					}
				}
				return;
			}
			else if (page == (int)EMenu.select)
			{
				if (check("A", true, true))
				{
					if (button == 4)
					{
						_D.setDisplay(1 - _D.getDisplay());
					}
					else if (button > 0)
					{
						int owner = _D.getMap().getOwner( _D.getSelect());
						// Button n sets treaty level n-1 toward the owner of the selected tile.
						_D.getPlayer().setTreaty(us, owner, button - 1);
						// After each treaty change, if players 0 and 4 hold treaty 1, dialogs 21,
						// 22 and 23 are set in turn.
						if (_D.getPlayer().getTreaty(0,4)==1)
						{
							_G.getText().setDialog(21);
							_G.getText().setDialog(22);
							_G.getText().setDialog(23);
						}
					}
				}

				return;
			}

		}
	}
}
