/*
 * Stores a rectangular cell grid as three parallel arrays indexed [x, y]: ground kind, decoration
 * (-1 for none) and owner (-1 for none). Neighbors use a six-direction hexagonal layout in which
 * rows are offset by their parity. load reads a map asset and calls setSize, which reallocates the
 * arrays and resets the AI. It then fills ground and decoration from the asset's flat arrays and
 * starts the campaign and opening dialogue. Many members are virtual with neutral defaults (false,
 * -1, (-1,-1) or nothing).
 */
using System;
using DataType;
using Microsoft.Xna.Framework;

namespace Diplomatie {
	class Map {
		protected Game _G;
		protected Data _D;
		int[,] _Deco;
		int[,] _Owner;
		int[,] _Ground;
		Point _Size;
		public int _DirectionNb = 6;

		public Map(Game G, Data D) {
			_G = G;
			_D = D;
		}

		internal virtual void reset() {
			// Reallocates all three arrays at the current size, so every earlier cell value is
			// lost.
			_Ground = new int[getSize().X, getSize().Y];
			_Deco = new int[getSize().X, getSize().Y];
			_Owner = new int[getSize().X, getSize().Y];
			for (int i = 0; i < getSize().X; i++) {
				for (int j = 0; j < getSize().Y; j++) {
					_Deco[i, j] = -1;
					_Ground[i, j] = 0;
					_Owner[i, j] = -1;
				}
			}
		}
        protected virtual String getMapName() {
            return "Map/00_DS";
        }

		public Point getSize() {
			return _Size;
		}

		public int getDirNb() {
			return _DirectionNb;
		}

		internal int getGround(Point pos) {
			return _Ground[pos.X, pos.Y];
		}

		internal void setGround(Point pos, int val) {
			_Ground[pos.X, pos.Y] = val;
		}

		internal virtual void setDeco(Point pos, int val) {
			// Decorations are ignored on sea cells, so ground must be set before decoration, which
			// load does.
			if (_Ground[pos.X, pos.Y] != Ground.Sea)
				_Deco[pos.X, pos.Y] = val;
		}

		internal bool inBorder(Point pos) {
			// Valid cells satisfy 0 <= X < Size.X and 0 <= Y < Size.Y.
			if (pos.X < 0 || pos.Y < 0 || pos.X > _Size.X - 1 || pos.Y > _Size.Y - 1)
				return false;
			return true;
		}

		internal int getDeco(Point pos) {
			return _Deco[pos.X, pos.Y];
		}

		internal int[,] getGround() {
			return _Ground;
		}

		internal int getOwner(Point pos) {
			return _Owner[pos.X, pos.Y];
		}

		internal virtual void setOwner(Point pos, int team) {
			_Owner[pos.X, pos.Y] = team;
		}

		internal void setSize(Point val) {
			_Size = val;
			// The arrays are rebuilt before the AI is reset.
			reset();
			_D.getAI().reset();
		}

		internal Point getNeighbor(Point pos, int dir)
		{
			Point res = pos;
                    // Directions 0 and 1 go to the row above, 4 and 5 to the row below, 2 left and
                    // 3 right. Even directions shift left from odd rows, and odd directions shift
                    // right from even rows: from (3,2), direction 0 gives (3,1) and direction 1
                    // gives (4,1); from (3,3) they give (2,2) and (3,2).
                    if (dir == 0 || dir == 1 || dir == 4 || dir == 5) {
                        if (dir == 0 || dir == 1)
                            res.Y = res.Y - 1;
                        if (dir == 4 || dir == 5)
                            res.Y = res.Y + 1;
                        if (dir % 2 == 0 && pos.Y % 2 == 1)
                            res.X = res.X - 1;
                        if (dir % 2 == 1 && pos.Y % 2 == 0)
                            res.X = res.X + 1;
			}
			if (dir == 2)
				res.X = res.X - 1;
			if (dir == 3)
				res.X = res.X + 1;
			// (-1,-1) marks no neighbor, both off the grid and for direction -1; callers test X
			// against -1.
			if (!inBorder(res) || dir == -1)
				return new Point(-1, -1);
			return res;
		}

		internal bool isFree(Point pos, bool water, bool owner, bool building) {
			if (!water && _Ground[pos.X, pos.Y] == Ground.Sea)
				return false;
			if (!owner && _Owner[pos.X, pos.Y] != -1)
				return false;
			// Decoration values above 3 block the cell unless building is allowed.
			if (!building && _Deco[pos.X, pos.Y] > 3)
				return false;
			return true;
		}

