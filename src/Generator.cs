using System;
using System.Linq;
using Microsoft.Xna.Framework;

namespace Diplomatie
{
    class Generator
    {
        protected Game _G;
        protected Data _D;

        private Map _Map;
        private int[,] _Ground;
        private int[,] _Deco;

        /// <summary>
        /// Constructor for Generator.
        /// </summary>
        /// <param name="G">The game.</param>
        /// <param name="D">The data.</param>
        public Generator(Game G, Data D)
        {
            _G = G;
            _D = D;
            _Map = D.getMap();
        }

        /// <summary>
        /// Create the map randomly.
        /// </summary>
        internal void create()
        {
            // The arrays are sized from the map before any step writes to them, and generateEmpty
            // must run first so that every later step starts from all land (1) and no deco (-1).
            Point map = _D.getMap().getSize();
            _Ground = new int[map.X, map.Y];
            _Deco = new int[map.X, map.Y];
            generateEmpty();
            generate();
            // setGround is the only step that copies the arrays into the map, so it must come
            // last.
            setGround();
        }

        /// <summary>
        /// Create the map randomly,
        /// Override this method to change the template,
        /// </summary>
        protected virtual void generate()
        {
            Point map = _D.getMap().getSize();
            // The counts scale with the square of the width only, so a map 300 cases wide gets 300
            // trees, 600 towns and 1200 forests whatever its height.
            int nbTree = map.X * map.X / 300;
            int nbTown = map.X * map.X / 150;
            int nbForest = map.X * map.X / 75;

            // Lakes are carved before the inversion so that the scattered flips can also break up
            // lake shores and rivers.
            generateLake(2);
            inverseGround();

            // Trees and towns are single cases (radius 0) while forests spread one step around
            // their centre; later types overwrite earlier deco only where the stored value is
            // below 4.
            generateDeco(3, nbTree, 0);
            generateDeco(2, nbTown, 0);
            generateDeco(1, nbForest, 1);
        }

        /// <summary>
        /// Randomly switch land and water on scattered cases.
        /// </summary>
        protected void inverseGround()
        {
            Random rand = _D.getRandom();
            Point map = _D.getMap().getSize();
            // One flip per 20 cases; a case picked twice flips back, so the real change is a
            // little less.
            int nb = map.X * map.Y / 20;
            Point pos;
            for (int n = 0; n < nb; n++)
            {
                // Picks only in 1..size-2, so the border rows and columns are never flipped.
                pos.X = rand.Next(map.X - 2) + 1;
                pos.Y = rand.Next(map.Y - 2) + 1;
                if (_Ground[pos.X, pos.Y] == 1)
                { _Ground[pos.X, pos.Y] = 0; }
                else
                { _Ground[pos.X, pos.Y] = 1; }
            }
        }

        /// <summary>
        /// Create the map with only land and nothing else,
        /// and put all ground to 1 and decoration to -1.
        /// </summary>
        protected void generateEmpty()
        {
            Point map = _D.getMap().getSize();
            for (int x = 0; x < map.X; x++)
            {
                for (int y = 0; y < map.Y; y++)
                {
                    _Ground[x, y] = 1;
                    _Deco[x, y] = -1;
                }
            }
        }

        /// <summary>
        /// Generate lakes with rivers starting from them.
        /// </summary>
        /// <param name="size">The radius of each lake.</param>
        protected void generateLake(int size)
        {
            Random rand = _D.getRandom();
            Point map = _D.getMap().getSize();
            // One lake per 100 cases; the loop only counts centres that were still land, so on a
            // map with no land left it would never end.
            int nb = map.X * map.Y / 100;
            int n = 0;
            Point pos = new Point();
            while (n < nb)
            {
                // The centre is kept two cases from every edge.
                pos.X = rand.Next(map.X - 4) + 2;
                pos.Y = rand.Next(map.Y - 4) + 2;
                if (_Ground[pos.X, pos.Y] == 1)
                {
                    generateArea(pos, 0, -1, size);
                    // Ten rivers leave every lake, each a random walk of up to ten steps.
                    for (int i = 0; i < 10; i++)
                    { generateRiver(pos, 10); }
                    n++;
                }
            }
        }

        /// <summary>
        /// Generate a river.
        /// </summary>
        /// <param name="pos">The start position.</param>
        /// <param name="dist">The distance value.</param>
        protected void generateRiver(Point pos, int dist)
        {
            Random rand = _D.getRandom();
            if (dist > 0)
            {
                // The first five steps are always dug; after that the walk stops as soon as it
                // reaches a case that is already water, so rivers merge into existing water.
                if ((dist >= 5) || _Ground[pos.X, pos.Y] != 0)
                {
                    Point neigh = _Map.getNeighbor(pos, rand.Next(_D.getMap().getDirNb()));
                    // An X of -1 marks a neighbour off the map; the walk then stops and the
                    // current case is left undug.
                    if (neigh.X != -1)
                    {
                        _Ground[pos.X, pos.Y] = 0;
                        generateRiver(neigh, dist - 1);
                    }
                }
            }
        }

        /// <summary>
        /// Randomly create deco.
        /// </summary>
        protected void generateDeco(int type, int max, int dist)
        {
            Random rand = _D.getRandom();
            int n = 0;
            Point pos = new Point();
            Point map = _D.getMap().getSize();
            while (n < max)
            {
                pos.X = rand.Next(map.X);
                pos.Y = rand.Next(map.Y);
                // Deco is only placed on a land case that has none, and the loop keeps drawing
                // until max have been placed, so it needs enough such cases to end.
                if (_Deco[pos.X, pos.Y] == -1 && _Ground[pos.X, pos.Y] != 0)
                {
                    generateArea(pos, -1, type, dist);
                    n++;
                }
            }
        }

        /// <summary>
        /// Put the arrays _Ground and _Deco into the map.
        /// </summary>
        protected void setGround()
        {
            Point map = _D.getMap().getSize();
            for (int x = 0; x < map.X; x++)
            {
                for (int y = 0; y < map.Y; y++)
                {
                    Point pos = new Point(x, y);
                    _Map.setGround(pos, _Ground[x, y]);
                    _Map.setDeco(pos, _Deco[x,y]);
                }
            }
        }

        /// <summary>
        /// Generate a circle.
        /// </summary>
        /// <param name="pos">The center.</param>
        /// <param name="ground">The ground index.</param>
        /// <param name="deco">The deco index.</param>
        /// <param name="dist">The radius.</param>
        protected void generateArea(Point pos, int ground, int deco, int dist)
        {
            // Flood fill by recursion: with radius d every case within d steps is visited, some of
            // them several times, and the call depth is d+1.
            if (dist >= 0)
            {
                // Only land is changed, so water is never turned back by a later area.
                if (ground != -1 && _Ground[pos.X, pos.Y] == 1)
                {
                    _Ground[pos.X, pos.Y] = ground;
                }
                // Deco is written only on land, so a lake area (ground 0) clears the way before
                // deco is placed there.
                if (deco != -1 && _Deco[pos.X, pos.Y] < 4 && _Ground[pos.X, pos.Y] == 1)
                {
                    _Deco[pos.X, pos.Y] = deco;
                }
                for (int n = 0; n < _D.getMap().getDirNb(); n++)
                {
                    Point neigh = _Map.getNeighbor(pos, n);
                    if (neigh.X != -1)
                    {
                        generateArea(neigh, ground, deco, dist - 1);
                    }
                }
            }
        }
    }
}
