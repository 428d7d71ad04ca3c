/*
 * Keeps two numbers for each cell: a unit count capped at five, and how many of those units have
 * already moved this turn. Movement, combat and spells are applied to these counts. Moves and
 * spells change units only through addUnit, which acts only on ground type 1 and keeps moved no
 * larger than units. Each newTurn clears the moved counts, tallies owned cells per owner for the
 * player object, and lets owner 24 spawn on edge cells until the turn reaches the map width.
 * launchSpell serves both card casts from DataS and these spawns, while changeSize and getMapOrder
 * step through the supported square sizes.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Diplomatie
{
    class MapS : Map
    {
        /// <summary>
        /// Indexed [x, y] and sized to the map at construction and reset; _Moved holds how many of
        /// a cell's units cannot move again this turn.
        /// </summary>
        int[,] _Unit, _Moved;
        
        public MapS(Game G, DataType.Data D)
            : base(G, D)
        {
            
            _Unit = new int[getSize().X, getSize().Y];
            _Moved = new int[getSize().X, getSize().Y];
        }

        protected override void init()
        {
            base.init();
            for (int i = 0; i < getSize().X; i++)
            {
                for (int j = 0; j < getSize().Y; j++)
                {
                    _Unit[i, j] = 0;
                }
            }
        }

        /// <summary>
        /// The arrays are rebuilt from the current size before the base reset, so they match a size
        /// that may have changed since construction.
        /// </summary>
        internal override void reset()
        {
            _Unit = new int[getSize().X, getSize().Y];
            _Moved = new int[getSize().X, getSize().Y];
            base.reset();
            
        }

        /// <summary>
        /// Each cell's owner is counted before that cell's spawn runs, and spawning changes only
        /// its own cell, so the tallies reflect ownership before this turn's spawns. Owner -1 is
        /// not counted; the array length comes from the player object's maximum, which must exceed
        /// every owner id used as an index, including 24 and 25.
        /// </summary>
        public override void newTurn()
        {
            int[] groundNb = new int[_D.getPlayer().getMax()];
            for (int i = 0; i < getSize().X; i++)
            {
                for (int j = 0; j < getSize().Y; j++)
                {
                    Point pos = new Point(i, j);
                    _Moved[i, j] = 0;
                    if (getOwner(pos) != -1)
                    {
                        groundNb[getOwner(pos)]++;
                    }
                    spawn(pos);

                }
            }
            _D.getPlayer().setGroundNb(groundNb);
        }

        /// <summary>
        /// Spawning stops once the turn reaches the map width, matching the victory threshold in
        /// DataS. Casts per turn are 1, plus 2 when the turn is a multiple of 5, plus 2 more for a
        /// multiple of 10: turn 5 gives 3 casts and turn 10 gives 5.
        /// </summary>
        void spawn(Point pos)
        {
            if (spawnPoint(pos) && _D.getTurn() < _D.getMap().getSize().X)
            {
                int nbSpell = 1;
                if (_D.getTurn() % 5 == 0)
                {
                    nbSpell += 2;
                }
                if (_D.getTurn() % 10 == 0)
                {
                    nbSpell += 2;
                }
                for (int i = 0; i < nbSpell; i++)
                {
                    // A cell held by another owner is worn down with spell 15, which removes one
                    // unit and takes the cell once it is empty. An unowned or owner-24 cell gets
                    // spell 10, which claims it if empty and then adds one unit.
                    if (getOwner(pos) != -1 && getOwner(pos) != 24)
                    {
                        launchSpell(24, 15, pos);
                    }
                    else
                    {
                        launchSpell(24, 10, pos);
                    }
                }
            }
        }

        /// <summary>
        /// A cell qualifies when any neighbor lies off the map, reported as X == -1, or, in game
        /// kind 0, when a neighbor has ground type 0.
        /// </summary>
        bool spawnPoint(Point pos)
        {
            Point neighbor;
            for (int i = 0; i < _DirectionNb; i++)
            {
                neighbor = getNeighbor(pos, i);
                if (neighbor.X == -1 || (_D.getGameKind() == 0 && getGround(neighbor) == 0))
                {
                    return true;
                }
            }
            return false;
        }

        protected override string getMapName(int num)
        {
            return "Map/S" + num;
        }

        internal override int getUnit(Point pos)
        {
            return _Unit[pos.X, pos.Y];
        }

        internal override int getMoved(Point pos)
        {
            return _Moved[pos.X, pos.Y];
        }

        /// <summary>
        /// Counts stay between 0 and 5, so excess gains and losses are dropped. Example: 4 units
        /// with 3 moved, minus 2, leaves 2 units with moved clamped to 2.
        /// </summary>
        internal override void addUnit(Point pos, int nb, bool move)
        {
            if (getGround(pos) == 1)
            {
                _Unit[pos.X, pos.Y] += nb;
                if (_Unit[pos.X, pos.Y] > 5)
                {
                    _Unit[pos.X, pos.Y] = 5;
                }
                if (_Unit[pos.X, pos.Y] < 0)
                {
                    _Unit[pos.X, pos.Y] = 0;
                }
                // Only gains are recorded as moved; removals lower the moved count only to the units
                // left.
                if (move && nb > 0)
                {
                    addMoved(pos, nb);
                }
                if (_Moved[pos.X, pos.Y] > _Unit[pos.X, pos.Y])
                {
                    _Moved[pos.X, pos.Y] = _Unit[pos.X, pos.Y];
                }
            }

        }

        /// <summary>
        /// Keeps the moved count between 0 and 5; addUnit then lowers it further to the unit count.
        /// </summary>
        void addMoved(Point pos, int nb)
        {
            _Moved[pos.X, pos.Y] += nb;
            if (_Moved[pos.X, pos.Y] > 5)
            {
                _Moved[pos.X, pos.Y] = 5;
            }
            if (_Moved[pos.X, pos.Y] < 0)
            {
                _Moved[pos.X, pos.Y] = 0;
            }
        }

        /// <summary>
        /// A move needs a neighboring, in-border, type-1 destination other than the source, and
        /// only the units that have not moved this turn take part.
        /// </summary>
        internal override void move(Point from, Point to)
        {
            int ground = getGround(to);
            if (ground == 1 && from != to && inBorder(to) && areNeighbor(from, to))
            {
                int moved = getMoved(from);
                int ownFrom = getOwner(from);
                int ownTo = getOwner(to);
                int nbFrom = getUnit(from) - moved;
                int nbTo = getUnit(to);

                // Same owner: the movable units that fit under five transfer and count as moved at
                // the destination.
                if (ownFrom == ownTo)
                {
                    // Example: 4 movable units onto a cell holding 3 sends only 2, and the rest
                    // stay behind.
                    if (nbFrom + nbTo > 5)
                    {
                        nbFrom = 5 - nbTo;
                    }
                    addUnit(from, -nbFrom, true);
                    addUnit(to, nbFrom, true);
                }
                else if (ownTo != 25 || ownFrom == 24)
                {
                    // Different owners means an attack, and seals (owner 25) can be attacked only
                    // by owner 24. An unowned cell is an owner with zero defenders, so any nonzero
                    // move takes it. Example: 4 against 2 clears the defenders, leaves 2 moved
                    // attackers and takes the cell; 3 against 3 leaves 0 defenders and the owner
                    // unchanged.
                    addUnit(from, -nbFrom, true);

                    if (nbFrom > nbTo)
                    {
                        addUnit(to, -nbTo, true);
                        addUnit(to, nbFrom - nbTo, true);
                        setOwner(to, ownFrom);
                    }
                    else
                    {
                        addUnit(to, -nbFrom, true);
                    }
                }
            }

        }

        /// <summary>
        /// Spell numbers fall in bands of five. 0-4 add spell+1 units to the caster's own cell, and
        /// 5-9 remove spell-4 units from a cell the caster does not own. 10-14 claim an empty cell
        /// not held by the caster or owner 25, then add spell-9 units. 15-19 remove spell-14 units,
        /// then claim the cell if it became empty, and 20 only claims. Numbers above 20 swap with a
        /// random cell. The return value tells DataS whether to charge mana.
        /// </summary>
        internal override bool launchSpell(int player, int spell, Point pos)
        {

            bool action = false;

            int nb = getUnit(pos);

            // extend
            if (spell >= 10 && spell < 15
                && getOwner(pos) != player && getOwner(pos) != 25
                && nb == 0)
            {
                // The claim runs before the create step so that step's owner check passes on the
                // newly taken cell; its nb < 5 test uses the count read earlier, which is 0 here.
                action = true;
                setOwner(pos, player);
            }

            // create
            if (spell < 5 || (spell >= 10 && spell < 15))
            {
                int n = spell + 1;
                // n = spell + 1 gives 1 to 5 for spells 0-4; for 10-14 the 10 is taken off, so
                // spell 12 adds 3.
                if (spell > 5)
                {
                    n -= 10;
                }
                if (getOwner(pos) == player && nb < 5)
                {
                    addUnit(pos, n, false);
                    action = true;
                }
            }
            // destroy
            else if ((spell >= 5 && spell < 10) || (spell >= 15 && spell < 20))
            {
                int n = spell + 1;
                if (spell < 10)
                {
                    n -= 5;
                }
                else
                {
                    n -= 15;
                }
                // Action is reported even when the cell had no units, and unowned (-1) cells are
                // valid targets.
                if (getOwner(pos) != player)
                {
                    addUnit(pos, -n, false);
                    action = true;
                }

            }
            // swap
            else if (spell > 20 && nb < spell - 20 + 2)
            {
                // Spell 21 needs fewer than 3 units on the target and spell 22 fewer than 4. The
                // partner is any random cell not owned by 25. Owners and unit counts are
                // exchanged, with the counts applied as addUnit deltas so the ground and cap rules
                // still apply.
                Point pos2 = _D.getRandomPos(false, true);
                while (getOwner(pos2) == 25)
                {
                    pos2 = _D.getRandomPos(false, true);
                }
                int own1 = getOwner(pos);
                int own2 = getOwner(pos2);

                setOwner(pos, own2);
                setOwner(pos2, own1);

                int nb1 = getUnit(pos);
                int nb2 = getUnit(pos2);

                addUnit(pos, -nb1 + nb2, false);
                addUnit(pos2, -nb2 + nb1, false);
                action = true;
            }

            if (spell >= 15 && spell <= 20)
            {
                // The count is reread because the destroy step may have emptied the cell.
                nb = getUnit(pos);
                // extend
                if (getOwner(pos) != player && getOwner(pos) != 25 && nb == 0)
                {
                    setOwner(pos, player);
                    action = true;
                }
            }
            return action;
        }

        /// <summary>
        /// Cells with ground type 0 never take an owner.
        /// </summary>
        internal override void setOwner(Point pos, int team)
        {
            if (getGround(pos) != 0)
            {
                base.setOwner(pos, team);
            }
        }

        /// <summary>
        /// Cycles through 9, 12, 18, 24, 36 and back to 9; any other width is left unchanged.
        /// </summary>
        internal override void changeSize()
        {
            if (getSize().X == 36)
            {
                setSize(new Point(9, 9));
            }
            else if (getSize().X == 9)
            {
                setSize(new Point(12, 12));
            }
            else if (getSize().X == 12)
            {
                setSize(new Point(18, 18));
            }
            else if (getSize().X == 18)
            {
                setSize(new Point(24, 24));
            }
            else if (getSize().X == 24)
            {
                setSize(new Point(36, 36));
            }
        }

        /// <summary>
        /// Gives the size's position in that cycle counting from 12; width 9 and any other size
        /// give 0.
        /// </summary>
        internal override int getMapOrder()
        {
            if (getSize().X == 12)
            {
                return 1;
            }
            else if (getSize().X == 18)
            {
                return 2;
            }
            else if (getSize().X == 24)
            {
                return 3;
            }
            else if (getSize().X == 36)
            {
                return 4;
            }
            else
            {
                return 0;
            }

        }
    }
}