		internal bool isFreeArea(Point pos, int dec, bool water, bool owner, bool building, bool area) {
			bool res = isFree(pos, water, owner, building);
			// Recursive radius check: dec 0 tests the cell and its six neighbors, and dec 1 also
			// tests their neighbors. Overlapping cells are checked again, so the calls grow by six
			// per level. An off-grid neighbor fails the whole check unless area is true.
			if (dec >= 0) {
				for (int dir = 0; dir < getDirNb(); dir++) {
					Point subPos = getNeighbor(pos, dir);
					if (subPos.X != -1)
						res = res && isFreeArea(subPos, dec - 1, water, owner, building, area);
					else if (!area)
						return false;
				}
				return res;
			}
			return res;
		}

		internal virtual void changeSize() {
			// Cycles widths 18, 24, 36, 48, 64 and back to 18; any other width is left unchanged.
			if (_Size.X == 64)
				setSize(new Point(18, 18));
			else if (_Size.X == 18)
				setSize(new Point(24, 24));
			else if (_Size.X == 24)
				setSize(new Point(36, 36));
			else if (_Size.X == 36)
				setSize(new Point(48, 48));
			else if (_Size.X == 48)
				setSize(new Point(64, 64));
		}

		internal virtual int getMapOrder() {
			// Maps the width to an order index: 24, 36, 48 and 64 give 1 to 4, while 18 or any
			// other width gives 0.
			if (getSize().X == 24)
				return 1;
			if (getSize().X == 36)
				return 2;
			if (getSize().X == 48)
				return 3;
			if (getSize().X == 64)
				return 4;
			return 0;
		}

		internal void load(int num) {
			_D.setMapKind(num);

			String name = getMapName();
			OMap map = _G.Content.Load<OMap>(name);
			// The data's map is resized from the asset before the data reset, so the reset sees
			// the new dimensions.
			_D.getMap().setSize(new Point(map.x, map.y));
			_D.reset();

			Point size = _D.getMap().getSize();
			for (int i = 0; i < size.X; i++)
				for (int j = 0; j < size.Y; j++) {
					// The asset arrays are column-major: with height 18, cell (2,5) reads index
					// 2*18+5 = 41.
					int val = i * size.Y + j;
					Point pos = new Point(i, j);
					setGround(pos, map.ground[val]);
					// Only positive decoration values are applied; other cells keep -1 from the
					// reset.
					if (map.deco[val] > 0)
						setDeco(pos, map.deco[val]);
				}

			_D.setCampaign();
			_G.getText().setStartDialog();
		}

		public virtual void newTurn() {

		}

		public virtual bool areNeighbor(Point from, Point to) {
			return false;
		}

		public virtual int getDistance(Point from, Point to) {
			return -1;
		}

		public virtual int getNearResource(Point pos, int val) {
			return -1;
		}

		public virtual bool onBorder(Point pos, int player, bool inside)
		{
			return false;
		}

        internal virtual void setInfluence(Point pos, int player, int dist, int val)
        {

        }
        
        internal virtual void setInfluence(Point pos, int player, int val)
        {

        }

		internal virtual void updateOwner()
		{

		}

        internal virtual int getInfluence(Point pos, int player) {
            return -1;
        }

        internal virtual bool isOnlyInfluence(Point pos) {
            return false;
        }
        
        internal virtual void addInfluence(Point pos, int num, int val) {

        }

		// SPELLS
		internal virtual bool launchSpell(int hero, int spell, Point pos)
		{
			return false;
		}

		protected virtual bool isAllowed(int num, Point pos) {
			return true;
		}

		// Hexamap
		public virtual Point getAim(Point pos) {
			return new Point(-1, -1);
		}
        public virtual Point getUnit(Point pos)
        {
            return new Point(-1, -1);
        }
		public virtual int getMoved(Point pos) {
			return -1;
		}
		public virtual void setMoved(Point pos, int val) {
		}
		public virtual void setAim(Point pos, Point aim) {

		}

		public virtual int getFog(Point pos)
		{
			return -1;
		}
		public virtual void setFog(Point pos, int val)
		{
		}

        public virtual void setFog()
        {

        }

        public virtual void resetFog()
        {

        }

        public virtual void setVisible(Point pos) {

        }


		public virtual bool addUnit(Point pos, int kind, int nb, bool move) {
			return false;
		}

		public virtual void addMoved (Point pos, int nb) {	

		}

		public virtual bool move(Point from, Point to) {
			return false;
		}
	}
}
