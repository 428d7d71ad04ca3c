/*
 * Map variant that sets the unit cap to five and resolves spells by number range: capturing tiles,
 * adding or removing units, or swapping a tile with a random one. Ownership changes also update
 * per-player tile tallies, and the map size cycles through fixed dimensions.
 */
using Microsoft.Xna.Framework;

namespace Diplomatie
{
    class Map_DS : Map_EX
    {
        public Map_DS (Game G, Data D): base (G, D)
        {
            _D.setUnitMax(5);
        }

        public override void newTurn()
        {
            base.newTurn();
        }

        internal override bool launchSpell (int player, int spell, Point pos)
        {
            bool res = false;
            int unit = getUnit(pos).Y;

            // Spells 10 to 14 first take an empty tile owned by another player and not by 25; the
            // tile then belongs to the caster, so the add branch below can fill it in the same
            // call.
            if (spell>=10 && spell<15 && getOwner(pos)!=player && getOwner(pos)!=25 && unit==0)
            {
                res = true;
                setOwner(pos, player);
            }

            if (spell<5 || (spell>=10 && spell<15))
            {
                int addNb = spell + 1;
                // Only spells 10 to 14 reach here with spell above 5, so spell 12 adds 3 units.
                if (spell>5)
                    addNb = addNb - 10;
                if (getOwner(pos)==player && unit<_D.getMaxUnit())
                {
                    addUnit(pos, 1, addNb, false);
                    res = true;
                }
            }
            else if ((spell>=5 && spell<10) || (spell>=15 && spell<20))
            {
                // The number of units removed comes from the spell number: spell 7 removes 3, and
                // spell 17 also removes 3. Removal applies only to tiles the caster does not own.
                int removeNb = spell + 1;
                if (spell<10)
                    removeNb = removeNb - 5;
                else
                    removeNb = removeNb - 15;
                if (getOwner(pos)!=player)
                {
                    addUnit(pos, 1, -removeNb, true);
                    res = true;
                }
            }
            else if (spell>20 && unit<(spell-20+2))
            {
                Point pos2 = _D.getRandomPos(false, true, false);
                while (getOwner(pos2)==25)
                {
                    pos2 = _D.getRandomPos(false, true, false);
                }
                int own1 = getOwner(pos);
                int own2 = getOwner(pos2);
                setOwner(pos, own2);
                setOwner(pos2, own1);
                int u1 = getUnit(pos).Y;
                int u2 = getUnit(pos2).Y;
                // Adding the difference gives each tile the other's former count, so counts of 1
                // and 4 become 4 and 1.
                addUnit(pos, 1, -u1+u2, true);
                addUnit(pos2, 1, -u2+u1, true);
                res = true;
            }

            // Spells 15 to 20 capture the tile if it is empty after any removal above. Spell 20
            // matches no earlier branch and reaches only this one.
            if (spell>=15 && spell<=20)
            {
                unit = getUnit(pos).Y;
                if (getOwner(pos)!=player && getOwner(pos)!=25 && unit==0)
                {
                    setOwner(pos, player);
                    res = true;
                }
            }

            return res;
        }

        internal override void setOwner(Point pos, int team)
        {
            // Sea tiles are not tallied. For land, the previous owner's Tiles tally is adjusted
            // with false and the new owner's with true, and owner -1 is skipped on either side.
            if (getGround(pos) != Ground.Sea)
            {
                if (getOwner(pos) != -1)
                    _D.getPlayer().addDeco(getOwner(pos), false, DecoCount.Tiles);
                if (team != -1)
                    _D.getPlayer().addDeco(team, true, DecoCount.Tiles);
            }
            base.setOwner(pos, team);
        }

        internal override void changeSize()
        {
            // Sizes cycle 9, 12, 18, 24, 36, then back to 9; any other width is left unchanged.
            if (getSize().X == 36)
                setSize(new Point(9, 9));
            else if (getSize().X == 9)
                setSize(new Point(12, 12));
            else if (getSize().X == 12)
                setSize(new Point(18, 18));
            else if (getSize().X == 18)
                setSize(new Point(24, 24));
            else if (getSize().X == 24)
                setSize(new Point(36, 36));
        }

        internal override int getMapOrder()
        {
            // Width 9 and any unlisted width give order 0.
            if (getSize().X == 12)
                return 1;
            else if (getSize().X == 18)
                return 2;
            else if (getSize().X == 24)
                return 3;
            else if (getSize().X == 36)
                return 4;
            else
                return 0;
        }

        protected override bool isAllowed(int num, Point pos)
        {
            // Tiles owned by 25 reject every num below 24.
            if (num < 24 && getOwner(pos) == 25)
                return false;
            return true;
        }
    }
}
