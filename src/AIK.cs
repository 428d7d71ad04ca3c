/*
 * Runs the turn of the computer-controlled players through the shared Data object _D. launch first
 * sets trade amounts for each player that isPlaying reports as not playing, but only when the AI
 * level is above zero. It then makes a number of build attempts that depends on map width. Each
 * attempt picks one random tile and, if a non-playing player owns it, removes buildings that no
 * longer fit the tile, then tries strategic, economic and farm buildings in turn.
 */
using System;
using Microsoft.Xna.Framework;

namespace Diplomatie
{
    class AIK : AI
    {
        public AIK(Game G, Data D) : base(G, D)
        {
        }
        public override void launch()
        {
            Point size = _D.getMap().getSize();

            //Trade
            for (int P = 0; P < _D.getPlayer().getNb(); P++)
            {
                if (!_D.isPlaying(P) && _D.getAILevel() > 0)
                {
                    launchTrade(P);
                }
            }

            // The attempt count is the map width squared divided by 100 with integer division, so
            // a width of 50 gives 25 attempts and any width below 10 gives none.
            for (int i = size.X * size.X / 100; i > 0; i--)
            {
                launchBuildIA();
            }
        }

        /// <summary>
        /// Sets a trade amount for each of the resource indexes 0 to 2. A resource is traded only
        /// when it is more than ten times the next index, and larger stocks trade in larger steps.
        /// For example, 30000 against 2000 passes 30000 &gt; 20000 and is above 25000, so the trade
        /// is set to 1000.
        /// </summary>
        private void launchTrade(int player)
        {
            for (int i = 0; i < 3; i++)
            {
                int amount = _D.getPlayer().getResource(player,i);
                int amountSup = _D.getPlayer().getResource(player,(i+1));

                if (amount > amountSup * 10)
                {
                    if(amount > 100000)
                    {
                        _D.getPlayer().setTrade(player,i,10000);
                    }
                    else if (amount > 25000)
                    {
                        _D.getPlayer().setTrade(player, i, 1000);
                    }
                    else if (amount > 5000)
                    {
                        _D.getPlayer().setTrade(player, i, 100);
                    }
                    else if (amount > 750)
                    {
                        _D.getPlayer().setTrade(player, i, 10);
                    }
                    else
                    {
                        _D.getPlayer().setTrade(player, i, 0);
                    }
                }
                else
                {
                    // Resets the trade to 0 when the stock is not dominant, so an earlier trade
                    // does not carry over to later turns.
                    _D.getPlayer().setTrade(player, i, 0);
                }
            }
        }
        /// <summary>
        /// méthode utiliser  pour les IA de base
        /// </summary>
        private void launchBuildIA()
        {
            Random Rand = _D.getRandom();
            Map Map = _D.getMap();
            Player P = _D.getPlayer();
            Point size = Map.getSize();

            Point Pos = new Point(Rand.Next(size.X),Rand.Next(size.Y));
            int Owner = _D.getMap().getOwner(Pos);
            bool Inf = _D.getMap().isOnlyInfluence(Pos);

            // Tiles with no owner (-1) and tiles owned by a playing player are left unchanged.
            if (Owner != -1 && !_D.isPlaying(Owner))
            {
                int Deco;
                Deco = _D.getMap().getDeco(Pos);

                //clean if anormals building
                if (Deco != 2 && Deco != 3)
                {

                    // On tiles that are not influence-only, the listed deco values are removed.
                    if (!Inf && Deco >= 4)
                    {
                        Deco = _D.getMap().getDeco(Pos);
                        if (Deco == 5 || Deco == 9 || Deco == 13 || Deco == 6 || Deco == 10 || Deco == 17)
                        {
                            _D.deleteBuilding(Pos,Owner,Deco);
                        }
                    }
                    // This uses the Deco value read above. It removes deco 6 once the owner has
                    // more than ten of them.
                    if (Deco == 6 && P.getDecoNb(Owner,Deco) > 10)
                    {
                        _D.deleteBuilding(Pos,Owner,Deco);
                    }
                    
                    if (Inf)
                    {
                        Deco = _D.getMap().getDeco(Pos);
                        // Removes deco 4, 8, 12 or 16 once the owner's influence here passes 12,
                        // 36, 250 or 1000 respectively.
                        if (Deco == 4 && _D.getMap().getInfluence(Pos, Owner) > 12 || (Deco == 8 && _D.getMap().getInfluence(Pos, Owner) > 36) || (Deco == 12 && _D.getMap().getInfluence(Pos, Owner) > 250) || (Deco == 16 && _D.getMap().getInfluence(Pos, Owner) > 1000))
                        {
                            _D.deleteBuilding(Pos, Owner, Deco);
                        }
                    }

                    // Deco is read again because the deletions above may have changed the tile.
                    // Later checks use this value even after a build succeeds, and Built is what
                    // stops a second build.
                    Deco = _D.getMap().getDeco(Pos);
                    bool Built = false;
                    //Strategic
                    if ((Map.onBorder(Pos) && (Deco == -1 || Deco > 3)) || Deco == 4 || Deco == 8 || Deco == 12)
                    {
                        // Tries from the highest level down (16, 12, 8, then 4) and stops at the
                        // first success. An empty tile (-1) can try all four.
                        if (Deco < 16) //Built a Press der
                            Built = _D.createBuilding(Owner, Pos, 16);
                        if (Deco < 16 && !Built) //Built a Press inf
                            Built = _D.createBuilding(Owner, Pos, 12);
                        if (Deco < 12 && !Built) //Built a City der
                            Built = _D.createBuilding(Owner, Pos, 8);
                        if (Deco < 8 && !Built) //Built a City inf
                            Built = _D.createBuilding(Owner, Pos, 4);
                    }

                    //Eco
                    if (Inf && !_D.getMap().onBorder(Pos))
                    {
                        // Picks a building from the nearest resource kind, checked in the order
                        // resource 3, 2, then 1. Each kind accepts a shorter list of current deco
                        // values.
                        if (!Built)
                        {
                            if (Map.getNearResource(Pos, 3) != 0 && (Deco == -1 || Deco == 17 || Deco == 6 || Deco == 10)) //meconite
                            {
                                Built = _D.createBuilding(Owner, Pos, 13);
                            }
                            else if (Map.getNearResource(Pos, 2) != 0 && (Deco == -1 || Deco == 17 || Deco == 6)) //cristal
                            {
                                Built = _D.createBuilding(Owner, Pos, 9);
                            }
                            else if (Map.getNearResource(Pos, 1) != 0 && (Deco == -1 || Deco == 17)) //bois
                            {
                                Built = _D.createBuilding(Owner, Pos, 5);
                            }
                        }

                        if (!Built)
                        {
                            // Needs more than one and a half times the X cost of building 8. A
                            // cost of 200 therefore needs more than 300 of resource 1.
                            if (Deco == -1 && P.getResource(Owner, 1) > _D.getCost(Owner, 8).X*3/2)
                            {
                                Built = _D.createBuilding(Owner, Pos, 17);
                            }
                            else if (Deco == -1 && P.getResource(Owner, 0) > _D.getCost(Owner, 4).X * 3 / 2 && _D.getPlayer().getDecoNb(Owner,6) < 10)
                            {
                                Built = _D.createBuilding(Owner, Pos, 6);
                            }
                        }
                        // From AI level 1 upward, a tile with more than three nearby units of a
                        // resource may still get that resource's building.
                        if (!Built && _D.getAILevel() >= 1 && Deco < 4)
                        {
                            if(_D.getMap().getNearResource(Pos,3) > 3)
                            {
                                Built = _D.createBuilding(Owner, Pos, 13);
                            }
                            else if(Deco < 3 && _D.getMap().getNearResource(Pos,2) > 3)
                            {
                                Built = _D.createBuilding(Owner, Pos, 9);
                            }
                            else if (Deco < 2 && _D.getMap().getNearResource(Pos,1) > 3)
                            {
                                Built = _D.createBuilding(Owner, Pos, 5);
                            }
                        }
                    }
                    //Farm
                    if (Map.getGround(Pos) == 0)
                    {
                        // This attempt does not check Built and ignores the result, so it is made
                        // even when another building was placed this call.
                        if (Map.getNearResource(Pos, 1) != 0 || Map.getNearResource(Pos, 2) != 0 || _D.getMap().getNearResource(Pos, 3) != 0 || Map.onBorder(Pos))
                        {
                            _D.createBuilding(Owner, Pos, 14);
                        }
                    }
                }
            }
        }
    }
}
