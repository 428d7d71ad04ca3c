/*
 * Runs one game mode on top of Data_EX. It supplies this mode's map, generator, AI and player
 * objects, places players on fixed campaign layouts or on a random map, and decides recruit and
 * conquest prices, defeat and victory. A tile decoration that is a non-zero multiple of 4 acts as
 * a home of level deco / 4. That level limits which unit kinds can be recruited there and picks
 * the unit kind that setPlayer puts on the tile. Random maps come from generateMap, which repeats
 * reset, terrain creation, addCity and addPlayer until every player finds a free level-1 home.
 * Defeat and victory each scan the whole grid on every call.
 */
using System;
using Microsoft.Xna.Framework;

namespace Diplomatie
{
    class Data_LS : Data_EX
    {
        public Data_LS(Game G)
            : base(G)
        {
        }

        /// <summary>
        /// New turn of the game
        /// </summary>
        internal override void newTurn()
        {
            // Runs the base turn logic first, then switches the menu to page 11 and clears the
            // selected tile by setting it to (-1, -1).
            base.newTurn();
            _G.getMenu().setPage(11);
            setSelect(new Point(-1, -1));
        }

        /// <summary>
        /// Create the map, generator, AI and players of this mode
        /// </summary>
        protected override void init(Game G)
        {
            // Each helper is built with this object, so they share this instance's state.
            setMap(new Map_LS(_G, this));
            setGenerator(new Generator_LS(_G, this));
            setAI(new AI_LS(_G, this));
            setPlayer(new Player_LS(_G, this));
        }

        /// <summary>
        /// Get special people name
        /// </summary>
        public override string getName(int num)
        {
            // Only indices 0 through 7 have names; any other value, including negative ones,
            // yields "No name".
            if (num == 0) return "Lady Strategy";
            if (num == 1) return "Advisor Wise";
            if (num == 2) return "Bandits";
            if (num == 3) return "Lord Brave";
            if (num == 4) return "Lord Wealth";
            if (num == 5) return "Lord Might";
            if (num == 6) return "Queen Beauty";
            if (num == 7) return "Lord Smart";
            return "No name";
        }

