/*
 * Chooses a terrain layout by the map kind from Data, starting from an all-land grid and then
 * adding lakes with rivers and random land/water flips in a fixed order for each kind. This
 * override places no decorations itself, and any kind outside 0 to 6 leaves the grid all land.
 */
using Microsoft.Xna.Framework;

namespace Diplomatie
{
    class Generator_DS : Generator_EX
    {
        private Map _Map;
            
        public Generator_DS(Game G, Data D)
            : base(G, D)
        {
            _Map = D.getMap();
        }

        /// <summary>
        /// Create the map randomly,
        /// Override this method to change the template,
        /// </summary>
        protected override void generate()
        {
            generateEmpty();

            int kind=_D.getMapKind();

            if(kind==0)
            {
                generateLake(2);
                inverseGround();
            }
            if( kind==1)
            {
                inverseGround();
                inverseGround();
            }
            if( kind==2)
            {
                generateLake(2);
                generateLake(2);
                inverseGround();
            }
            if( kind==3)
            {
                generateLake(1);
            }
            if( kind==4)
            {
                generateLake(2);
                generateLake(2);
                generateLake(2);

                inverseGround();
            }
            if( kind==5)
            {
                inverseGround();
            }
            if( kind==6)
            {
                // Ten flip passes can hit the same case twice and undo the earlier flip.
                generateLake(3);
                for(int i=0;i<10;i++)
                { inverseGround(); }
            }
        }
    }
}
