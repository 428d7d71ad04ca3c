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
			// Map clicks are handled only on pages above 10 and only when the cursor is inside the
			// game area.
			if (M.getPage() > 10)
			{
				Point MP = getCursor();

				if (!_G.inGameArea(MP))
				{
					return;
				}

				checkInGameClick();

			}
		}

		private void checkInGameClick()
		{
			int us = _G.getNetwork().getUs();

			Point mp = _D.getCursorCase();

			bool b = check("A", true, true);

			if (b && _D.getMap().inBorder(mp))
			{
				Point tp = _D.getSelect();

				// An X of -2 marks a pending build order whose type sits in Y, as set from page
				// 11. -1 means nothing is selected, and any other X is a selected tile.
				if (tp.X == -2)
				{
					// Type 14 goes through interact mode 2 with value 1. Every other type goes
					// through mode 0 with the type itself.
					if (tp.Y == 14)
					{
						_D.interact(us, mp, 2, 1, false);
					}
					else
					{
						_D.interact(us, mp, 0, tp.Y, false);
					}
				}
				else
				{
					_D.getMap().getDeco(mp);

					int owner = _D.getMap().getOwner(mp);

					if (owner == us)
					{
						_G.getMenu().setPage(12);
						_D.setSelect(mp);
						_G.getText().setDialog(15);
					}
					else if (owner != -1 && owner != us)
					{
						_G.getMenu().setPage(13);
						_D.setSelect(mp);
						_G.getText().setDialog(20);
					}
				}
			}

			b = check("B", true, true);

			if (b && _G.getText().noDialogue())
			{
				// B first clears any selection and returns to page 11. Only when nothing is
				// selected does it act on the tile: mode 3 on our own tile whose deco is 4 or
				// more.
				if (_D.getSelect().X != -1)
				{
					_D.setSelect(new Point(-1, -1));
					_G.getMenu().setPage(11);
				}
				else if (_D.getMap().inBorder(mp))
				{
					int owner = _D.getMap().getOwner(mp);
					if (us == owner)
					{
						int d = _D.getMap().getDeco(mp);
						if (d >= 4)
						{
							_D.interact(owner, mp, 3, -1, false);
						}
					}

				}
			}
		}

		override internal  void checkPagePress()
		{
			int us = _G.getNetwork().getUs();

			Menu M = _G.getMenu();
			int P = M.getPage();
			base.checkPagePress();

			int B = M.getButton();


			if (P == 11)
			{
				if (check("A", true, true) && B > 0)
				{

					if (B == 17)
					{
						_D.setDisplay(1 - _D.getDisplay());
					}
					else
					{
						// These buttons do nothing on page 11.
						if (B ==4 || B ==8 || B ==12 ||B ==16|| B==15)
						{

						}
						else
						{
							// Button B gives build type B+3, for example button 1 gives type 4 and
							// button 14 gives type 17.
							int type = 4+B -1;
							_D.setSelect(new Point (-2,type));
							_G.getText().setDialog(8);
						}
						
					}
				}
				return;

			}
			else if (P == 12)
			{
				if (check("A", true, true))
				{
					if (B == 4)
					{
						_D.setDisplay(1 - _D.getDisplay());
					}
					else if (B > 0)
					{
						// Button B picks trade index B-1.
						_D.getPlayer().changeTrade(us, B-1);
						_G.getText().setDialog(16);
					}
				}
				return;
			}
			else if (P == 13)
			{
				if (check("A", true, true))
				{
					if (B == 4)
					{
						_D.setDisplay(1 - _D.getDisplay());
					}
					else if (B > 0)
					{
						int o = _D.getMap().getOwner( _D.getSelect());
						// Button B sets treaty level B-1 toward the owner of the selected tile.
						_D.getPlayer().setTreaty(us, o, B - 1);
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
