/*
 * Adds per-player influence grids to the map and derives tile ownership from them. setInfluence
 * spreads influence around a source. updateOwner gives each tile to the single strongest player,
 * or frees it when no one is strongest. It scans the map again while any pass frees a tile or
 * changes a tile with decoration 4 or more.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Diplomatie
{
	class Map_LK : Map_EX
	{
		public int[,,] _Influence;

		public Map_LK(Game G, Data D) : base(G, D)
		{

		}


		override internal void reset()
		{
			base.reset();
			Point size = getSize();
			_Influence = new int[size.X, size.Y, 26];
			for (int x = 0; x < size.X; x++)
			{
				for (int y = 0; y < size.Y; y++)
				{
					for (int p = 0; p < 24; p++)
					{
						_Influence[x, y, p] = 0;
					}
				}
			}




		}

		override internal void setOwner(Point pos, int team)
		{

			// Reports the tile leaving its old owner (false) and joining the new one (true)
			// through addDeco kind 0, before the owner changes.
			if (getOwner(pos) != -1)
			{
				_D.getPlayer().addDeco(getOwner(pos), false, 0);
			}
			if (team != -1)
			{
				_D.getPlayer().addDeco(team, true, 0);
			}


			base.setOwner(pos, team);
		}


		override internal void updateOwner()
		{
			Point size = getSize();
			bool newPass = false;
			for (int x = 0; x < size.X; x++)
			{
				for (int y = 0; y < size.Y; y++)
				{
					Point pos = new Point(x, y);
					int owner = getOwner(pos);
					Point newOwner = getNewOwner(pos, owner);
					int deco = getDeco(pos);

					if (newOwner.Y == 1)
					{


						if (owner != newOwner.X)
						{
							// A single strongest player takes the tile if it is unowned, if the
							// owner has no influence there, or if the owner's treaty with the
							// newcomer is not 1.
							if (owner == -1 || (getInfluence(pos, owner) == 0 || (owner != -1 && _D.getPlayer().getTreaty(owner, newOwner.X) != 1)))
							{

								setOwner(pos, newOwner.X);
								if (deco >= 4)
								{
									if (owner != -1)
									{
										_D.updateEffect(pos, owner, deco, false);
									}
									if (newOwner.X != -1)
									{
										_D.updateEffect(pos, newOwner.X, deco, true);
									}
									newPass = true;
								}
							}
						}
					}
					else
					{
						if (owner != -1)
						{
							// With no influence or a tie, an owned tile is freed unless its owner
							// has treaty 1 with the tied player that getNewOwner picked.
							if (newOwner.Y == 0 ||_D.getPlayer().getTreaty(owner, newOwner.X) != 1)
							{
								setOwner(pos, -1);
								if (deco >= 4)
								{
									_D.updateEffect(pos, owner, deco, false);
								}
								newPass = true;
							}
						}
					}
				}
			}
			if (newPass)
			{
				updateOwner();
			}
		}

		Point getNewOwner(Point pos, int owner)
		{
			// X is the top player and Y is how many players share the top value (0 if none is
			// above 0). Influence [4,4] gives (1,2) when player 0 owns the tile and (0,2) when
			// player 1 does.
			Point top = new Point();
			int max = 0;
			for (int p = 0; p < _D.getPlayer().getNb(); p++)
			{
				if (_Influence[pos.X, pos.Y, p] > max)
				{

					max = _Influence[pos.X, pos.Y, p];
					top.X = p;
					top.Y = 1;
				}

				else if (max != 0)
				{
					if (max == _Influence[pos.X, pos.Y, p])
					{
						if (p != owner)
						{
							top.X = p;
						}
						top.Y = top.Y + 1;
					}
				}

			}
			return top;
		}

		override internal int getInfluence(Point pos, int player)
		{
			return _Influence[pos.X, pos.Y, player];
		}


		internal override void addInfluence(Point pos, int player, int val)
		{
			_Influence[pos.X, pos.Y, player] += val;
		}


		override internal void setInfluence(Point pos, int player, int val)
		{
			_Influence[pos.X, pos.Y, player] = val;
		}

		override internal void setInfluence(Point from, int player, int dist, int add)
		{
			for (int x = from.X - dist; x <= from.X + dist; x++)
			{
				for (int y = from.Y - dist; y <= from.Y + dist; y++)
				{
					Point pos = new Point(x, y);
					if (_D.getMap().inBorder(pos))
					{
						int d = _D.getMap().getDistance(from, pos);
						if (d <= dist)
						{
							// Each tile gets add * 2^(dist-d), and the centre gets three quarters
							// of its share. With dist 2, the values are 3, 2 and 1.
							int n = (int) (Math.Pow(2,dist-d));
							if (d ==0)				{					n = (3 * n) / 4;				}
							addInfluence(pos, player, n*add);
						}
					}
				}
			}
		}


		override internal bool isOnlyInfluence(Point pos)
		{

			// True when some player has positive influence and each other positive one holds a
			// treaty of at least 1 with the first found.
			int first = -1;
			for (int p = 0; p < _D.getPlayer().getNb(); p++)
			{
				if (_Influence[pos.X, pos.Y, p] > 0)
				{
					if (first == -1)
					{
						first = p;
					}
					else if (_D.getPlayer().getTreaty(first, p) < 1)
					{
						return false;
					}

				}
			}

			if (first == -1)
			{
				return false;
			}
			return true;
		}
	}
}
