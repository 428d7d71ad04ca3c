/*
 * Runs one turn of a computer opponent on the shared map and player data, for owners whose network
 * isPlaying flag is false. launch reshapes sea next to those owners, calls the inherited
 * searchAim, recruits at decorated cells and then moves troops, in that order. reset also calls
 * resetPath after the base reset.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;


namespace Diplomatie
{
    class AI_LS: AI_EX
    {
        public AI_LS(Game G, Data D)
            : base(G, D)
        {
        }
        
        public override void reset()
        {
            base.reset();
            resetPath();
        }
        public override void launch()
        {
            
            terraform();
            searchAim();
            recruit();
            moveTroop();
        }
        
        /// <summary>
        /// Makes one random try per 100 map cells, so a 40x30 map gets 12 tries. A sea cell owned
        /// by or bordering such an owner gets action 2 with value 1.
        /// </summary>
        private void terraform()
        {
            Point s = _D.getMap().getSize();
            int nb = s.X* s.Y / 100;
            for (int i = 0; i < nb; i++)
            {
                Point p = _D.getRandomPos(true, true,true);
                for (int j = 0; j < _D.getPlayer().getMax(); j++)
                    if (!_G.getNetwork().isPlaying(j) && _D.getMap().getGround(p) == Ground.Sea)
                    {
                        if (_D.getMap().getOwner(p) == j || _D.getMap().onBorder(p, j,false))
                        {
                            _D.interact(j, p, 2, 1, false);
                        }
                    }
            }
        }
        
        /// <summary>
        /// Makes as many random tries as there are cells, so a cell can be picked twice or never.
        /// </summary>
        private void recruit()
        {
            Point s = _D.getMap().getSize();
            int nb = s.X * s.Y;
            for (int i = 0; i < nb; i++)
            {
                Point p = _D.getRandomPos(false, true, true);
                int owner = _D.getMap().getOwner(p);
                int d = _D.getMap().getDeco(p);
                // Only a non-zero deco that is a multiple of 4 qualifies. For example, 8 gives a
                // level of 2, which needs resource 3 above 20 and sends value 1 to interact.
                if (owner != -1 && !_G.getNetwork().isPlaying(owner) && d != 0 && d % 4 == 0)
                {
                    d = d / 4;
                    int res = _D.getPlayer().getResource(owner, 3);
                    if (res > d * 10)
                    {
                        int n = _D.getMap().getUnit(p).Y;
                        int aim = getAim(owner, p);
                        // Because of integer division, an aim of 3 lowers the bar to more than 0
                        // units, while an aim of 0 needs more than 1. The troops move before
                        // recruiting.
                        if (n > 1 - aim / 3)
                        {
                            moveTroop(p);
                        }
                        _D.interact(owner, p, 1, d - 1, false);
                    }

                }
            }
        }
        public override void moveTroop()
        {
            Point s = _D.getMap().getSize();
            for (int i = 0; i < s.X; i++)
            {
                for (int j = 0; j < s.Y; j++)
                {
                    Point p = new Point(i,j);
                    int owner = _D.getMap().getOwner(p);
                    int d = _D.getMap().getDeco(p);
                    if (owner != -1)
                    {
                        // Owned cells with deco 4 or higher under a non-playing owner are skipped
                        // here, so their troops move only through recruit.
                        if (d < 4 || _G.getNetwork().isPlaying(owner))
                        {
                            moveTroop(p);

                        }

                    }
                }
            }
        }

    }
}
