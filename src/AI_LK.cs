/*
 * Runs the computer players, but only on a machine that is not a network client. Each launch first
 * sets trade amounts for each of 26 player slots that nobody is playing. It then runs a number of
 * single-tile passes that grows with the square of the map width. Each pass picks one random tile
 * and acts only if the tile's owner is run by the computer. Through Data.interact it may clear the
 * tile's decoration, request a higher tier, place a resource building or take a sea action for
 * that owner. Later steps read the decoration again, so the clearing steps must run before the
 * building steps.
 */
using System;
using Microsoft.Xna.Framework;

namespace Diplomatie
{
    internal class AI_LK : AI_EX
    {
        #region Constructor

        public AI_LK(Game G, Data D) : base(G, D) { }

        #endregion

        #region Other functions

        /// <summary>
        /// Launch IA.
        /// </summary>
        public override void launch()
        {
            // Clients skip the whole routine, so only a non-client runs the computer players.
            if (!_G.getNetwork().isClient())
            {
                Point size = _D.getMap().getSize();
                // Slots 0 to 25 are scanned; trade is set only for slots the network does not mark
                // as playing, and only when the AI level is above 0.
                for (int player = 0; player < 26; player++)
                {
                    if (!_G.getNetwork().isPlaying(player) && _D.getAILevel() > 0)
                    {
                        launchTrade(player);
                    }
                }
                // The pass count uses only the X size, even on a map that is not square: a 50-wide
                // map gives 2500 / 100 = 25 passes. Integer division means any width under 10
                // gives 0 passes, so nothing is built.
                int nb = size.X * size.X / 100;
                for (int n = 0; n < nb; n++)
                {
                    launchBuildIA();
                }
            }
        }

        /// <summary>
        /// For resources 0, 1 and 2, each stock is compared with the stock of the next resource. A
        /// stock more than ten times the next one gets a trade amount stepped by its size; anything
        /// else resets the amount to 0. Example: 30000 of resource 0 against 2000 of resource 1
        /// passes 30000 &gt; 20000, and since it is above 25000 but not above 100000 it sets 1000.
        /// </summary>
        private void launchTrade(int player)
        {
            for (int resource = 0; resource < 3; resource++)
            {
                int amount = _D.getPlayer().getResource(player, resource);
                int amountSup = _D.getPlayer().getResource(player, resource + 1);
                if (amount > amountSup * 10)
                {
                    if (amount > 100000)
                    {
                        _D.getPlayer().setTrade(player, resource, 10000);
                    }
                    else if (amount > 25000)
                    {
                        _D.getPlayer().setTrade(player, resource, 1000);
                    }
                    else if (amount > 5000)
                    {
                        _D.getPlayer().setTrade(player, resource, 100);
                    }
                    else if (amount > 750)
                    {
                        _D.getPlayer().setTrade(player, resource, 10);
                    }
                    else
                    {
                        // A stock of 750 or less sets 0 even when the ratio test passes.
                        _D.getPlayer().setTrade(player, resource, 0);
                    }
                }
                else
                {
                    _D.getPlayer().setTrade(player, resource, 0);
                }
            }
        }

