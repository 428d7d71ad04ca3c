/*
 * Holds the rules for one game variant, Data_LK, built on Data_EX. init wires up that variant's
 * map, generator, AI and player objects. The other members then answer the shared engine's
 * questions: what the cursor should show, where a building may go and what it costs, how placing
 * or removing a building changes influence and deco counts, and when the game is won or lost.
 * setCampaign seeds scripted starting positions, and every seat it places passes through
 * setPlayer, which also drops a starting building. The numeric build codes read across methods
 * follow the scheme in the updateEffect summary.
 */
using Microsoft.Xna.Framework;

namespace Diplomatie
{
    class Data_LK : Data_EX
    {
        /// <summary>
        /// Written by setDisplay and read by getDisplay; nothing else in this class uses it.
        /// </summary>
        private int _Display;
        public Data_LK(Game G)
            : base(G)
        {

        }
        /// <summary>
        /// Only the objects created here are used by the rest of the class, and each receives this
        /// instance so it can call back into these rules.
        /// </summary>
        protected override void init(Game G)
        {
            _G = G;
            setMap(new Map_LK(_G, this));
            setGenerator(new Generator_LK(_G, this));
            setAI(new AI_LK(_G, this));
            setPlayer(new Player_LK(_G, this));
        }
        /// <summary>
        /// Returns a cursor code. 1 means the placement is valid and affordable, 2 means valid but
        /// short of the resource, 3 means not valid, and 0 means no feedback: a menu is open, the
        /// selection's X is not -2, or the cursor is outside the game area or map border.
        /// </summary>
        internal override int getCursorType()
        {
            if (!_G.getMenu().inMenu())
            {
                
                Point pt = _G.getUI().getCursor();
                Point pos = getCursorCase();
                int us = _G.getNetwork().getUs();
                if (getSelect().X == -2 && _G.inGameArea(pt)
                    && getMap().inBorder(pos))
                {
                    
                    // The selection's Y is passed as the build code with action 0; the terraform
                    // button swaps in a different action and build pair below.
                    Point price = getPrice(us, pos, 0, getSelect().Y);
                    bool ok = isPosOk(us, pos, 0, getSelect().Y);
                    if (getSelect().Y == (int)EButtonBar.terraform)
                    {
                        price = getPrice(us, pos, (int)EBuild.terraform, (int)EResource.land);
                        ok = isPosOk(us, pos, (int)EBuild.terraform, (int)EResource.land);
                    }
                    if (ok)
                    {
                        // price.X is a resource index and price.Y the amount needed. For example,
                        // price (1, 400) needs at least 400 of resource 1 to return 1.
                        if (getPlayer().getResource(us, price.X) >= price.Y)
                        {
                            return 1;
                        }
                        else
                        {
                            return 2;
                        }
                    }
                    else
                    {
                        return 3;
                    }
                }
                
            }

            return 0;
        }
        /// <summary>
        /// Places the seats for a scripted scenario after resetting players and clearing teams.
        /// Only game kind 0 has scenarios, for map kinds 0 to 7; any other combination leaves the
        /// board with no seats. Seat indices are not contiguous (5, 24 and 25 appear), and only
        /// seats given the same team number are grouped.
        /// </summary>
        internal override void setCampaign()
        {
            getPlayer().reset();
            int game = getGameKind();
            int map = getMapKind();
            
            getPlayer().setNoTeam();
            if (game == 0)
            {
                if (map == 0)
                {
                    setAILevel(0);
                    setPlayer(new Point(5, 2), 0);
                    setPlayer(new Point(14, 2), 1);
                    setPlayer(new Point(10, 12), 2);
                    getPlayer().setTeam(0, 0);
                    getPlayer().setTeam(1, 0);
                }
                if (map == 1)
                {
                    setPlayer(new Point(2, 9), 0);
                    // Granting 250 of resource 0 matches the base building cost, so the interact
                    // call that follows can place build 6 for this seat.
                    getPlayer().addResource(0, 0, 250);
                    interact(0, new Point(0, 9), 0, 6, false);

                    setPlayer(new Point(14, 14), 2);
                    setPlayer(new Point(14, 3), 5);
                    setAILevel(0);
                }
                if (map == 2)
                {
                    setPlayer(new Point(14, 14), 0);
                    setPlayer(new Point(14, 2), 4);
                    setPlayer(new Point(2, 14), 2);
                    setPlayer(new Point(6, 6), 5);
                    setAILevel(0);
                    getPlayer().setTeam(2, 2);
                    getPlayer().setTeam(4, 2);
                }
                if (map == 3)
                {
                    setPlayer(new Point(10, 3), 0);
                    setPlayer(new Point(20, 20), 1);
                    setPlayer(new Point(20, 3), 2);
                    setPlayer(new Point(10, 20), 5);
                    setPlayer(new Point(3, 12), 25);
                    setAILevel(1);
                    getPlayer().setTeam(0, 0);
                    getPlayer().setTeam(1, 0);
                }
                if (map == 4)
                {
                    setPlayer(new Point(2, 14), 0);
                    setPlayer(new Point(14, 2), 2);
                    setPlayer(new Point(16, 14), 5);
                    // Each grant is followed by a build that draws on that resource: 250 of
                    // resource 1 for build 8, whose price uses resource 1, then 250 of resource 0
                    // for build 5.
                    getPlayer().addResource(5, 1, 250);
                    interact(5, new Point(15, 14), 0, 8, false);
                    getPlayer().addResource(5, 0, 250);
                    interact(5, new Point(13, 14), 0, 5, false);
                    setAILevel(1);
                }
                if (map == 5)
                {
                    setPlayer(new Point(12, 12), 0);
                    setPlayer(new Point(3, 3), 2);
                    setPlayer(new Point(20, 20), 4);
                    setPlayer(new Point(3, 20), 5);
                    setPlayer(new Point(20, 3), 24);
                    setAILevel(1); 
                    getPlayer().setTeam(2, 1);
                    getPlayer().setTeam(4, 1);
                    getPlayer().setTeam(5, 2);
                    getPlayer().setTeam(24, 2);
                }
                if (map == 6)
                {
                    setPlayer(new Point(3, 11), 0);
                    setPlayer(new Point(7, 2), 1);
                    setPlayer(new Point(7, 20), 2);
                    setPlayer(new Point(16, 2), 5);
                    setPlayer(new Point(16, 20), 24);
                    setPlayer(new Point(21, 11), 25);
                    setAILevel(2);
                }
                if (map == 7)
                {
                    setPlayer(new Point(5, 5), 0);
                    setPlayer(new Point(18, 5), 5);
                    setPlayer(new Point(30, 5), 4);
                    setPlayer(new Point(5, 18), 1);
                    setPlayer(new Point(30, 18), 2);
                    setPlayer(new Point(5, 30), 3);
                    setPlayer(new Point(18, 30), 24);
                    setPlayer(new Point(30, 30), 25);
                    setAILevel(2); 
                    getPlayer().setTeam(0, 0);
                    getPlayer().setTeam(1, 1);
                    getPlayer().setTeam(2, 2);
                    getPlayer().setTeam(3, 1);
                    getPlayer().setTeam(4, 2);
                    getPlayer().setTeam(5, 2);
                    getPlayer().setTeam(24, 1);
                    getPlayer().setTeam(25, 3);
                }

            }
        }
        /// <summary>
        /// Besides the base placement, every seat gets build 4, which updateEffect treats as a
        /// level 0 tower.
        /// </summary>
        public override void setPlayer(Point pos, int player)
        {
            base.setPlayer(pos, player);
            interact(player, pos, 0, 4, true);
            // Only a non-client runs this random step, so a client never rolls its own copy of the
            // resource placement.
            if (!_G.getNetwork().isClient())
            {
                // Picks a random neighbour and sets ground 1 and deco 1 there, which is resource
                // code 1 and so something a level 1 gatherer next to it can use.
                int dir = getRandom().Next(getMap().getDirNb());
                Point newPos = getMap().getNeighbor(pos, dir);
                getMap().setGround(newPos, 1);
                getMap().setDeco(newPos, 1);
            }
        }
        /// <summary>
        /// Names exist for indices 0 to 7 only; any other index, including negatives, gets "No
        /// name".
        /// </summary>
        public override string getName(int num)
        {
            if (num == 0)
            {
                return "Lord Wealth";
            }
            else if (num == 1)
            {
                return "Lord Brave";
            }
            else if (num == 2)
            {
                return "Chief Loyal";
            }
            else if (num == 3)
            {
                return "King Wise";
            }
            else if (num == 4)
            {
                return "Queen Calm";
            }
            else if (num == 5)
            {
                return "Lord Peace";
            }
            else if (num == 6)
            {
                return "Queen Beauty";
            }
            else if (num == 7)
            {
                return "Lord Smart";
            }
            else
            {
                return "No name";
            }
        }
        /// <summary>
        /// Build codes 1 to 3 are resources and only act here on removal, since gatherers count
        /// them when the gatherer is placed. From 4 up, a code divisible by 4 is a tower of level
        /// build/4 - 1 (4 gives 0, 16 gives 3), and a code with remainder 1 is a gatherer of level
        /// build/4 (5, 9 and 13 give 1, 2 and 3); 17, the farm, only counts itself.
        /// </summary>
        public override void updateEffect(Point pos, int player, int build, bool add)
        {
            // Code 0 and negatives do nothing. Build 17 still updates the deco count through
            // addDeco but skips both the tower and the gatherer branches.
            if (build > 0)
            {
                if (build < 4)
                {
                    if (!add)
                    {
                        updateResourceEffect(pos, player, add, build);
                    }
                }
                else
                {
                    getPlayer().addDeco(player, add, build);
                    if (build % 4 == 0)
                    {
                        updateTowerEffect(pos, player, add, build / 4 - 1);
                    }
                    else if (build % 4 == 1 && build < 17)
                    {
                        updateGathererEffect(pos, player, add, build / 4);
                    }
                }
            }
        }
        /// <summary>
        /// Adds or removes one unit of influence around pos for the player, using 2 + level as the
        /// third argument, so a level 3 tower passes 5.
        /// </summary>
        public void updateTowerEffect(Point pos, int player, bool add, int level)
        {
            if (add)
            {
                getMap().setInfluence(pos, player, 2 + level, 1);
            }
            else
            {
                getMap().setInfluence(pos, player, 2 + level, -1);
            }
        }
        /// <summary>
        /// Called when a gatherer of a given level is placed or removed. Each valid neighbour whose
        /// deco equals that level, meaning a resource of the matching kind, adds or removes one
        /// count of that level for the player. For example, a level 2 gatherer with two neighbours
        /// of deco 2 changes the count by two.
        /// </summary>
        private void updateGathererEffect(Point pos, int player, bool add, int level)
        {
            for (int i = 0; i < getMap().getDirNb(); i++)
            {
                Point newPos = getMap().getNeighbor(pos, i);
                // getNeighbor marks a position off the map with X = -1, and those positions are
                // skipped.
                if (newPos.X != -1)
                {
                    if (getMap().getDeco(newPos) == level)
                    {
                        getPlayer().addDeco(player, add, level);
                    }
                }
            }
        }
        /// <summary>
        /// The reverse of updateGathererEffect, used when a resource of this level is removed.
        /// Every neighbour holding a gatherer of the same level (deco 1 + 4*level, so 5, 9 or 13)
        /// loses one count for that gatherer's owner. Neighbours with no owner (-1) are ignored.
        /// </summary>
        private void updateResourceEffect(Point pos, int player, bool add, int level)
        {
            for (int i = 0; i < getMap().getDirNb(); i++)
            {
                Point newPos = getMap().getNeighbor(pos, i);
                if (newPos.X != -1)
                {
                    if (getMap().getDeco(newPos) == 1 + 4 * level)
                    {
                        int owner = getMap().getOwner(newPos);
                        if (owner != -1)
                        {
                            getPlayer().addDeco(owner, add, level);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// The base class check must pass first. Action 0 places a building, action 2 works on open
        /// sea, and action 3 needs a treaty of 2 between the tile's owner and the player. Actions
        /// not listed here only face the base check.
        /// </summary>
        public override bool isPosOk(int player, Point pos, int action, int build)
        {
            bool parent_pos = base.isPosOk(player, pos, action, build);
            if (!parent_pos)
            {
                return false;
            }
            if (action == 0)
            {
                if (getMap().getGround(pos) == Ground.Sea)
                {
                    return false;
                }
                // Placing the same code that is already on the tile is refused, so a building
                // cannot be stacked on its own kind.
                if (getMap().getDeco(pos) == build)
                {
                    return false;
                }
                // resource
                if (build == 5)
                {
                    if (getMap().getNearResource(pos, 1) == 0)
                    {
                        return false;
                    }
                }
                if (build == 9)
                {
                    if (getMap().getNearResource(pos, 2) == 0)
                    {
                        return false;
                    }
                }
                if (build == 13)
                {
                    if (getMap().getNearResource(pos, 3) == 0)
                    {
                        return false;
                    }
                }
            }
            if (action == 2)
            {
                // Action 2 only accepts an empty tile (deco -1) that is sea.
                if (getMap().getDeco(pos) != -1)
                {
                    return false;
                }
                if (getMap().getGround(pos) != Ground.Sea)
                {
                    return false;
                }
            }
            if (action == 3)
            {
                int owner = getMap().getOwner(pos);
                if (getPlayer().getTreaty(owner, player) != 2)
                {
                    return false;
                }
            }
            return true;
        }
        /// <summary>
        /// Base price of any building, the extra charged for each building of the same code the
        /// paying side already has, and the flat price of action 2.
        /// </summary>
        private int _CostBuilding = 250;
        private int _CostEvolve = 50;
        private int _CostTerra = 5000;
        /// <summary>
        /// Returns (resource index, amount). If the tile belongs to someone with a treaty above 0
        /// toward the player, that owner's building counts set the price instead of the player's
        /// own.
        /// </summary>
        public override Point getPrice(int player, Point pos, int action, int type)
        {
            int team = player;
            if (getMap().inBorder(pos) && getMap().getOwner(pos) > -1 && getPlayer().getTreaty(getMap().getOwner(pos), team) > 0)
            {
                team = getMap().getOwner(pos);
            }

            Point ret = new Point(0, _CostBuilding);
            if (action == 0)
            {
                // Only the listed codes grow in price with how many exist. For example, type 8
                // with three already built costs 250 + 50*3 = 400. All other codes stay at 250.
                switch (type)
                {
                    case 4:
                    case 6:
                    case 8:
                    case 10:
                    case 12:
                    case 16:
                        ret.Y = _CostBuilding + _CostEvolve 
                            * getPlayer().getDecoNb(team, type);
                        break;
                    default:
                        break;
                }
                // Chooses which resource pays. Types 8, 9 and 17 use resource 1; 10, 12 and 13 use
                // resource 2; 16 uses resource 3; everything else uses resource 0.
                if (type == 8)
                {
                    ret.X = 1;
                }
                if (type == 12)
                {
                    ret.X = 2;
                }
                if (type == 16)
                {
                    ret.X = 3;
                }
                if (type == 9 || type == 17)
                {
                    ret.X = 1;
                }
                if (type == 10 || type == 13)
                {
                    ret.X = 2;
                }

            }
            // Action 2 keeps resource 0 but costs a flat 5000, whatever the building counts.
            if (action == 2)
            {
                ret.Y = _CostTerra;
            }
            // Action 3 is free: it returns (0, 0).
            if (action == 3)
            {
                return new Point(); 
            }
            return ret;
        }
        /// <summary>
        /// Merges seat num2 into num across every cell. Cells owned by num2 switch to num. Any
        /// nonzero influence of num2 is added to num's and then cleared, so the total influence in
        /// each cell stays the same.
        /// </summary>
        public override void fuse(int num, int num2)
        {
            Point size = getMap().getSize();

            for (int i = 0; i < size.X; i++)
            {
                for (int j = 0; j < size.Y; j++)
                {
                    Point pos = new Point(i, j);
                    int own = getMap().getOwner(pos);
                    if (own == num2)
                    {
                        getMap().setOwner(pos, num);
                    }
                    int inf1 = getMap().getInfluence(pos, num);
                    int inf2 = getMap().getInfluence(pos, num2);

                    if (inf2 != 0)
                    {
                        getMap().setInfluence(pos, num, inf1 + inf2);
                        getMap().setInfluence(pos, num2, 0);
                    }

                }
            }
        }

        /// <summary>
        /// Returns 10 to the power ress by repeated multiplication: 0 gives 1, 3 gives 1000, and a
        /// negative value also gives 1.
        /// </summary>
        internal override int getResourceScale(int ress)
        {
            int scale = 1;
            for (int i = 0; i < ress; i++)
            {
                scale *= 10;
            }
            return scale;
        }

        /// <summary>
        /// The local player wins once every other living seat has a treaty above 0 with them. Dead
        /// seats are ignored, so if the local player is the only one left, the result is true.
        /// </summary>
        protected override bool checkVictory()
        {
            int us = _G.getNetwork().getUs();
            bool victory = true;
            for (int p = 0; p < getPlayer().getNb(); p++)
            {
                if (us != p && getPlayer().isAlive(p))
                {
                    if (getPlayer().getTreaty(us, p) == 0)
                    {
                        victory = false;
                    }
                }
            }
            return victory;
        }

        /// <summary>
        /// Defeat depends only on whether the local seat is still alive.
        /// </summary>
        protected override bool checkDefeat()
        {
            int us = _G.getNetwork().getUs();
            if (!getPlayer().isAlive(us))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// The default board is 18 by 18 with three seats.
        /// </summary>
        internal override void setDefaultMap()
        {
            getMap().setSize(new Point(18, 18));
            getPlayer().setNb(3);
        }

        internal override void setDisplay(int val)
        {
            _Display = val;
        }

        internal override int getDisplay()
        {
            return _Display;
        }
    }
}
