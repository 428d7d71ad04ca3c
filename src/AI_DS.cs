/*
 * Plays the turn for owners not played over the network. It spends the cards of owner indices 0 to
 * 23 on random tiles, moves units at random, then spawns units on tiles next to the map edge, or
 * in Classic games next to sea. All three passes change the shared map held by Data, and units
 * spawned here first move in the next launch call.
 */
using Microsoft.Xna.Framework;
using System;

namespace Diplomatie
{
    class AI_DS : AI_EX
    {
        public AI_DS(Game G, Data D) : base(G, D) { }
        public override void launch()
        {
            launchMagic();
            moveTroop();
            spawnEnemy();
        }

        /// <summary>
        /// Spawning runs only while the turn number is below the map width; that test is the same
        /// for every tile, so after that turn nothing spawns anywhere.
        /// </summary>
        private void spawnEnemy()
        {
            for (int x = 0; x < _D.getMap().getSize().X; x++)
            {
                for (int y = 0; y < _D.getMap().getSize().Y; y++)
                {
                    Point pos = new Point(x, y);
                    int owner = _D.getMap().getOwner(pos);
                    if (spawnPoint(pos) && _D.getTurn() < _D.getMap().getSize().X)
                    {
                        // One cast, plus two on turns divisible by 5 and two more on those
                        // divisible by 10: turn 0 or 10 gives 5, turn 5 gives 3, turn 7 gives 1.
                        int spawnNb = 1;
                        if (_D.getTurn() % 5 == 0)
                            spawnNb+= 2;
                        if (_D.getTurn() % 10 == 0)
                            spawnNb += 2;

                        for (int i = 0; i < spawnNb; i++)
                        {
                            // Spell 15 goes on tiles held by an owner other than 24, spell 10 on
                            // unowned tiles or those owned by 24.
                            if (owner != -1 && owner != 24)
                                _D.getMap().launchSpell(24, 15, pos);
                            else
                                _D.getMap().launchSpell(24, 10, pos);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// True when any neighbour is off the map (X == -1), or, in the campaign (game kind 0) only,
        /// is water.
        /// </summary>
        private bool spawnPoint(Point pos)
        {
            Point neighbor;
            for (int d = 0; d < _D.getMap().getDirNb(); d++)
            {
                neighbor = _D.getMap().getNeighbor(pos, d);
                if (neighbor.X == -1 || (_D.getGameKind() == Gamekind.Classic && _D.getMap().getGround(neighbor) == Ground.Sea))
                    return true;
            }
            return false;
        }

        public override void moveTroop()
        {
            Point size = _D.getMap().getSize();
            for (int x = 0; x < size.X; x++)
            {
                for (int y = 0; y < size.Y; y++)
                {
                    Point pos = new Point(x, y);
                    int owner = _D.getMap().getOwner(pos);
                    int move = _D.getMap().getUnit(pos).Y - _D.getMap().getMoved(pos);
                    if (!_G.getNetwork().isPlaying(owner))
                    {
                        // Remaining moves are unit Y minus moves used; the 100-try cap ends the
                        // loop when they never drop, such as when randomAttack keeps refusing or
                        // the chosen directions lead off the map.
                        for (int j = 0; move > 0 && j < 100; j++)
                        {
                            int dir = _D.getRandom().Next(_D.getMap().getDirNb());
                            Point neighbor = _D.getMap().getNeighbor(pos, dir);
                            if (neighbor.X != -1)
                            {
                                if (randomAttack(owner, neighbor))
                                    _D.getMap().move(pos, neighbor);
                            }

                            // Read again after each try because move may change the unit or its
                            // used moves at pos.
                            move = _D.getMap().getUnit(pos).Y - _D.getMap().getMoved(pos);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Empty tiles, or any pair where either owner is 24 or above, always allow the move;
        /// between two owners below 24 it passes one time in ten.
        /// </summary>
        private bool randomAttack(int owner, Point neighbor)
        {
            int target = _D.getMap().getOwner(neighbor);
            if (target != -1 && owner < 24 && target < 24)
            {
                if (_D.getRandom().Next(10) == 0 && target < 25)
                    return true;
                else
                    return false;
            }
            else return true;
        }


        private void launchMagic()
        {
            for (int p = 0; p < 24; p++)
            {
                if (!_G.getNetwork().isPlaying(p))
                {
                    for (int s = 0; s < 20; s++)
                    {
                        int spell = _D.getPlayer().getCard(p, s);
                        if (spell != -1)
                        {
                            int k = 0;
                            // Retries random tiles until the slot reads -1 or 100 tries pass;
                            // tiles owned by 25 are never used as targets.
                            while (_D.getPlayer().getCard(p, s) != -1 && k < 100)
                            {
                                Point pos = _D.getRandomPos(false, true, false);
                                // The target must be the player's own tile or a border tile,
                                // unless the player holds no tiles on land.
                                if (_D.getMap().getOwner(pos) == p || _D.getMap().onBorder(pos, p, false) || _D.getPlayer().getDecoNb(p, DecoCount.Tiles) == 0)
                                {
                                    if (_D.getMap().getOwner(pos) != 25)
                                        _D.useCard(p, s, pos);
                                }
                                k++;
                            }
                        }
                    }
                }
            }
        }

    }
}
