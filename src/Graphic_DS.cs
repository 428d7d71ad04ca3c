/*
 * Draws the game-specific layer on top of the shared Graphic_EX rendering: unit stacks on each
 * visible map cell, the card hand and turn counter on page 11, a resource total, and owner dots on
 * the mini-map while a menu is open. drawMap walks only the visible cell range reported by the
 * window, staggering even rows by half a cell, and hands each in-border cell to drawUnit. The
 * selection kept in Data decides which stack animates and whether the whole hand or one enlarged
 * card is shown; UI_DS writes that same selection. Load registers the unit and card sheets used
 * here.
 */
namespace Diplomatie
{
    using Microsoft.Xna.Framework;
    using Microsoft.Xna.Framework.Content;

    class Graphic_DS : Graphic_EX
    {
        public Graphic_DS(Game G, Data D) : base(G, D) { }

        public override void Load(ContentManager content)
        {
            base.Load(content);
            addPicture(content, "other/unit");
            addPicture(content, "other/card");
        }

        internal override void drawMap()
        {
            base.drawMap();
            Map    map        = _D.getMap();
            Vector2 caseSize = _D.getCaseSize();
            Rectangle gameRec = _G.getGameArea();
            // Only cells from the window's start case up to, but not including, its end case are
            // visited, so off-screen cells are never drawn.
            Point   screenStart = _G.getWindow().getStartCase();
            Point   screenEnd   = _G.getWindow().getEndCase();
            Vector2 realStart = _G.getWindow().getStart();
            Point currentPos;
            Vector2 screenPos = new Vector2();
            for(int y = screenStart.Y; y < screenEnd.Y; y++)
            {
                for(int x = screenStart.X; x < screenEnd.X; x++)
                {
                    currentPos = new Point(x, y);
                    if(!_D.getMap().inBorder(currentPos))
                        continue;
                    Vector2 offSet = new Vector2();
                    // Even rows shift right by half a cell, giving the staggered layout; odd rows
                    // keep no offset.
                    if(y % 2 == 0)
                        offSet = new Vector2(caseSize.X / 2,0);
                    // Screen position is the game area origin plus the cell's map position, minus
                    // the scroll start. Example: caseSize 64, gameRec.X 0, realStart.X 100 and x =
                    // 3 on an even row give 0 + 192 - 100 + 32 = 124.
                    screenPos = new Vector2(gameRec.X + x * caseSize.X - realStart.X + offSet.X, gameRec.Y + y * caseSize.Y - realStart.Y);
                    if(map.inBorder(currentPos))
                    {
                        // Resets the source rectangle to the first ground picture before drawUnit
                        // picks its own.
                        setRectangle(_Ground[0]);
                        drawUnit(screenPos, currentPos);
                    }
                }
            }
        }
        /// <summary>
        /// Draws one cell's stack, if it has one. getUnit gives the sprite kind in X and the count
        /// in Y; unitNb is that count less getMoved.
        /// </summary>
        private void drawUnit(Vector2 screenPos, Point pos)
        {
            Color unitColor = Color.White;
            Vector2 caseSize = _D.getCaseSize();
            Point unit = _D.getMap().getUnit(pos);
            int moved = _D.getMap().getMoved(pos);
            int unitNb = unit.Y - moved;
            Point select = _D.getSelect();
            if(unit.Y != 0)
            {
                // Frame 1 is the still pose; only the selected stack cycles through
                // getWalkAnimation.
                int anim = 1;
                if(select == pos)
                    anim = getWalkAnimation();
                // A stack whose units have all moved is tinted gray.
                if(unitNb == 0)
                    unitColor = Color.Gray;
                Vector2 unitPos = new Vector2(screenPos.X + caseSize.X / 12,
                                              screenPos.Y + caseSize.Y / 8);
                // Each unit kind owns three adjacent frames, so kind 2 at frame 1 reads cell 7.
                setRectangle(_Picture[0], unit.X * 3 + anim, 0, 12, 2);
                draw(_Picture[0], unitPos, unitColor, _G.getZoom() * 0.5f);

                // With no moves made, or with every unit moved, only the total is shown; otherwise
                // the unmoved count sits above the total, e.g. 3 above 5 when 2 of 5 moved.
                if(moved == 0 || unitNb == 0)
                {
                    draw("" + unit.Y,
                         new Vector2(unitPos.X + caseSize.X / 2, unitPos.Y + 10 * _G.getZoom()),
                         Color.Black, 0.4f * _G.getZoom());
                }
                else
                {
                    draw("" + unitNb, new Vector2(unitPos.X + caseSize.X / 2, unitPos.Y),
                         Color.Black, 0.4f * _G.getZoom());
                    draw("" + unit.Y,
                         new Vector2(unitPos.X + caseSize.X / 2, unitPos.Y + 10 * _G.getZoom()),
                         Color.Black, 0.4f * _G.getZoom());
                }
            }
        }