        /// <summary>
        /// Game kind and map kind pick a fixed scenario. Each branch sets the fog level, places
        /// players on hard-coded tiles through the overridden setPlayer and may record treaties. A
        /// combination with no branch leaves the map as it was, apart from clearing teams.
        /// </summary>
        internal override void setCampaign()
        {
            int kind = getGameKind();
            int map = getMapKind();
            getPlayer().setNoTeam();

            if (kind == 0)
            {
                if (map == 0) // SIX KINGDOMS
                {
                    setFog(0);
                    setPlayer(new Point(3, 10), 0);
                    setPlayer(new Point(18, 18), 3);
                    setPlayer(new Point(18, 2), 25);
                    setPlayer(new Point(3, 3), 2);
                    setPlayer(new Point(7, 3), 2);
                    setPlayer(new Point(11, 3), 2);
                    setPlayer(new Point(15, 3), 2);
                    setPlayer(new Point(3, 17), 2);
                    setPlayer(new Point(7, 17), 2);
                    setPlayer(new Point(11, 17), 2);
                    setPlayer(new Point(15, 17), 2);
                    setPlayer(new Point(8, 7), 2);
                    setPlayer(new Point(8, 13), 2);
                    setPlayer(new Point(15, 10), 2);
                }
                if (map == 1) // TWO KINGDOMS AND MURFAU
                {
                    setFog(1);
                    setPlayer(new Point(10, 2), 0);
                    setPlayer(new Point(3, 2), 4);
                    setPlayer(new Point(9, 17), 24);
                    setPlayer(new Point(13, 2), 2);
                    setPlayer(new Point(18, 4), 2);
                    setPlayer(new Point(3, 9), 2);
                    setPlayer(new Point(7, 7), 2);
                    setPlayer(new Point(12, 9), 2);
                    setPlayer(new Point(17, 11), 2);
                    // Treaty value 1 makes checkVictory skip the partner's tiles, so player 0 does
                    // not need to defeat player 4 here.
                    getPlayer().setTreaty(0, 4, 1);
                }
                if (map == 2) // FOUR KINGDOMS AND MURFAU
                {
                    setFog(1);
                    setPlayer(new Point(2, 8), 0);
                    setPlayer(new Point(17, 15), 4);
                    setPlayer(new Point(14, 1), 3);
                    setPlayer(new Point(8, 1), 2);
                    setPlayer(new Point(10, 3), 2);
                    setPlayer(new Point(10, 7), 2);
                    setPlayer(new Point(12, 9), 2);
                    setPlayer(new Point(15, 6), 2);
                    setPlayer(new Point(16, 3), 2);
                    setPlayer(new Point(5, 12), 2);
                    setPlayer(new Point(2, 16), 2);
                    setPlayer(new Point(8, 19), 2);
                    setPlayer(new Point(13, 19), 2);
                    getPlayer().setTreaty(0, 4, 1);
                }
                if (map == 3) // BANDITS INVADE
                {
                    setFog(0);
                    setPlayer(new Point(18, 10), 0);
                    setPlayer(new Point(1, 9), 24);
                    setPlayer(new Point(1, 10), 24);
                    setPlayer(new Point(1, 11), 24);
                    // Scans every tile after the fixed placements. Each level-1 home (deco 4) that
                    // is still unowned goes to player 2, so the three player-24 tiles set just
                    // above are not overwritten.
                    for (int x = 0; x < getMap().getSize().X; x++)
                    {
                        for (int y = 0; y < getMap().getSize().Y; y++)
                        {
                            Point p = new Point(x, y);
                            if (getMap().getDeco(p) == 4 && getMap().getOwner(p) == -1)
                            {
                                setPlayer(p, 2);
                            }
                        }
                    }
                }
                if (map == 4) // THREE KINGDOMS AND MURFAU
                {
                    setFog(1);
                    setPlayer(new Point(2, 10), 0);
                    setPlayer(new Point(19, 10), 25);
                    setPlayer(new Point(2, 2), 5);
                    setPlayer(new Point(2, 18), 5);
                    setPlayer(new Point(9, 3), 2);
                    setPlayer(new Point(13, 4), 2);
                    setPlayer(new Point(17, 6), 2);
                    setPlayer(new Point(9, 17), 2);
                    setPlayer(new Point(13, 16), 2);
                    setPlayer(new Point(17, 14), 2);
                    setPlayer(new Point(11, 10), 2);
                    // Two pairs are formed, 0 with 25 and 2 with 5, and no treaty links the two
                    // pairs.
                    getPlayer().setTreaty(0, 25, 1);
                    getPlayer().setTreaty(2, 5, 1);
                }
                if (map == 5) // THREE KINGDOMS AND MURFAU (2)
                {
                    setFog(1);
                    setPlayer(new Point(3, 3), 0);
                    setPlayer(new Point(7, 3), 4);
                    setPlayer(new Point(3, 7), 1);
                    setPlayer(new Point(18, 18), 25);
                    setPlayer(new Point(8, 10), 3);
                    setPlayer(new Point(6, 10), 3);
                    setPlayer(new Point(10, 10), 3);
                    setPlayer(new Point(7, 8), 3);
                    setPlayer(new Point(9, 8), 3);
                    setPlayer(new Point(7, 12), 3);
                    setPlayer(new Point(9, 12), 3);
                    // Same sweep as the bandit map. It runs after the player-3 homes are placed,
                    // so only level-1 homes left without an owner are handed to player 2.
                    for (int x = 0; x < getMap().getSize().X; x++)
                    {
                        for (int y = 0; y < getMap().getSize().Y; y++)
                        {
                            Point p = new Point(x, y);
                            if (getMap().getDeco(p) == 4 && getMap().getOwner(p) == -1)
                            {
                                setPlayer(p, 2);
                            }
                        }
                    }
                    // Records all six pairings among players 0, 1, 4 and 25 with value 1, so none
                    // of them counts as an enemy of the others in checkVictory.
                    getPlayer().setTreaty(0, 1, 1);
                    getPlayer().setTreaty(0, 4, 1);
                    getPlayer().setTreaty(0, 25, 1);
                    getPlayer().setTreaty(1, 4, 1);
                    getPlayer().setTreaty(1, 25, 1);
                    getPlayer().setTreaty(4, 25, 1);
                }
                if (map == 6) // SIX KINGDOMS AND CAPITOL
                {
                    setFog(2);
                    setPlayer(new Point(15, 1), 0);
                    setPlayer(new Point(19, 10), 1);
                    setPlayer(new Point(15, 19), 3);
                    setPlayer(new Point(6, 19), 4);
                    setPlayer(new Point(1, 10), 5);
                    setPlayer(new Point(6, 1), 25);
                    setPlayer(new Point(10, 0), 2);
                    setPlayer(new Point(10, 20), 2);
                    for (int x = 0; x < getMap().getSize().X; x++)
                    {
                        for (int y = 0; y < getMap().getSize().Y; y++)
                        {
                            Point p = new Point(x, y);
                            // Matches level-1 and level-2 homes (deco 4 and 8). Tiles already
                            // owned by 24 are accepted too, so a home that an earlier setPlayer
                            // call gave to 24 through its neighbour step still gets its own
                            // setPlayer call and unit.
                            if (getMap().getDeco(p) == (0 * 4) + 4 || getMap().getDeco(p) == (1 * 4) + 4)
                            {
                                if (getMap().getOwner(p) == -1 || getMap().getOwner(p) == 24)
                                {
                                    setPlayer(p, 24);
                                }
                            }
                        }
                    }
                    // The inner loop starts at x + 1, so x = 6 adds nothing. With y = 6 mapped to
                    // 25, the pairs link every two of players 0 to 5 and 25, which makes 21
                    // treaties. For example, x = 3 with y = 6 links player 3 with 25.
                    for (int x = 0; x < 7; x++)
                    {
                        for (int y = x + 1; y < 7; y++)
                        {
                            int b = y;
                            if (y == 6) b = 25;
                            getPlayer().setTreaty(x, b, 1);
                        }
                    }
                }
                if (map == 7) // FOUR KINGDOMS AND CAPITOL
                {
                    setFog(1);
                    setPlayer(new Point(1, 6), 0);
                    setPlayer(new Point(1, 14), 1);
                    setPlayer(new Point(6, 1), 25);
                    setPlayer(new Point(14, 1), 24);
                    setPlayer(new Point(19, 6), 3);
                    setPlayer(new Point(19, 14), 4);
                    setPlayer(new Point(6, 19), 5);
                    setPlayer(new Point(14, 19), 2);
                }
            }
            if (kind == 1)
            {
                if (map == 0) // BABY MODE
                {
                    setFog(0);
                    setPlayer(new Point(3, 7), 0);
                    setPlayer(new Point(10, 8), 2);
                }
                if (map == 1) // 1V2V1
                {
                    setFog(1);
                    setPlayer(new Point(4, 4), 4);
                    setPlayer(new Point(10, 3), 0);
                    setPlayer(new Point(16, 4), 5);
                    setPlayer(new Point(10, 17), 2);
                    setPlayer(new Point(5, 16), 2);
                    setPlayer(new Point(14, 16), 2);
                    setPlayer(new Point(2, 12), 2);
                    setPlayer(new Point(17, 12), 2);
                    getPlayer().setTreaty(0, 4, 1);
                    getPlayer().setTreaty(0, 5, 1);
                    getPlayer().setTreaty(4, 5, 1);
                }
                if (map == 2) // NAVAL WAR
                {
                    setFog(2);
                    setPlayer(new Point(2, 2), 0);
                    setPlayer(new Point(11, 11), 1);
                    setPlayer(new Point(7, 2), 2);
                    setPlayer(new Point(11, 2), 2);
                    setPlayer(new Point(5, 5), 2);
                    setPlayer(new Point(8, 7), 2);
                    setPlayer(new Point(2, 9), 2);
                    setPlayer(new Point(5, 11), 2);
                    getPlayer().setTreaty(0, 1, 1);
                }
            }
        }

