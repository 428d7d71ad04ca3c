/*
 * Runs one game mode's rules on top of the shared Data base. init wires in the mode's map,
 * generator, AI and player objects, and the overrides supply turn counting, campaign layout, card
 * casting, win and loss tests and world setup. Each turn runs through newTurn, which raises the
 * counter before the AI, the map and the player object act, so map spawning sees the new turn.
 * Cells given owner 25 act as seals: they get no starting unit and are placed away from the edges
 * of random worlds. Victory waits for the turn count to reach the map width, the same turn at
 * which MapS stops spawning.
 */
using System;
using Diplomatie.DataType;
using Microsoft.Xna.Framework;

namespace Diplomatie
{
    class DataS : Data
    {
        /// <summary>
        /// Turn counter, zeroed by reset and raised once per newTurn; checkVictory and MapS
        /// spawning both compare it with the map width.
        /// </summary>
        int _Turn;

        public DataS(Game G)
            :base(G)
        {
            
        }

        /// <summary>
        /// Each component receives this instance so it can reach the others through the getters.
        /// </summary>
        protected override void init(Game G)
        {
            setMap(new MapS(_G, this));
            setGenerator(new GeneratorS(_G, this));
            setAI(new AIS(_G, this));
            setPlayer(new PlayerS(_G, this));
        }

        public override void reset()
        {
            base.reset();
            _Turn = 0;

        }

        internal override int getTurn()
        {
            return _Turn;
        }

        /// <summary>
        /// num is not read, so every campaign uses the same layout: seven owner-25 cells around
        /// (5,5), then six cells for each of owners 0 through 5; each non-25 cell also gets one
        /// unit through the setPlayer override.
        /// </summary>
        internal override void setCampaign(int num)
        {

            _G.setZoom(1.55f);

            setPlayer(new Point(5, 5), 25);
            setPlayer(new Point(6, 5), 25);
            setPlayer(new Point(4, 5), 25);
            setPlayer(new Point(4, 4), 25);
            setPlayer(new Point(5, 4), 25);
            setPlayer(new Point(4, 6), 25);
            setPlayer(new Point(5, 6), 25);
            setPlayer(new Point(3, 4), 0);
            setPlayer(new Point(2, 4), 0);
            setPlayer(new Point(1, 4), 0);
            setPlayer(new Point(3, 3), 0);
            setPlayer(new Point(2, 3), 0);
            setPlayer(new Point(2, 2), 0);
            setPlayer(new Point(5, 3), 1);
            setPlayer(new Point(4, 2), 1);
            setPlayer(new Point(5, 2), 1);
            setPlayer(new Point(4, 1), 1);
            setPlayer(new Point(5, 1), 1);
            setPlayer(new Point(6, 1), 1);
            setPlayer(new Point(6, 4), 2);
            setPlayer(new Point(7, 4), 2);
            setPlayer(new Point(8, 4), 2);
            setPlayer(new Point(7, 3), 2);
            setPlayer(new Point(8, 3), 2);
            setPlayer(new Point(7, 2), 2);
            setPlayer(new Point(6, 6), 3);
            setPlayer(new Point(7, 6), 3);
            setPlayer(new Point(8, 6), 3);
            setPlayer(new Point(7, 7), 3);
            setPlayer(new Point(8, 7), 3);
            setPlayer(new Point(7, 8), 3);
            setPlayer(new Point(5, 7), 4);
            setPlayer(new Point(4, 8), 4);
            setPlayer(new Point(5, 8), 4);
            setPlayer(new Point(4, 9), 4);
            setPlayer(new Point(5, 9), 4);
            setPlayer(new Point(6, 9), 4);
            setPlayer(new Point(3, 6), 5);
            setPlayer(new Point(2, 6), 5);
            setPlayer(new Point(1, 6), 5);
            setPlayer(new Point(3, 7), 5);
            setPlayer(new Point(2, 7), 5);
            setPlayer(new Point(2, 8), 5);



        }

        /// <summary>
        /// Owner-25 cells start empty; every other owner gets one unit, added without the moved
        /// flag so it counts as movable.
        /// </summary>
        public override void setPlayer(Point pos, int player)
        {
            base.setPlayer(pos, player);

            // init unit
            if (player != 25)
            {
                getMap().addUnit(pos, 1, false);
            }
        }