        /// <summary>
        /// Shows the hand of cards on page 11, and always shows the resource 0 total in the
        /// top-left corner.
        /// </summary>
        protected override void drawInterface()
        {
            int us = _G.getNetwork().getUs();
            base.drawInterface();
            Point select = _D.getSelect();
            int page = _G.getMenu().getPage();
            if(page == 11)
            {
                // A select.X of -2 means a card is chosen, its index held in select.Y; that card
                // is then drawn alone at double scale instead of the full hand.
                if(select.X != -2)
                {
                    for(int i = 0; i < 20; i++)
                    {
                        int card = _D.getPlayer().getCard(us, i);
                        if(card != -1)
                        {
                            // Cards sit in a grid five columns wide: card 7 reads column 2, row 1.
                            setRectangle(_Picture[1], card % 5, card / 5, 5, 5);
                            // Hand slots form two rows of ten, 45 pixels apart across and 60 down;
                            // slot 13 lands at (285, 545). These spacings match the hit test in
                            // UI_DS.checkInterfacePress.
                            draw(_Picture[1], new Vector2(150 + 45 * (i % 10), 485 + 60 * (i / 10)),
                                 Color.White, 0.45f);
                        }
                    }
                }
                else
                {
                    int card = _D.getPlayer().getCard(us, select.Y);
                    if(card != -1)
                    {
                        setRectangle(_Picture[1], card % 5, card / 5, 5, 5);
                        draw(_Picture[1], new Vector2(150, 485), Color.White, 0.9f);
                    }
                }
                if(page != 10)
                    draw("" + _D.getTurn(), new Vector2(100, 510));
            }
            int tot = _D.getPlayer().getResource(us, 0);
            Vector2 basis = new Vector2(10, 1);
            setRectangle(_Icon, 7, 0, 8, 8);
            draw(_Icon, basis, Color.White, 0.6f);
            draw("" + tot,  new Vector2(basis.X + 50, basis.Y), Color.White, 0.5f);
        }
        /// <summary>
        /// Adds owner dots over the base mini-map, only while a menu is open. Cell size comes from
        /// the map width alone, so a 40-column map in a 200-pixel mini-map gives 5-pixel cells and
        /// a pixelScale of 5/16.
        /// </summary>
        public override void drawMiniMap(Vector2 startPos, int miniSize)
        {
            base.drawMiniMap(startPos, miniSize);
            Point mapSize = _D.getMap().getSize();
            float caseSize = (float)miniSize / mapSize.X;
            float pixelScale = caseSize / 16f;
            setRectangle(_Pixel);
            if(_G.getMenu().inMenu())
            {
                for(int x = 0; x < mapSize.X; x++)
                {
                    for(int y = 0; y < mapSize.Y; y++)
                    {
                        Point pos = new Point(x,y);
                        int own = _D.getMap().getOwner(pos);
                        if(own != -1)
                        {
                            // Each dot starts 0.15 of a cell in from the cell's corner.
                            Vector2 drawPos = new Vector2(startPos.X + (x + 0.15f) * caseSize, startPos.Y + (y + 0.15f) * caseSize);
                            draw(_Pixel, drawPos, getPlayerColor(own), pixelScale * 0.7f);
                        }
                    }
                }
            }
        }
    }
}
