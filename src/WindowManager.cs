/*
 * Tracks the map view's scroll position in pixels and derives the range of cells it covers.
 * movePos and setPos both clamp through checkBorder and then call update. That order matters
 * because update reads the casePos that checkBorder sets. The clamp is bounded by maxSize, which
 * reset computes from mapSize and caseSize.
 */
using Diplomatie;
using Microsoft.Xna.Framework;


namespace Diplomatie {
    class WindowManager {


        Game1 G;
        Data D;


        Point size;
        Point casePos;
        Point pos;

        Point caseStart;
        Point caseEnd;

        Point end;


        Point maxSize;


        public WindowManager(Game1 G, Data D) {
            this.G = G;
            this.D = D;

            size = G.getScreenSize();
            // The view is the screen minus a strip 200 pixels wide.
            size.X -= 200;

            reset();

            for(int a=0; a<4; a++) {

                casePos = new Point();
                pos = new Point();

                caseStart = new Point();
                caseEnd = new Point();

                end = new Point();
            }
        }


        public void reset() {
            maxSize = new Point((int)(G.mapSize.X * G.caseSize.X), (int)(G.mapSize.Y * G.caseSize.Y));
        }


        internal void movePos(Point dec) {
            pos.X += dec.X;
            pos.Y += dec.Y;
            checkBorder();
            update();
        }


        /// <summary>
        /// Centres the view on a pixel point: (1000,500) with an 800x600 view gives pos (600,200)
        /// before clamping.
        /// </summary>
        internal void setPos(Point pos) {
            this.pos.X = pos.X - size.X / 2;
            this.pos.Y = pos.Y - size.Y / 2;

            checkBorder();
            update();
        }

        /// <summary>
        /// Clamps pos to between 0 (or half a cell above the top) and the map pixel size minus the
        /// view plus half a cell. Maps under 600 pixels in a dimension have that coordinate halved.
        /// casePos then becomes the cell under the top-left corner.
        /// </summary>
        private void checkBorder() {
            if(pos.X < 0) {
                pos.X = 0;
            }
            if(pos.Y < -G.caseSize.Y / 2) {
                pos.Y = (int)(-G.caseSize.Y / 2);
            }

            if(pos.X > maxSize.X - size.X + G.caseSize.X / 2) {
                pos.X = (int)(maxSize.X - size.X + G.caseSize.X / 2);
            }
            if(pos.Y > maxSize.Y - size.Y + G.caseSize.Y / 2) {
                pos.Y = (int)(maxSize.Y - size.Y + G.caseSize.Y / 2);
            }

            if(G.caseSize.X * G.mapSize.X < 600) {
                pos.X = pos.X/2;
            }
            if(G.caseSize.Y * G.mapSize.Y < 600) {
                pos.Y = pos.Y / 2;
            }

            casePos.X = (int)(pos.X / G.caseSize.X);
            casePos.Y = (int)(pos.Y / G.caseSize.Y);
        }

        /// <summary>
        /// Adds one cell of margin: start is floored at -1 and end is capped at mapSize. For
        /// example, pos.X 130 with caseSize.X 64 gives casePos.X 2 and caseStart.X 1.
        /// </summary>
        public void update() {
            caseStart.X = casePos.X - 1;
            caseStart.Y = casePos.Y - 1;

            if(caseStart.X < -1) {
                caseStart.X = -1;
            }
            if(caseStart.Y < -1) {
                caseStart.Y = -1;
            }

            caseEnd.X = (int)((pos.X + size.X)/G.caseSize.X) + 1;
            caseEnd.Y = (int)((pos.Y + size.Y) / G.caseSize.Y) + 1;

            if(caseEnd.X > G.mapSize.X) {
                caseEnd.X = G.mapSize.X;
            }
            if(caseEnd.Y > G.mapSize.Y) {
                caseEnd.Y = G.mapSize.Y;
            }

            end.X = pos.X + size.X;
            end.Y = pos.Y + size.Y;
        }

        internal Point getStartCase() {
            return caseStart;
        }

        internal Point getEndCase() {
            return caseEnd;
        }

        internal Point getPosCase() {
            return casePos;
        }

        internal Point getStart() {
            return pos;
        }

        internal Point getEnd() {
            return end;
        }

        internal Point getPos() {
            return pos;
        }

        internal Point getScreenSize() {
            return size;
        }
    }
}
