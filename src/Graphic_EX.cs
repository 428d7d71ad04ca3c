/*
 * Adds shared drawing helpers for the game renderers: a walking animation frame driven by game
 * time, and mini-map colouring rules that differ between play and menus.
 */
namespace Diplomatie
{
    using Microsoft.Xna.Framework;
    using Microsoft.Xna.Framework.Content;

    class Graphic_EX : Graphic
    {
        public Graphic_EX(Game G, Data D) : base(G, D) { }

        /// <summary>
        /// Cycles 0, 1, 2, 1 at six steps per unit of game time: time 0.5 gives 3 % 4 = 3, shown as
        /// frame 1.
        /// </summary>
        protected int getWalkAnimation()
        {
            int frame = (int)(_G.getTime() * 6f % 4f);
            if(frame == 3)
                return(1);
            return(frame);
        }

        /// <summary>
        /// Sea is always dark blue. In play, an owned cell with fog below 2 shows its owner's
        /// colour; in menus, fog below 2 reveals deco kinds 1 to 3. Anything else falls back to
        /// light green.
        /// </summary>
        protected override Color getMiniMapColor(Point pos)
        {
            if(_D.getMap().getGround(pos) == Ground.Sea)
                return(Color.DarkBlue);
            if(!_G.getMenu().inMenu())
            {
                int own = _D.getMap().getOwner(pos);
                if(own != (int)EPlayer.nobody && _D.getMap().getFog(pos) < 2)
                    return(getPlayerColor(own));
            }
            else
            {
                if(_D.getMap().getFog(pos) < 2)
                {
                    if(_D.getMap().getDeco(pos) == 1)
                        return(Color.DarkOliveGreen);
                    else if(_D.getMap().getDeco(pos) == 2)
                        return(Color.DimGray);
                    else if(_D.getMap().getDeco(pos) == 3)
                        return(Color.SaddleBrown);
                }
            }
            return(Color.LightGreen);
        }
    }
}
