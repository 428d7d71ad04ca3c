/*
 * Draws the map in three passes over every cell: ground tiles tinted by camp, then borders between
 * cells of different camps, then decoration icons or buildings. Each cell's screen position is
 * offset by the WindowManager scroll position, and getSize picks ground texture variants from
 * masterScale. Later passes paint over earlier ones, so borders and decorations sit on top of the
 * ground.
 */
using Diplomatie;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;


namespace Diplomatie {
    class MapDraw {


        Game1 G;
        Data D;

        WindowManager WM;
        Map map;

        DrawSlave DS;




        public MapDraw(Game1 G, Data D, DrawSlave DS) {
            this.G = G;
            this.D = D;
            this.DS = DS;

            WM = D.getWindowManager() ;
            map = D.getMap();
        }


        internal void highDraw() {
            for(int pass=0; pass<3; pass++)
                drawCases(pass);

        }


        private void drawCases(int pass) {
            // A source rectangle is set from a ground texture before passes 0 and 2; pass 1 sets
            // none.
            switch(pass) {
                case 0:
                case 3:
                    DS.setRectangle(DS.IGround[0, getSize()]);
                    break;

                case 2:
                    DS.setRectangle(DS.IGround[0, 0]);
                    break;
            }

            Point start = new Point();
            Point end = new Point(G.mapSize.X,G.mapSize.Y);

            Point pos = D.getWindowManager().getPos();

            Vector2 screenPos = new Vector2();

            // Visits every cell from (0,0) up to mapSize; cells failing inBorder are skipped.
            for(int j=start.Y; j<end.Y; j++) {
                for(int i=start.X; i<end.X; i++) {

                    Point casePos = new Point(i, j);
                    Vector2 screenDecal = new Vector2();


                    // Even rows are shifted right by half a cell so rows interlock. With
                    // caseSize.X 64 and pos.X 0, cell (2,4) lands at X 100+128+32 = 260, while
                    // cell (2,3) lands at 228.
                    if(j % 2 == 0) {
                        screenDecal = new Vector2(G.caseSize.X / 2, 0);
                    }

                    screenPos = new Vector2(100+ i * G.caseSize.X - pos.X + screenDecal.X, j * G.caseSize.Y - pos.Y);

                    if(D.getMap().inBorder(casePos)) {
                        switch(pass) {
                            case 0:
                                drawGround(screenPos, casePos);
                                break;
                            case 1:
                                drawBorder(screenPos, casePos);
                                break;
                            case 2:
                                drawDeco(screenPos, casePos);
                                break;


                        }
                    }
                }
            }

        }

        /// <summary>
        /// Checks each of the dirNb neighbour directions, skipping a neighbour whose X is -1. Where
        /// the two camps differ, the border sprite for that direction is drawn with the pair's pact
        /// colour.
        /// </summary>
        private void drawBorder(Vector2 screenPos, Point pos) {
            Color col = Color.White;
            for(int i = 0; i< D.dirNb ; i++) {
                Point voisin = new Point(map.getVoisin(pos, i).X, map.getVoisin(pos, i).Y);
                if(voisin.X != -1) {
                    int campA = map.getCamp(pos);
                    int campB = map.getCamp(voisin);
                    if(campA != campB) {
                        col = DS.getPacteColor(campA, campB);
                        DS.draw(DS.IBorder[i], screenPos, col, G.masterScale, 0f);
                    }
                } 
            }
        }

        /// <summary>
        /// A deco of 0 or less draws nothing. Values 1 to 4 and above 15 take an icon at column
        /// deco%8, row deco/8, so 17 gives column 1, row 2. Values 5 to 15 give sens 0 to 10 in a
        /// three-wide building grid: 9 gives sens 4, which is column 1, row 1. Buildings are raised
        /// one cell and drawn at half the icon scale.
        /// </summary>
        private void drawDeco(Vector2 screenPos, Point pos) {
            int deco = map.getDeco(pos);
            Vector2 screenDecal;
            if(deco > 0 && (deco < 5 || deco > 15)) {
                screenDecal = new Vector2(screenPos.X + G.caseSize.X / 8, screenPos.Y + G.caseSize.Y / 8);
                DS.setIconRectangle(deco % 8, deco / 8);
                DS.draw(DS.IIcon, screenDecal, Color.White, G.masterScale * 0.75f, 0f);
            }
            else if(deco > 4) {
                int sens = deco - 5;
                screenDecal = new Vector2(screenPos.X + G.caseSize.X / 8, screenPos.Y + G.caseSize.Y / 8 - G.caseSize.Y);
                DS.setRectangle(DS.IBuilding, sens % 3, sens / 3,3,4);
                DS.draw(DS.IBuilding, screenDecal, Color.White, G.masterScale * 0.75f *0.5f, 0f);
            }



        }

        /// <summary>
        /// Draws the base tile, then, for owned cells on nonzero ground, overlays variant 2 tinted
        /// with the camp colour. Camps above 7 get that overlay drawn twice.
        /// </summary>
        private void drawGround(Vector2 screenPos, Point pos) {
            int zoom = getSize();
            int ground = map.getGround(pos);

            DS.draw(DS.IGround[ground, zoom], screenPos, Color.White, 1, 0);


            int camp = map.getCamp(pos);
            if(camp != -1 && ground != 0) {
                Color col = DS.getCampColor(camp);
                DS.draw(DS.IGround[2,zoom], screenPos, col, 1, 0);

                if(camp > 7)
                    DS.draw(DS.IGround[2, zoom], screenPos, col, 1, 0);
            }
        }

        /// <summary>
        /// Above 0.75 gives 0, above 0.35 gives 1, otherwise 2; for example, 0.5 gives 1.
        /// </summary>
        private int getSize() {
            int size = 0;
            if(G.masterScale > 0.75f) {
                size = 0;
            }
            else if(G.masterScale > 0.35f) {
                size = 1;
            }
            else {
                size = 2;
            }
            return size;
        }
    }
}