        public override void newTurn()
        {
            // The counter rises first so the AI and map spawning read the new turn; the map's
            // newTurn also refreshes the per-owner ground counts that checkVictory reads.
            _Turn++;
            getAI().launch();
            getMap().newTurn();
            getPlayer().newTurn();

        }

        /// <summary>
        /// Mana is charged and the card consumed only when the map reports the spell took effect,
        /// so a failed cast keeps both; the slot is cleared with -1, which getCardMana prices at 0.
        /// </summary>
        internal override void useCard(int hero, int num, Point pos)
        {
            int spell = getPlayer().getCard(hero, num);
            bool action = getMap().launchSpell(hero, spell, pos);
            if (action)
            {
                getPlayer().useMana(hero, getCardMana(spell));
                getPlayer().setCard(hero, num, -1);
            }


        }

        /// <summary>
        /// Mana cost by spell number; for example, spell 12 costs 5 and spell 23 costs 6. Any
        /// number not listed, including -1 for an empty slot, costs 0.
        /// </summary>
        int getCardMana(int spell)
        {
            if (spell == 0 | spell == 5)
            {
                return 1;
            }
            else if (spell == 1 | spell == 6 | spell == 20)
            {
                return 2;
            }
            else if (spell == 2 | spell == 7 | spell == 10 | spell == 15)
            {
                return 3;
            }
            else if (spell == 3 | spell == 8 | spell == 11 | spell == 16 | spell == 21)
            {
                return 4;
            }
            else if (spell == 4 | spell == 9 | spell == 12 | spell == 17 | spell == 22)
            {
                return 5;
            }
            else if (spell == 13 | spell == 18 | spell == 23)
            {
                return 6;
            }
            else if (spell == 14 | spell == 19 | spell == 24)
            {
                return 6;
            }
            return 0;

        }

        /// <summary>
        /// Defeat depends only on whether the player object reports the hero returned by getHero as
        /// alive.
        /// </summary>
        protected override bool checkDefeat()
        {
            if (getPlayer().isAlive(getHero()))
            {
                return false;
            }
            else
            {
                return true;
            }

        }

        /// <summary>
        /// Winning needs both conditions: at least as many turns as the map is wide (12 on the
        /// default 12-by-12 map), and owner 24 holding no ground in the counts the map made at its
        /// last newTurn.
        /// </summary>
        protected override bool checkVictory()
        {
            if (getTurn() >= getMap().getSize().X && getPlayer().getGroundNb(24) == 0)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// World -1 gets seals and a rebuilt minimap after the base setup; other numbers use only
        /// the base behaviour.
        /// </summary>
        internal override void setWorld(int num)
        {
            base.setWorld(num);
            if (num == -1)
            {
                addSeal();
                rebuildMiniMap();
            }
        }

        /// <summary>
        /// Places one more owner-25 seal than there are players, redrawing each position until it
        /// lies at least two cells from every edge; on a 12-by-12 map, X and Y fall between 2 and
        /// 9.
        /// </summary>
        void addSeal()
        {
            Point size = getMap().getSize();
            for (int i = 0; i < getPlayer().getNb() + 1; i++)
            {
                Point pos = getRandomPos(false, false);
                while (pos.X < 2 || pos.X > size.X - 3 || pos.Y < 2 || pos.Y > size.Y - 3)
                {
                    pos = getRandomPos(false, false);
                }
                setPlayer(pos, 25);
            }
        }

        /// <summary>
        /// The default is a 12-by-12 map with six players.
        /// </summary>
        internal override void setDefaultMap()
        {
            getMap().setSize(new Point(12, 12));
            getPlayer().setNb(6);
        }

        /// <summary>
        /// Draws random positions until the map reports one free, giving up after 500 redraws; on
        /// success the cell goes to the player, who also gets a starting unit through setPlayer.
        /// </summary>
        protected override bool addPlayer(int player)
        {
            int nb = 0;
            Point pos = getRandomPos(false, false);
            while (!getMap().isFree(pos, false, false) && nb < 500)
            {
                pos = getRandomPos(false, false);
                nb++;
            }
            if (nb != 500)
            {
                setPlayer(pos, player);
                return true;
            }
            else
            {
                return false;
            }
        }



    }
}
