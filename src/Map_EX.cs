/*
 * Extends Map with per-tile fog, unit stacks, moved counts and aim targets, and applies the rules
 * for moving and fighting between neighbouring tiles. reset must run before any accessor, since it
 * sizes all four grids to getSize. A unit stack is a Point whose X is the unit kind and Y the
 * count. move uses addUnit and addMoved, which clamp both counts. newTurn clears moved counts and
 * rebuilds fog.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Diplomatie
{
	class Map_EX : Map
	{
		int[,] _Fog;
		Point[,] _Unit;
		/// <summary>
		/// Units on the tile that have already moved this turn. addUnit keeps this at or below the
		/// stack count, and addMoved keeps it between 0 and 9.
		/// </summary>
		int[,] _Moved;
		Point[,] _Aim;

		public Map_EX(Game G, Data D) : base(G, D)
		{

		}

		override internal void reset()
		{
			base.reset();

			_Fog = new int[getSize().X, getSize().Y];
			_Unit = new Point[getSize().X, getSize().Y];
			_Moved = new int[getSize().X, getSize().Y];
			_Aim = new Point[getSize().X, getSize().Y];
			for (int X = 0; X < getSize().X; X++)
			{
				for (int Y = 0; Y < getSize().Y; Y++)
				{
					_Fog[X, Y] = _D.getFog();
					_Unit[X, Y] = new Point();
					_Aim[X, Y] = new Point(-1,-1);
				}
			}

		}

		public override Point getAim(Point pos)
		{
			return _Aim[pos.X, pos.Y];
		}

		public override Point getUnit(Point pos)
		{
			return _Unit[pos.X, pos.Y];
		}

		public override int getMoved(Point pos)
		{
			return _Moved[pos.X, pos.Y];
		}

		public override void setMoved(Point pos, int val)
		{
			_Moved[pos.X, pos.Y] = val;
		}


		public override void setAim(Point pos, Point aim)
		{
			_Aim[pos.X, pos.Y] = aim;
		}

		public override int getFog(Point pos)
		{
			return _Fog[pos.X, pos.Y];
		}

		public override void setFog(Point pos, int val)
		{
			_Fog[pos.X, pos.Y] = val;
		}

		protected override string getMapName()
		{
			return "Map/" + _D.getGameKind() + _D.getMapKind() + _G.getShortName();
		}

		public override void newTurn()
		{
			for (int X = 0; X < getSize().X; X++)
			{
				for (int Y = 0; Y < getSize().Y; Y++)
				{
					_Moved[X, Y] = 0;
				}
			}
			setFog();
		}

		public override void resetFog()
		{
			for (int X = 0; X < getSize().X; X++)
			{
				for (int Y = 0; Y < getSize().Y; Y++)
				{
					_Fog[X, Y] = _D.getFog();
				}
			}
		}

		public override void setFog()
		{
			int fog = _D.getFog();
			if (fog == 0)
			{
				return;
			}

			// Mode 2 is handled like mode 1. Every visible tile (fog 0) is covered again, and the
			// next loop then rebuilds visibility.
			if (fog == 2)
			{
				fog = 1;
			}

			for (int x = 0; x < getSize().X; x++)
			{
				for (int y = 0; y < getSize().Y; y++)
				{
					Point p = new Point(x,y);
					if (fog ==1 && getFog(p)==0)
					{
						setFog(p, fog);
					}
				}
			}
			// Reveals each tile whose owner has a treaty above 0 with the local player, together
			// with its neighbours.
			int us = _G.getNetwork().getUs();
			for (int x = 0; x < getSize().X; x++)
			{
				for (int y = 0; y < getSize().Y; y++)
				{
					Point p = new Point(x, y);
					int owner = getOwner(p);
					if (_D.getPlayer().getTreaty(us, owner) > 0)
					{
						setVisible(p);
					}
				}
			}

		}

		public override void setVisible(Point pos)
		{
			_Fog[pos.X, pos.Y] = 0;
			for (int d = 0; d < getDirNb(); d++)
			{
				Point p = getNeighbor(pos, d);
				if (p.X != -1)
				{
					_Fog[p.X, p.Y] = 0;
				}
			}
		}

		public override bool addUnit(Point pos, int kind, int nb , bool move)
		{
			int max = _D.getMaxUnit();
			if (getGround(pos) == 1)
			{
				// Accepts only ground-1 tiles that are empty or hold the same kind. nb may be
				// negative. With max 9, a stack of 3 plus 8 gives 11, which is clamped to 9. Minus
				// 5 clamps to 0, which also clears the aim.
				if (_Unit[pos.X, pos.Y].Y == 0 || _Unit[pos.X, pos.Y].X == kind)
				{
					_Unit[pos.X, pos.Y].X = kind;
					_Unit[pos.X, pos.Y].Y += nb;
					if (_Unit[pos.X, pos.Y].Y > max)
					{
						_Unit[pos.X, pos.Y].Y = max;
					}
					if (_Unit[pos.X, pos.Y].Y < 0)
					{
						_Unit[pos.X, pos.Y].Y = 0;
					}
					if (_Unit[pos.X, pos.Y].Y == 0)
					{
						setAim (pos,new Point (-1,-1));
					}
					// The raw nb is added to the moved count, which is then capped to the
					// resulting stack size.
					if (move)
					{
						addMoved(pos, nb);
					}
					if (_Moved[pos.X, pos.Y] > _Unit[pos.X, pos.Y].Y)
					{
						_Moved[pos.X, pos.Y] = _Unit[pos.X, pos.Y].Y;
					}
					return true;
				}
			}
				return false;
		}

		public override void addMoved(Point pos, int nb)
		{
			_Moved[pos.X, pos.Y] += nb;
			if (_Moved[pos.X, pos.Y] > 9)
			{
				_Moved[pos.X, pos.Y] = 9;
			}
			if (_Moved[pos.X, pos.Y] < 0)
			{
				_Moved[pos.X, pos.Y] = 0;
			}
		}


		
		public override bool move(Point from, Point to)
		{
			int us = _G.getNetwork().getUs();
			int max = _D.getMaxUnit();
			int ground = getGround(to);
			if (ground == 1 && from != to && inBorder(to))
			{
				if (areNeighbor(from, to))
				{
					if (isAllowed(getOwner(from), to))
					{
						// cFrom is a copy of the struct. Subtracting the moved count leaves only
						// the units still free this turn and does not touch the stored stack.
						int nb = getMoved(from);
						int ownFrom = getOwner(from);
						int ownTo = getOwner(to);
						Point cFrom = getUnit(from);
						cFrom.Y -= nb;
						Point cTo = getUnit(to);

						if (ownFrom == ownTo)
						{
							if (cTo.Y == 0 || cFrom.X == cTo.X)
							{
								setAim(to, getAim(from));
								// Caps the transfer so the merged stack fits max. With max 9,
								// moving 4 free units onto 7 moves only 2. The target marks them
								// as moved.
								if (cFrom.Y + cTo.Y > max)
								{
									cFrom.Y = max - cTo.Y;
								}
								addUnit(from , cFrom.X, - cFrom.Y,false);
								addUnit(to, cFrom.X, cFrom.Y, true);
							}

							if (_D.getFog() > 0 && _D.getPlayer().getTreaty(us, ownFrom) > 0)
							{
								setVisible(to);
							}
							return true;
						}

						//combat
						if (_D.getPlayer().getTreaty(ownFrom, ownTo) != 1 || (cTo.Y == 0 && getDeco(to) < 1))
						{
							// Strength is count times (1 + kind). An attack must reach at least
							// one defender unit's strength.
							int pAttackFrom = cFrom.Y * (1 + cFrom.X);
							int pAttackTo = cTo.Y * (1 + cTo.X);
							if (pAttackFrom >= 1 + cTo.X)
							{
								if (pAttackFrom > pAttackTo)
								{
									// Survivors are the surplus strength divided by the attacker's
									// unit strength, rounded up. Five kind-1 units (10) against
									// two kind-2 units (6) leave 4/2 = 2. A surplus of 5 would
									// leave 3.
									int reste = (pAttackFrom - pAttackTo) % (cFrom.X + 1);
									if (reste != 0)
									{
										reste = 1;
									}
									reste += (pAttackFrom - pAttackTo) / (cFrom.X + 1);

									addUnit(to, cTo.X, -cTo.Y, true);
									addUnit(to, cFrom.X, reste, true);
									setOwner(to, ownFrom);
									setAim(to, getAim(from));
									if (_D.getFog() > 0 && _D.getPlayer().getTreaty(us, ownFrom) > 0)
									{
										setVisible(to);
									}
								}
								else
								{
									// A weaker attack removes its strength divided by the
									// defender's unit strength, rounded down. Strength 10 against
									// kind 2 removes 3 defenders.
									addUnit(to, cTo.X, -pAttackFrom / (cTo.X + 1), true);
								}

								// The free attackers leave the source whether they win or not.
								addUnit(from, cFrom.X, - cFrom.Y, false);
								return true;
							}
						}
					}
				}

			}
			return false;
		}

		public override bool areNeighbor(Point from, Point to)
		{
			for (int d = 0; d < _DirectionNb; d++)
			{
				if (getNeighbor(from, d) == to)
				{
					return true;
				}
			}
			return false;
		}

		public override int getDistance(Point from, Point to)
		{
			// Works on a grid whose alternate rows are offset. Each two rows of travel, plus one
			// for a step toward the offset side, absorb one column. From (0,0), the tile (1,1) is
			// 1 away and (2,0) is 2 away.
			Point p = new Point(to.X - from.X, to.Y - from.Y);
			int dist = Math.Abs(p.Y / 2);
			if (from.Y % 2 == 0 && to.Y % 2 == 1 && p.X > 0)
			{
				dist++;
			}
			if (from.Y % 2 == 1 && to.Y % 2 == 0 && p.X < 0)
			{
				dist++;
			}
			if (Math.Abs(p.X) > dist)
			{
				return Math.Abs(p.X) + Math.Abs(p.Y) - dist;
			}
			return Math.Abs(p.Y);
		}

		public override int getNearResource(Point pos, int val)
		{
			int nb = 0;
			for (int n = 0; n < getDirNb(); n++)
			{
				Point tPos = getNeighbor(pos, n);
				if (tPos.X != -1)
				{
					int deco = getDeco(tPos);
					if (deco == val)
					{
						nb++;
					}
				}
			}

			return nb;
		}

		public override bool onBorder(Point pos, int player, bool inside)
		{
			// Inside: the player's tile touches an unowned tile or one whose owner has treaty 0
			// with the player. Outside: a tile not owned by the player touches one whose owner has
			// treaty 2 with the player.
			if ((inside && getOwner(pos) == player) || (!inside && getOwner(pos) != player))
			{


				for (int n = 0; n < getDirNb(); n++)
				{
					Point tPos = getNeighbor(pos, n);
					if (tPos.X != -1)
					{
						int owner = getOwner(tPos);
						if (inside && (owner == -1 || _D.getPlayer().getTreaty(player, owner) == 0))
						{
							return true;
						}
						if (!inside && _D.getPlayer().getTreaty(player, owner) == 2)
						{
							return true;
						}
					}
				}
			}

			return false;
		}





	}
}
