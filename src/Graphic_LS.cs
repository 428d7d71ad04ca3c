/*
 * Draws the board and interface on top of Graphic_EX: each override calls the base version first
 * and then adds its own layer. drawMap first recomputes the path held by Data's AI object from the
 * cursor and the selection. The arrows drawn later in that same call therefore follow the current
 * cursor. Visible tiles are drawn row by row with a half-tile shift on even rows. Fog levels 0, 1
 * and 2 decide how much of each tile is shown. Unit sprites and the interface pictures are read
 * from _Picture[0], and Load adds the unit sheet after the base textures.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;

namespace Diplomatie
{

    internal class Graphic_LS : Graphic_EX
    {
        #region Constructor

        public Graphic_LS(Game G, Data D) : base(G, D) { }

        #endregion

        #region Loading

        /// <summary>
        /// Load textures
        /// </summary>
        /// <param name="content">file content</param>
        public override void Load(ContentManager content)
        {
            base.Load(content);
            addPicture(content, "other/unit");
        }

        #endregion

        #region Draw

        /// <summary>
        /// Make and Draw a mini map
        /// </summary>
        /// <param name="startPos">start pos</param>
        /// <param name="miniSize">size of the final map</param>
        public override void drawMiniMap(Vector2 startPos, int miniSize)
        {
            base.drawMiniMap(startPos, miniSize);
            Point size = _D.getMap().getSize();
            // zoom is minimap pixels per tile, taken from the width only: a miniSize of 200 on a
            // 100-wide map gives 2. zoom2 divides that by 16 to give the draw scale for _Pixel.
            float zoom = (float)miniSize / size.X;
            float zoom2 = zoom / 16.0f;
            Vector2 origin;
            setRectangle(_Pixel);
            // Markers are drawn only while a menu is open; during play the base minimap stands
            // alone.
            if (_G.getMenu().inMenu())
            {
                for (int x = 0; x < size.X; x++)
                {
                    for (int y = 0; y < size.Y; y++)
                    {
                        Point pos = new Point(x, y);
                        int deco = _D.getMap().getDeco(pos);
                        int owner = _D.getMap().getOwner(pos);
                        // Marked tiles hold a nonzero multiple of 4 and have an owner. Each gets a
                        // black square at twice the scale, shifted half a tile up and left, with
                        // the owner's colour drawn over it. This leaves a black rim around the
                        // coloured square.
                        if (deco != 0 && deco % 4 == 0 && owner != -1)
                        {
                            pos = new Point(x, y);
                            origin = new Vector2(startPos.X + (x - 0.5f) * zoom, startPos.Y + (y - 0.5f) * zoom);
                            draw(_Pixel, origin, Color.Black, zoom2 * 2.0f);
                            origin = new Vector2(startPos.X + x * zoom, startPos.Y + y * zoom);
                            draw(_Pixel, origin, getPlayerColor(owner), zoom2);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Draw map
        /// </summary>
        internal override void drawMap()
        {
            base.drawMap();
            // The path is refreshed only when the cursor is on the map. A selected tile holding
            // units (Y not 0) gets a path to the cursor. Otherwise a cursor tile with an aim (X
            // not -1) shows its path to that aim, and in any other case the path is cleared.
            if (_D.getMap().inBorder(_D.getCursorCase()))
            {
                Point cursorPos = _D.getCursorCase();
                if (_D.getSelect().X != -1 && _D.getMap().getUnit(_D.getSelect()).Y != 0)
                {
                    _D.getAI().setPath(_D.getSelect(), cursorPos);
                }
                else if (_D.getMap().getAim(cursorPos).X != -1)
                {
                    _D.getAI().setPath(cursorPos, _D.getMap().getAim(cursorPos));
                }
                else
                {
                    _D.getAI().resetPath();
                }
            }

            Map M = _D.getMap();
            Vector2 caseSize = _D.getCaseSize();
            Rectangle gameArea = _G.getGameArea();
            Point startPos = _G.getWindow().getStartCase();
            Point endPos = _G.getWindow().getEndCase();
            Vector2 pStart = _G.getWindow().getStart();
            Point pos;
            // The loops cover the window's start case up to, but not including, its end case, in
            // both directions.
            for (int y = startPos.Y; y < endPos.Y; y++)
            {
                Vector2 offset = new Vector2();
                // Even rows shift half a tile right, which staggers the rows.
                if (y % 2 == 0)
                {
                    offset = new Vector2(caseSize.X / 2, 0);
                }
                for (int x = startPos.X; x < endPos.X; x++)
                {
                    pos = new Point(x, y);
                    if (_D.getMap().inBorder(pos))
                    {

                        // Tile index times tile size, moved by the game area's origin and scrolled
                        // back by the window start.
                        Vector2 screenPos = new Vector2(gameArea.X + x * caseSize.X - pStart.X + offset.X,
                            gameArea.Y + y * caseSize.Y - pStart.Y);
                        if (M.inBorder(pos))
                        {
                            // Fog below 2 shows decorations; only fog 0 also shows units and path
                            // arrows.
                            if (_D.getMap().getFog(pos) < 2)
                            {
                                drawDeco(screenPos, pos);
                            }
                            if (_D.getMap().getFog(pos) < 1)
                            {
                                drawUnit(screenPos, pos);
                                drawArrow(screenPos, pos);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Draw ground
        /// </summary>
        /// <param name="screenPos">screen pos</param>
        /// <param name="pos">position</param>
        protected override void drawGround(Vector2 screenPos, Point pos)
        {
            // Ground 1 takes the owner's colour when it has a decoration above 0 and fog under 2;
            // otherwise it takes getPlayerColor(-1). Each fog level above 0 adds one black overlay
            // of _Ground[2], so fog 2 is overlaid twice and looks darker than fog 1.
            Map M = _D.getMap();
            int ground = M.getGround(pos);
            int deco = M.getDeco(pos);
            if (ground != -1)
            {
                int player = M.getOwner(pos);
                Color color = Color.White;
                if (ground == 1)
                {
                    if (deco > 0 && _D.getMap().getFog(pos) < 2)
                    {
                        color = getPlayerColor(player);
                    }
                    else
                    {
                        color = getPlayerColor(-1);
                    }
                }
                draw(_Ground[ground], screenPos, color, _G.getZoom());
                if (_D.getMap().getFog(pos) > 0)
                {
                    draw(_Ground[2], screenPos, Color.Black, _G.getZoom());
                }
                if (_D.getMap().getFog(pos) > 1)
                {
                    draw(_Ground[2], screenPos, Color.Black, _G.getZoom());
                }
            }
        }

        private void drawArrow(Vector2 screenPos, Point pos)
        {
            // The path stores a step number per tile, and a tile with -1 draws no arrow. An arrow
            // for direction dir is drawn when that neighbour holds the next step: a tile at step 3
            // points toward its neighbour at step 4. The icon column is the direction index, and
            // neighbours with X -1 are skipped.
            int order = _D.getAI().getPath(pos);
            for (int dir = 0; dir < _D.getMap().getDirNb(); dir++)
            {
                Point neigh = _D.getMap().getNeighbor(pos, dir);
                if (neigh.X != -1)
                {
                    int value = _D.getAI().getPath(neigh);
                    if (order != -1 && order == (value - 1))
                    {
                        setRectangle(_Icon, dir, 7, 8, 8);
                        draw(_Icon, screenPos, Color.White, _G.getZoom());
                    }
                }
            }
        }

        private void drawUnit(Vector2 screenPos, Point pos)
        {
            // The unit is read as a kind in X and a count in Y, and left is the count minus the
            // moved value. The sprite column is kind * 3 + id. id stays 1 unless this is the
            // selected tile with units left, which plays the walk animation. Units with nothing
            // left are drawn gray.
            Color drawColor = Color.White;
            Vector2 caseSize = _D.getCaseSize();
            Point unit = _D.getMap().getUnit(pos);
            int moved = _D.getMap().getMoved(pos);
            int left = unit.Y - moved;
            Point select = _D.getSelect();
            if (unit.Y != 0)
            {
                int id = 1;
                if (select == pos && left > 0)
                {
                    id = getWalkAnimation();
                }
                if (left == 0)
                {
                    drawColor = Color.Gray;
                }
                // fond
                Vector2 fond = new Vector2(screenPos.X + caseSize.X / 12.0f, screenPos.Y + caseSize.Y / 8.0f);
                // Row 0 is drawn in the base tint, then row 1 is drawn over it in the owner's
                // colour when the tile is owned.
                setRectangle(_Picture[0], unit.X * 3 + id, 0, 12, 2);
                draw(_Picture[0], fond, drawColor, _G.getZoom() * 0.5f);

                int player = _D.getMap().getOwner(pos);
                drawColor = getPlayerColor(player);
                if (player != -1)
                {
                    setRectangle(_Picture[0], unit.X * 3 + id, 1, 12, 2);
                    draw(_Picture[0], fond, drawColor, _G.getZoom() * 0.5f);
                }
                // When none or all have moved, only the total is shown. Otherwise the remaining
                // count sits above the total.
                if (moved == 0 || left == 0)
                {
                    draw(unit.Y + "", new Vector2(fond.X + caseSize.X / 2, fond.Y + 10.0f * _G.getZoom()),
                        Color.Black, 0.4f * _G.getZoom());
                }
                else
                {
                    draw(left + "", new Vector2(fond.X + caseSize.X / 2, fond.Y), Color.Black, 0.4f * _G.getZoom());
                    draw(unit.Y + "", new Vector2(fond.X + caseSize.X / 2, fond.Y + 10.0f * _G.getZoom()),
                        Color.Black, 0.4f * _G.getZoom());
                }
            }
        }

        /// <summary>
        /// Draw interface
        /// </summary>
        protected override void drawInterface()
        {
            base.drawInterface();
            Point select = _D.getSelect();
            int page = _G.getMenu().getPage();
            int us = _G.getNetwork().getUs();
            // Resource 3 of the local player sets the red or black colour of each cost and is
            // shown top left.
            int amount = _D.getPlayer().getResource(us, 3);
            // For a tile with a nonzero multiple-of-4 decoration, deco / 4 rows are listed, 40
            // pixels apart. Each row has a unit picture, an icon and a cost of 10 * (part + 1):
            // deco 12 lists 10, 20 and 30. Any cost above the stock is drawn red.
            if (page == 12)
            {
                int deco = _D.getMap().getDeco(select);
                if (deco != 0 && deco % 4 == 0)
                {
                    deco = deco / 4;
                    for (int part = 0; part < deco; part++)
                    {
                        setRectangle(_Picture[0], 1 + part * 3, 0, 12, 2);
                        draw(_Picture[0], new Vector2(167.0f, 484 + 40 * part), Color.White, 0.5f);
                        Color color = getPlayerColor(us);
                        setRectangle(_Picture[0], 1 + part * 3, 1, 12, 2);
                        draw(_Picture[0], new Vector2(167.0f, 484 + 40 * part), color, 0.5f);
                        setRectangle(_Icon, 1, 2, 8, 8);
                        draw(_Icon, new Vector2(220.0f, 490 + 40 * part), Color.White, 0.5f);
                        if (10 * (part + 1) <= amount)
                        {
                            color = Color.Black;
                        }
                        else
                        {
                            color = Color.Red;
                        }
                        draw("" + 10 * (part + 1), new Vector2(200.0f, 488 + 40 * part), color, 0.5f);
                    }
                }
            }
            // Page 13 shows a fixed cost of 50, coloured by the same rule.
            if (page == 13)
            {
                setRectangle(_Deco, 2, 3, 4, 5);
                draw(_Deco, new Vector2(163.0f, 457.0f), Color.White, 0.4f);
                setRectangle(_Icon, 1, 2, 8, 8);
                draw(_Icon, new Vector2(220.0f, 490.0f), Color.White, 0.5f);
                Color color;
                if (50 <= amount)
                {
                    color = Color.Black;
                }
                else
                {
                    color = Color.Red;
                }
                draw("" + 50, new Vector2(200.0f, 488), color, 0.5f);
            }
            // The turn number is hidden on page 10 only.
            if (page != 10)
            {
                draw("" + _D.getTurn(), new Vector2(100.0f, 510.0f));
            }
            Vector2 pos = new Vector2(10.0f, 1.0f);
            setRectangle(_Icon, 1, 2, 8, 8);
            draw(_Icon, pos, Color.White, 0.6f);
            draw("" + amount, new Vector2(pos.X + 50.0f, pos.Y), Color.White, 0.5f);
        }

        /// <summary>
        /// Return minimap color
        /// </summary>
        /// <param name="pos">position on map</param>
        /// <returns>color</returns>
        protected override Color getMiniMapColor(Point pos)
        {
            // Sea comes first and overrides every other rule. During play, owned tiles with a
            // decoration and fog under 2 take the owner's colour, and fog 2 turns gray. The
            // decoration colours for 1, 2 and 3 are reached only inside a menu, because that
            // branch is the else of the not-in-menu test. Every other case falls through to light
            // green.
            if (_D.getMap().getGround(pos) == Ground.Sea)
            {
                return Color.DarkBlue;
            }
            if (!_G.getMenu().inMenu())
            {
                int owner = _D.getMap().getOwner(pos);
                if (owner != -1 && _D.getMap().getDeco(pos) > 0 && _D.getMap().getFog(pos) < 2)
                {
                    return getPlayerColor(owner);
                }
            }
            else if (_G.getMenu().inMenu() || _D.getMap().getFog(pos) < 2)
            {
                if (_D.getMap().getDeco(pos) == 1)
                {
                    return Color.DarkOliveGreen;
                }
                if (_D.getMap().getDeco(pos) == 2)
                {
                    return Color.DimGray;
                }
                if (_D.getMap().getDeco(pos) == 3)
                {
                    return Color.SaddleBrown;
                }
            }
            if (!_G.getMenu().inMenu() && _D.getMap().getFog(pos) == 2)
            {
                return Color.Gray;
            }
            return Color.LightGreen;
        }

        #endregion
    }
}
