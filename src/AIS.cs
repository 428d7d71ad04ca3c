/*
 * Each turn, moves the units of every non-hero owner one random step, then has every living
 * non-hero player spend their cards. All map and player state is read and changed through _D.
 */
using Microsoft.Xna.Framework;

namespace Diplomatie
{
    class AIS : AI
    {
        public AIS(Game G, Data D) : base(G, D)
        {
        }
        public override void launch()
        {
            moveTroop();
            launchMagic();
        }
        private void moveTroop()
        {
            Point size = _D.getMap().getSize();

            for (int x = 0; x < size.X; x++)
            {
                for(int y = 0; y < size.Y; y++)
                {
                    Point Pos = new Point(x, y);
                    // Only units not yet moved this turn are counted, and tiles where none remain
                    // are skipped.
                    int Unit = _D.getMap().getUnit(Pos) - _D.getMap().getMoved(Pos);
                    if(Unit != 0)
                    {
                        if(_D.getMap().getOwner(Pos) != _D.getHero())
                        {
                            int Dir = _D.getMap().getDirNb();
                            Dir = _D.getRandom().Next(Dir);
                            Point Next = _D.getMap().getNeighbor(Pos, Dir);
                            // A neighbour X of -1 marks a direction with no neighbouring tile, so
                            // no move is made.
                            if(Next.X != -1)
                                _D.getMap().move(Pos, Next);
                        }
                    }
                }
            }
        }
        private void launchMagic()
        {
            // Goes through player indexes 0 to 23 and card slots 0 to 19.
            for(int i = 0; i < 24; i++)
            {
                if(_D.getPlayer().isAlive(i) && i != _D.getHero())
                {
                    for(int j = 0; j < 20;j++)
                    {
                        int Card = _D.getPlayer().getCard(i, j);
                        if(Card != -1)
                        {
                            // Draws up to 100 random positions per slot and stops as soon as the
                            // slot reads -1 again.
                            for (int k = 0; (_D.getPlayer().getCard(i, j) != -1 && k < 100); k++)
                            {
                                Point Pos = _D.getRandomPos(false, true);
                                // A player with no ground may target any position. Other players
                                // need a position near their own country, and tiles owned by 25
                                // are never targeted.
                                if (_D.getMap().isNearOurCountry(Pos,i) || _D.getPlayer().getGroundNb(i) == 0)
                                {
                                    if (_D.getMap().getOwner(Pos) != 25)
                                    {
                                        _D.useCard(i, j, Pos);
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
    }
}
