/*
 * Fills the shared map according to the map kind stored in the data. It always starts from an
 * empty map, then runs a recipe of lake generation, ground inversion and decoration scattering
 * picked by the kind. Decoration counts are derived from the map width only, so the height never
 * changes how much decoration is placed.
 */
using Microsoft.Xna.Framework;

namespace Diplomatie
{
    internal class Generator_LS : Generator_EX
    {
        private Map _Map;
        public Generator_LS(Game G, Data D) : base(G, D)
        {
            _Map = D.getMap();
        }

        protected override void generate()
        {
            Point size = _D.getMap().getSize();

            // Generate empty map of the size of the data
            generateEmpty();

            // Define the number of deco to generate
            int nbDeco2 = size.X * size.X / 50;
            // Integer division with the width squared: a width of 100 gives 10000/50 = 200 type-2
            // and 10000/10 = 1000 type-1 decorations, while a width of 7 gives 49/50 = 0 type-2
            // decorations.
            int nbDeco1 = size.X * size.X / 10;

            // Generate the map acording to the kind
            int kind = _D.getMapKind();
            // A kind outside 0 to 6 matches no case and leaves the map as generateEmpty produced
            // it.
            switch (kind)
            {
                case 0: // Grassland
                    generateLake(2);
                    inverseGround();
                    generateDeco(2, nbDeco2, 0);
                    generateDeco(1, nbDeco1, 0);
                    break;
                case 1: // Desert
                    inverseGround();
                    inverseGround();
                    // The 1.5 factor is truncated by the cast, so 200 becomes 300 and 5 becomes 7.
                    generateDeco(2, (int)(nbDeco2*1.5f), 0);
                    generateDeco(1, nbDeco1, 0);
                    break;
                case 2: // Swamp
                    generateLake(2);
                    generateLake(2);
                    inverseGround();
                    generateDeco(2, nbDeco2, 0);
                    generateDeco(1, nbDeco1, 0);
                    break;
                case 3: // Desert with lake
                    generateLake(1);
                    // Here decoration kind 2 receives the larger count and kind 1 the smaller, the
                    // reverse of the other cases.
                    generateDeco(2, nbDeco1, 0);
                    generateDeco(1, nbDeco2, 0);
                    break;
                case 4: // lake
                    generateLake(2);
                    generateLake(2);
                    generateLake(2);
                    inverseGround();
                    generateDeco(2, nbDeco2, 0);
                    generateDeco(1, nbDeco1, 0);
                    break;
                case 5: // island
                    // No lake step runs for this kind, and only type-1 decoration is placed.
                    inverseGround();
                    generateDeco(1, nbDeco1, 0);
                    break;
                case 6: // random
                    generateLake(3);
                    for (int i = 0; i < 10; i++)
                        inverseGround();
                    generateDeco(2, nbDeco2, 0);
                    generateDeco(1, nbDeco1, 0);
                    break;
            }
        }
    }
}