        public override void setPlayer(Point pos, int player)
        {
            base.setPlayer(pos, player);

            // The unit kind passed to addUnit is the home level minus one, so deco 4, 8 and 12
            // give kinds 0, 1 and 2. The -4 goes in the same slot where recruit passes 1.
            int type = getMap().getDeco(pos) / 4;

            // Home type
            getMap().addUnit(pos, type - 1, -4, false);

            // Add forest if capitol
            if (getGameKind() < 3 && player != 2)
            {
                // Applies only to players other than 2 and only when the game kind is below 3.
                // Each valid neighbour (an X of -1 marks a missing neighbour) that has any
                // decoration is given to the same player; undecorated neighbours keep their owner.
                for (int j = 0; j < getMap().getDirNb(); j++)
                {
                    Point n = getMap().getNeighbor(pos, j);
                    if (n.X != -1 && getMap().getDeco(n) > 0)
                    {
                        getMap().setOwner(n, player);
                    }
                }
            }
        }

        /// <summary>
        /// Check if you have lost
        /// </summary>
        protected override bool checkDefeat()
        {
            // A player survives while at least one owned tile holds units (unit Y above 0) or a
            // home (deco 4 or more, written as above 0 * 4 + 3). Tiles with decoration 1 to 3 do
            // not count. The method returns true only after the full scan finds none.
            int us = _G.getNetwork().getUs();
            for (int x = 0; x < getMap().getSize().X; x++)
            {
                for (int y = 0; y < getMap().getSize().Y; y++)
                {
                    Point p = new Point(x, y);
                    int o = getMap().getOwner(p);
                    if (o == us)
                    {
                        Point u = getMap().getUnit(p);
                        int d = getMap().getDeco(p);
                        if (u.Y > 0 || d > 0 * 4 + 3)
                        {
                            return false;
                        }
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Check if you have won
        /// </summary>
        protected override bool checkVictory()
        {
            // Uses the same survival test as checkDefeat, but on each owned tile whose treaty
            // value with us is below 1. A single such tile with units or a home ends the check
            // with false. Unowned tiles (owner -1) are skipped.
            int us = _G.getNetwork().getUs();
            bool alone = true;
            for (int x = 0; x < getMap().getSize().X; x++)
            {
                for (int y = 0; y < getMap().getSize().Y; y++)
                {
                    Point p = new Point(x, y);
                    int o = getMap().getOwner(p);
                    if (o != -1 && getPlayer().getTreaty(us, o) < 1)
                    {
                        Point u = getMap().getUnit(p);
                        int d = getMap().getDeco(p);
                        if (u.Y > 0 || d > 0 * 4 + 3)
                        {
                            return false;
                        }
                    }
                }
            }
            return alone;
        }


        /// <summary>
        /// The generator calls here to add the kind of the map.
        /// </summary>
        protected override void generateMap()
        {
            bool perfect = false;
            // Fog is rolled once, giving 0 to 2, before the retry loop, so every rebuilt map keeps
            // the same fog.
            setFog(getRandom().Next(3));
            // Repeats the whole generation until every player is placed, with no cap on the number
            // of rounds.
            while (!perfect)
            {
                perfect = true;
                reset();
                getGenerator().create();
                addCity();
                for (int i = 0; i < getPlayer().getNb(); i++)
                {
                    // The && short-circuits, so after the first failed addPlayer the remaining
                    // players are not tried in that round. The map is then rebuilt from reset and
                    // create.
                    perfect = perfect && addPlayer(i);
                }
            }
        }

        /// <summary>
        /// Drops homes onto the generated terrain, largest first. Level 3 (deco 12) gets 10 tries
        /// and needs a free radius of 6. Level 2 (deco 8) gets 40 tries with radius 3, and level 1
        /// (deco 4) gets 70 tries with radius 1. Higher levels therefore get fewer chances and more
        /// space around them.
        /// </summary>
        private void addCity()
        {
            Point p = getRandomPos(false, false, false);
            for (int i = 3; i > 0; i--)
            {
                int dist = 2;
                if (i == 2) dist = 4;
                if (i == 3) dist = 7;
                for (int j = 0; j < 100 - (i * 30); j++)
                {
                    p = getRandomPos(false, false, false);

                    // Verify if free area
                    if (getMap().isFreeArea(p, dist - 1, true, false, false, true))
                    {
                        // Only land tiles with no decoration receive a home. A tile that passes
                        // the area test but already holds a home keeps its earlier, higher level.
                        if (getMap().getGround(p) != Ground.Sea)
                        {
                            if (getMap().getDeco(p) < 1)
                            {
                                getMap().setDeco(p, 4 * i);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Position for a build?
        /// </summary>
        public override bool isPosOk(int player, Point pos, int action, int build)
        {
            // CONQUEST
            if (action == 2)
            {
                // Conquest is allowed on the player's own tiles or where onBorder reports true.
                // Any other tile returns false without consulting the base rules.
                if (getMap().getOwner(pos) == player || getMap().onBorder(pos, player, false))
                {
                    return true;
                }
                return false;
            }
            return base.isPosOk(player, pos, action, build);
        }

        /// <summary>
        /// When you buy to can have a bonus
        /// </summary>
        public override Point getPrice(int player, Point pos, int action, int kind)
        {
            // RECRUTING
            if (action == 1)
            {
                // Recruiting has a mode price only on owned home tiles (deco a non-zero multiple
                // of 4). The second value grows with the unit kind: kind 0 costs 10 and kind 2
                // costs 30. Other recruit tiles fall through to (-1, -1), because action 1 never
                // matches the conquest branch.
                int o = getMap().getOwner(pos);
                int b = getMap().getDeco(pos);
                if (o != -1 && b != 0 && b % 4 == 0)
                {
                    return new Point(3, 10 * (kind + 1));
                }
            }
            // CONQUEST
            if (action == 2)
            {
                // Conquest has a flat price of (3, 50) wherever it is attempted.
                return new Point(3, 50);
            }
            return new Point(-1, -1);
        }

        /// <summary>
        /// Set the default map size
        /// </summary>
        internal override void setDefaultMap()
        {
            // A 21 by 21 grid fits the campaign layouts, whose coordinates reach 20 on both axes.
            // The default player count is 6.
            getMap().setSize(new Point(21, 21));
            getPlayer().setNb(6);
        }

        /// <summary>
        /// Homes in kingdom, you can choose typeunit
        /// </summary>
        public override bool recruit(int player, Point pos, int kind)
        {
            // The home level is deco / 4 with integer division, so deco 12 allows kinds 0 to 2,
            // deco 4 allows only kind 0 and deco below 4 allows none. A tile takes the unit only
            // when it is empty (Y of 0) or already holds that kind, and only while its count is
            // below getMaxUnit. Each success adds exactly one unit.
            int type = getMap().getDeco(pos);
            Point unit = getMap().getUnit(pos);
            type = type / 4;
            if (kind < type)
            {
                if (unit.X == kind || unit.Y == 0)
                {
                    if (unit.Y < getMaxUnit())
                    {
                        getMap().addUnit(pos, kind, 1, false);
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Draws random positions (third argument true) until one is an unowned level-1 home. After
        /// 500 redraws it gives up and returns false, which makes generateMap rebuild the map.
        /// </summary>
        protected override bool addPlayer(int player)
        {
            int count = 0;
            Point pos = getRandomPos(false, false, true);
            while ((getMap().getOwner(pos) != -1 || getMap().getDeco(pos) != 4) && count < 500)
            {
                pos = getRandomPos(false, false, true);
                count++;
            }
            if (count != 500)
            {
                setPlayer(pos, player);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Is the position an allied?
        /// </summary>
        internal override bool isAlly(int num, Point pos, bool self)
        {
            // A tile with neither decoration nor units is never counted as allied, even when the
            // base rule says it is. Occupied or decorated tiles keep the base answer.
            bool ally = base.isAlly(num, pos, self);
            if (ally && getMap().getDeco(pos) < 1 && getMap().getUnit(pos).Y < 1)
            {
                return false;
            }
            return ally;
        }
    }
}
