/*
 * Fills the map for the chosen map kind. It first resets the map through generateEmpty, then
 * computes three decoration counts that grow with the square of the map width. It then runs a
 * kind-specific sequence of the inherited generateLake, inverseGround and generateDeco calls.
 * Within each kind, decorations are placed after the lake and ground passes.
 */
using Microsoft.Xna.Framework;
namespace Diplomatie {
    class Generator_LK:Generator_EX {
        private Map _Map;
        public Generator_LK(Game G, Data D) : base(G, D) {
            this._Map = D.getMap();
        }

        protected override void generate() {
            Point size = _D.getMap().getSize();
            generateEmpty();
            // Only size.X is read, and division truncates: a width of 150 gives 22500, so i3 = 75,
            // i2 = 150 and i1 = 300. A width of 12 or less makes both i3 and i2 zero.
            int i3 = (size.X * size.X) / 300;
            int i2 = (size.X * size.X) / 150;
            int i1 = (size.X * size.X) / 75;
            // A map kind outside 0 to 6 matches no case and leaves the map as generateEmpty
            // produced it.
            switch (_D.getMapKind()) {
                case 0:
                    generateLake(2);
                    inverseGround();
                    generateDeco(3, i3, 0);
                    generateDeco(2, i2, 0);
                    generateDeco(1, i1, 1);
                    break;
                case 1:
                    inverseGround();
                    inverseGround();
                    // The 1.5 factor is applied before the cast truncates it, so i3 = 75 gives
                    // 112.
                    generateDeco(3, (int)(i3 * 1.5f), 0);
                    generateDeco(2, (int)(i2 * 1.5f), 0);
                    generateDeco(1, i1, 1);
                    break;
                case 2:
                    generateLake(2);
                    generateLake(2);
                    inverseGround();
                    generateDeco(3, i3, 0);
                    generateDeco(2, i2, 0);
                    generateDeco(1, i1, 1);
                    break;
                case 3:
                    generateLake(1);
                    // Uses the next larger count for each type (i2 for type 3, i1 for types 2 and
                    // 1).
                    generateDeco(3, i2, 0);
                    generateDeco(2, i1, 1);
                    generateDeco(1, i1, 0);
                    break;
                case 4:
                    generateLake(2);
                    generateLake(2);
                    generateLake(2);
                    inverseGround();
                    generateDeco(3, i3, 0);
                    generateDeco(2, i2, 0);
                    generateDeco(1, i1, 1);
                    break;
                case 5:
                    inverseGround();
                    // This kind uses a single denser count: a width of 150 gives 22500 / 50 = 450.
                    int i = (size.X * size.X) / 50;
                    generateDeco(1, i, 0);
                    break;
                case 6:
                    generateLake(3);
                    // inverseGround runs ten times in a row after the lake pass.
                    for(int j=0;j<10; j++) {
                        inverseGround();
                    }
                    generateDeco(3, i3, 0);
                    generateDeco(2, i2, 0);
                    generateDeco(1, i1, 1);
                    break;
            }
        }
    }
}