        private void launchBuildIA()
        {
            Random Rand = _D.getRandom();
            Map M = _D.getMap();
            Player P = _D.getPlayer();
            Point size = M.getSize();
            // One tile is drawn uniformly over the whole map per pass.
            Point NewPos = new Point(Rand.Next(size.X), Rand.Next(size.Y));
            int owner = _D.getMap().getOwner(NewPos);
            bool onlyInfluence = _D.getMap().isOnlyInfluence(NewPos);
            // Unowned tiles (-1) and tiles of players the network marks as playing are left alone.
            if (owner != -1 && !_G.getNetwork().isPlaying(owner))
            {
                int deco = _D.getMap().getDeco(NewPos);
                // Decorations 2 and 3 end the pass with no action.
                if (deco != 2 && deco != 3)
                {
                    // Where rivals share the influence, the resource buildings and the kinds 6 and
                    // 17 are cleared with action 3.
                    if (!onlyInfluence && deco >= 4)
                    {
                        deco = _D.getMap().getDeco(NewPos);
                        if (deco == 5 || deco == 9 || deco == 13
                            || deco == 6 || deco == 10 || deco == 17)
                        {
                            _D.interact(owner, NewPos, 3, -1, false);
                        }
                    }
                    // Once the owner has more than 10 of kind 6, further kind-6 tiles are cleared.
                    // This pairs with the build rule below, which adds kind 6 only while the count
                    // is under 10.
                    if (deco == 6 && P.getDecoNb(owner, deco) > 10)
                    {
                        _D.interact(owner, NewPos, 3, -1, false);
                    }
                    // Where the owner alone holds influence, a decoration of 4, 8, 12 or 16 is
                    // cleared once the owner's influence passes a limit that doubles at each step:
                    // 6, 12, 24, 48. Example: deco 8 with influence 13 is cleared, but with
                    // influence 12 it stays.
                    if (onlyInfluence)
                    {
                        deco = _D.getMap().getDeco(NewPos);
                        if ((deco == 4 && _D.getMap().getInfluence(NewPos, owner) > 6)
                            || (deco == 8 && _D.getMap().getInfluence(NewPos, owner) > 12)
                            || (deco == 12 && _D.getMap().getInfluence(NewPos, owner) > 24)
                            || (deco == 16 && _D.getMap().getInfluence(NewPos, owner) > 48))
                        {
                            _D.interact(owner, NewPos, 3, -1, false);
                        }
                    }

                    // Read again after the clearing actions, so the choices below see the tile as
                    // it is now.
                    deco = _D.getMap().getDeco(NewPos);
                    // Tiers above the current decoration are requested highest first, until one is
                    // built.
                    bool Builded = false;
                    // interact returns whether it built, and that result gates each lower request.
                    // Example: deco 8 tries 16, then 12 if that failed, and nothing lower because
                    // 8 is not below 8. Deco -1 may try all four tiers.
                    if ((M.onBorder(NewPos, owner, true) && (deco == -1 || deco > 3))
                        || deco == 4 || deco == 8 || deco == 12)
                    {
                        if (deco < 16)
                        {
                            Builded = _D.interact(owner, NewPos, 0, 16, false);
                        }
                        if (deco < 12 && !Builded)
                        {
                            Builded = _D.interact(owner, NewPos, 0, 12, false);
                        }
                        if (deco < 8 && !Builded)
                        {
                            Builded = _D.interact(owner, NewPos, 0, 8, false);
                        }
                        if (deco < 4 && !Builded)
                        {
                            Builded = _D.interact(owner, NewPos, 0, 4, false);
                        }
                    }
                    // Uncontested interior tiles get a resource building. Resource 3 is
                    // preferred, then 2, then 1.
                    if (onlyInfluence && !_D.getMap().onBorder(NewPos, owner, true))
                    {
                        // The Builded flag set by the tier step stops a second build on the same
                        // pass.
                        if (!Builded)
                        {
                            // A nonzero getNearResource result is the test here. Each option
                            // accepts a narrower set of current decorations: 13 may replace -1,
                            // 17, 6 or 10; 9 only -1, 17 or 6; 5 only -1 or 17.
                            if (M.getNearResource(NewPos, 3) != 0 &&
                                (deco == -1 || deco == 17 || deco == 6 || deco == 10))
                            {
                                Builded = _D.interact(owner, NewPos, 0, 13, false);
                            }
                            else if (M.getNearResource(NewPos, 2) != 0 && (deco == -1 || deco == 17 || deco == 6))
                            {
                                Builded = _D.interact(owner, NewPos, 0, 9, false);
                            }
                            else if (M.getNearResource(NewPos, 1) != 0 && (deco == -1 || deco == 17))
                            {
                                Builded = _D.interact(owner, NewPos, 0, 5, false);
                            }
                        }
                        if (!Builded)
                        {
                            // On an empty tile, kind 17 needs resource 1 above 1.5 times the Y
                            // part of kind 8's price. Kind 6 needs resource 0 above 1.5 times kind
                            // 4's price, plus fewer than 10 kind 6. Example: a price Y of 100
                            // needs more than 150.
                            if (deco == -1 && P.getResource(owner, 1) > _D.getPrice(owner, NewPos, 0, 8).Y * 3 / 2)
                            {
                                Builded = _D.interact(owner, NewPos, 0, 17, false);
                            }
                            else if (deco == -1 && P.getResource(owner, 0) > _D.getPrice(owner, NewPos, 0, 4).Y * 3 / 2
                                                && _D.getPlayer().getDecoNb(owner, 6) < 10)
                            {
                                Builded = _D.interact(owner, NewPos, 0, 6, false);
                            }
                        }
                        // A last attempt, made when the AI level is at least 1 and deco is below
                        // 4. It needs more than 3 of a nearby resource, and deco must also be
                        // below 3 for kind 9 and below 2 for kind 5.
                        if (!Builded && _D.getAILevel() >= 1 && deco < 4)
                        {
                            if (_D.getMap().getNearResource(NewPos, 3) > 3)
                            {
                                Builded = _D.interact(owner, NewPos, 0, 13, false);
                            }
                            else if (deco < 3 && _D.getMap().getNearResource(NewPos, 2) > 3)
                            {
                                Builded = _D.interact(owner, NewPos, 0, 9, false);
                            }
                            else if (deco < 2 && _D.getMap().getNearResource(NewPos, 1) > 3)
                            {
                                Builded = _D.interact(owner, NewPos, 0, 5, false);
                            }
                        }
                    }
                    // Sea tiles near resource 1, 2 or 3, or on the owner's border, get action 2
                    // with kind 1. Its result is not checked, and it runs even after a build
                    // earlier in the same pass.
                    if (M.getGround(NewPos) == Ground.Sea)
                    {
                        if (M.getNearResource(NewPos, 1) != 0
                            || M.getNearResource(NewPos, 2) != 0
                            || _D.getMap().getNearResource(NewPos, 3) != 0
                            || M.onBorder(NewPos, owner, true))
                        {
                            _D.interact(owner, NewPos, 2, 1, false);
                        }
                    }
                }
            }
        }

        #endregion
    }
}
