/*
 * Draws this game's screens on top of Graphic_EX: menu backgrounds, per-player colors, the preview
 * of a building under the cursor, kingdom and build-range outlines, the top resource bar, huts on
 * the minimap and the menu pages. The overridden hooks (drawBack, drawGame, drawInterface,
 * drawMiniMap, drawDeco, drawPage, drawPageScore) hand work to private helpers. drawDeco runs for
 * each case and draws that case's borders before its decoration. Values are read from _D (map,
 * players, cursor case, selection) and _G (menu, our network id, texts, zoom, window). Each draw
 * of a sprite sheet follows a setRectangle call on that sheet.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Diplomatie
{
    class Graphic_LK : Graphic_EX
    {
        public Graphic_LK(Game G, Data D) : base(G, D)
        {
        }
        /// <summary>
        /// Outside the menu, only _Back[3] is drawn, at 1.5 scale, and the method returns. In the
        /// menu, pages below 5 show _Back[4] in trial mode and _Back[2] otherwise, and later pages
        /// show _Back[1].
        /// </summary>
        public override void drawBack()
        {
            int page = _G.getMenu().getPage();
            if(!_G.getMenu().inMenu())
            {
                setRectangle(_Back[3]);
                draw(_Back[3], new Vector2(0,0), Color.White, 1.5f);
                return;
            }
            setRectangle(_Back[1]);
            if(page<5)
            {
                if (_G.isTrial())
                    draw(_Back[4], Vector2.Zero, Color.White, 1f);
                else
                    draw(_Back[2], Vector2.Zero, Color.White, 1f);
            }
            else
                draw(_Back[1], Vector2.Zero, Color.White, 1f);
        }
        /// <summary>
        /// Bandit is white and nobody is dark gray. Any other id is split in two: player / 6 picks
        /// a brightness row (a back and a front channel value), and player % 6 picks which channels
        /// get the front value. For example, player 9 is row 1 (back 96, front 192) with remainder
        /// 3, giving (96,192,96).
        /// </summary>
        public override Color getPlayerColor(int player)
        {
            if (player == (int)EConstant.bandit)
                return Color.White;
            if (player == (int)EConstant.nobody)
            {
                return new Color(48, 48, 48);
            }
            // Rows 0 to 3 set their own pair below. Ids of 24 and above keep back 0 and front 255.
            int line = player / 6;
            int backColor = 0;
            int frontColor = 255;
            if (line == 0)
            {
                backColor = 32;
                frontColor = 255;
            }
            if (line == 1)
            {
                backColor = 96;
                frontColor = 192;
            }
            if (line == 2)
            {
                backColor = 0;
                frontColor = 96;
            }
            if (line == 3)
            {
                backColor = 160;
                frontColor = 255;
            }
            if (player % 6 == 3)
                return new Color(backColor, frontColor, backColor);
            if (player % 6 == 4)
                return new Color(backColor, backColor, frontColor);
            if (player % 6 == 5)
                return new Color(frontColor, backColor, backColor);
            if (player % 6 == 0)
                return new Color(frontColor, frontColor, backColor);
            if(player % 6 == 2)
                return new Color(frontColor, backColor, frontColor);
            if (player % 6 == 1)
                return new Color(backColor, frontColor, frontColor);
            // Remainders 0 to 5 all return above, so this is reached only when player % 6 is
            // negative.
            return Color.LightGreen;
        }
        internal override void drawGame()
        {
            // The preview is drawn after the base game view, so it lies on top of the map.
            base.drawGame();
            drawTempBuilding();
        }
        /// <summary>
        /// Shows the building chosen from the bar (select.X == -2, with its index in select.Y) on
        /// the case under the cursor. It is drawn only while the cursor is in the game area and
        /// that case is inside the map.
        /// </summary>
        private void drawTempBuilding()
        {
            Vector2 caseSize = _D.getCaseSize();
            Point select = _D.getSelect();
            Rectangle zone = _G.getGameArea();
            if (select.X == -2 && _G.inGameArea(_G.getUI().getCursor()))
            {
                Point casePos = _D.getCursorCase();
                if(_D.getMap().inBorder(casePos))
                {
                    int deco = select.Y;
                    // Tint follows the cursor type: 2 is gold, 3 is salmon, and any other value is
                    // light green.
                    int valid = _D.getCursorType();
                    Color c = Color.LightGreen;
                    if(valid==2)
                        c=Color.Gold;
                    if(valid==3)
                        c = Color.Salmon;

                    Vector2 start = _G.getWindow().getStart();
                    // Rows with an even Y are staggered: moving start left by half a case moves
                    // the sprite right by half a case.
                    if(casePos.Y % 2 == 0)
                        start.X = start.X - caseSize.X/2;
                    // The sprite is inset by an eighth of a case and raised one full case.
                    // Example: case size (64,32), case (3,2), start (0,0) and zone at the origin
                    // give start.X = -32, then X = 192 + 8 + 32 = 232 and Y = 64 + 4 - 32 = 36.
                    Vector2 Pos = new Vector2(casePos.X * caseSize.X + caseSize.X/8 - start.X + zone.X, casePos.Y * caseSize.Y + caseSize.Y / 8 - start.Y - caseSize.Y + zone.Y);
                    setRectangle(_Deco, deco % 4, deco / 4, 4, 5);
                    // This preview uses 0.35 of the zoom, while placed buildings in drawDeco use
                    // 0.375.
                    draw(_Deco, Pos, c, _G.getZoom() * 0.7f * 0.5f);
                }
            }
        }
        void drawEndStatistic(Vector2 pos, int player, int type, int ress)
        {
            // The stored score is multiplied by the resource's scale before it is shown.
            int score = _D.getPlayer().getScore(player, ress, type) * _D.getResourceScale(ress);
            string s = ""+score;
            float size = 0.5f;
            // The text shrinks as the number gets longer. 10000 itself stays at 0.5, and anything
            // above 100000 drops to 0.3.
            if (score > 10000)
                size = 0.4f;
            if (score > 100000)
                size = 0.3f;
            draw(s, pos, Color.Black, size);
        }
        /// <summary>
        /// Adds the top bar for our player: four resources 125 pixels apart, then the trade rate,
        /// the bribe multiplier and a yellow "i".
        /// </summary>
        protected override void drawInterface()
        {
            base.drawInterface();
            int player = _G.getNetwork().getUs();
            Color playerColor = getPlayerColor(player);

            for (int i = 0; i < 4; i++)
            {
                // Resource i uses icon frame i + 1, so frame 0 is never used here.
                setRectangle(_Icon, i + 1, 0, 8, 8);
                Vector2 startPos = new Vector2(10+125*i, 1);
                draw(_Icon, startPos, Color.White, 0.6f);
                int nb = _D.getPlayer().getResource(player, i);
                int gather = _D.getPlayer().getGathered(player, i, true);
                draw(""+nb, new Vector2(startPos.X + 60, startPos.Y), Color.White, 0.5f);
                // Gain per turn is written as "+n" in black. A loss is drawn in red and carries
                // its own minus sign.
                if (gather >=0)
                    draw("+"+gather, new Vector2(startPos.X + 25, startPos.Y+3), Color.Black, 0.35f);
                else
                    draw("" + gather, new Vector2(startPos.X + 25, startPos.Y + 3), Color.Red, 0.35f);
            }
            int rate = _D.getPlayer().getTradeRate(player);
            string s = _G.getText().getText((int)EText.tTrade);
            // This reads as 100 units traded giving rate units.
            draw(s+ " : 100  -> " + rate, new Vector2(500, 0), Color.White, 0.5f);
            rate = _D.getPlayer().getBribeRate(player);
            s = _G.getText().getText((int)EText.tBribe);
            draw(s + " x " + rate, new Vector2(660, 0), Color.White, 0.5f);
            draw("i", new Vector2(765, -1), Color.Yellow, 0.5f);
        }

        public override void drawMiniMap(Vector2 startPos, int miniSize)
        {
            // After the base minimap, huts are overlaid, but only while the menu is open.
            base.drawMiniMap(startPos, miniSize);
            Point s = _D.getMap().getSize();
            Point casePos;
            Vector2 realCase;
            // size is the number of minimap pixels per map case. For example, a miniSize of 160
            // over a map 40 cases wide gives 4, and caseScale = 0.25.
            float size = (float)miniSize / s.X;
            float caseScale = size / 16;
            setRectangle(_Pixel);
            if (_G.getMenu().inMenu())
            {
                for (int x = 0; x < s.X; x++)
                {
                    for (int y = 0; y < s.Y; y++)
                    {
                        casePos = new Point(x, y);
                        int deco = _D.getMap().getDeco(casePos);
                        int owner = _D.getMap().getOwner(casePos);
                        if (deco == (int)EDeco.HUT)
                        {
                            // A black square at twice the scale, shifted half a case up and left,
                            // sits under the owner's color and frames the hut.
                            realCase = new Vector2(startPos.X + (x - 0.5f) * size, startPos.Y + (y - 0.5f) * size);
                            draw(_Pixel, realCase, Color.Black, caseScale * 2);
                            realCase = new Vector2(startPos.X + x * size, startPos.Y + y * size);
                            Color key = getPlayerColor(owner);
                            draw(_Pixel, realCase, key, caseScale);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// The rectangle is set once from _Ground[select]; every _Border draw in both helpers
        /// follows it. A neighbor with X == -1 is skipped, so edges that face off the map get no
        /// outline.
        /// </summary>
        void drawBorder(Vector2 screenPos,Point pos)
        {
            setRectangle(_Ground[(int)EBorder.select]);
            for (int i = 0; i < _D.getMap().getDirNb(); i++)
            {
                Point neighbor = _D.getMap().getNeighbor(pos, i);
                if (neighbor.X != -1)
                {
                    drawKingdomBorder(screenPos, pos, i, neighbor);
                    drawBuildingBorder(screenPos, pos, i, neighbor);
                }
            }
        }
        /// <summary>
        /// Draws an edge wherever two different owners meet, tinted by the treaty between them.
        /// </summary>
        void drawKingdomBorder(Vector2 screenPos, Point pos, int dir, Point neighbor)
        {
            Map m = _D.getMap();
            int owner = m.getOwner(pos);
            int neighborOwner = m.getOwner(neighbor);
            if (owner != neighborOwner)
            {
                Color c = Color.White;
                int treaty = _D.getPlayer().getTreaty(owner, neighborOwner);
                c = getTreatyColor(treaty);
                int player = _G.getNetwork().getUs();
                // With no treaty (-1), edges touching our own kingdom turn gray instead of using
                // the treaty color.
                if(treaty == -1)
                {
                    if (player == owner || player == neighborOwner)
                        c = new Color(96,96,96);
                }
                draw(_Border[dir], screenPos, c, _G.getZoom());
                // This is checked on every draw of such an edge, so the begin_border dialog is set
                // again each frame while owner 0 borders an owned case.
                if (owner == 0 && neighborOwner != -1)
                {
                    _G.getText().setDialog((int)EDialog.begin_border);
                }
            }
        }
        /// <summary>
        /// Outlines the range of the building under the cursor or chosen from the bar. It is active
        /// for cursor types 1 and 2, or when both the selection and the cursor case are inside the
        /// map and the cursor case holds a hut or higher decoration.
        /// </summary>
        void drawBuildingBorder(Vector2 screenPos, Point pos, int dir, Point neighbor)
        {
            int cursorType = _D.getCursorType();
            Point cursorCase = _D.getCursorCase();
            if (cursorType == 1 || cursorType == 2 || (_D.getMap().inBorder(_D.getSelect()) && _D.getMap().inBorder(cursorCase) && _D.getMap().getDeco(cursorCase) >= (int)EDeco.HUT))
            {
                int build = _D.getMap().getDeco(cursorCase);
                // A building chosen from the bar takes priority over whatever already stands on
                // the cursor case.
                if (_D.getSelect().X == -2)
                    build = _D.getSelect().Y;
                // Radius of the outline. 0 outlines the case alone, gatherers use 1, and a build
                // divisible by 4 uses build / 4 + 1, so 8 gives 3.
                int size = 0;
                if (build == (int)EAction.gatherer1 || build == (int)EAction.gatherer2 || build == (int)EAction.gatherer3)
                    size = 1;
                if (build % 4 == 0)
                    size = build / 4 + 1;
                // The edge goes on the case just outside the radius, facing a neighbor on the
                // radius. With size 1, a case at distance 2 gets an edge toward its neighbors at
                // distance 1, so the line encloses every case within 1.
                if (_D.getMap().getDistance(pos, cursorCase) == size + 1 && _D.getMap().getDistance(neighbor, cursorCase) == size)
                {
                    draw(_Border[dir], screenPos, Color.Black, _G.getZoom());
                }
            }
        }
        protected override void drawDeco(Vector2 screenPos, Point pos)
        {
            // Borders are drawn first so the decoration sprite covers them.
            drawBorder(screenPos, pos);
            Vector2 caseSize = _D.getCaseSize();
            int deco = _D.getMap().getDeco(pos);
            if (deco != (int)EDeco.NOTHING)
            {
                // As in the preview, the sprite is raised one case height and inset by an eighth.
                Vector2 decoPos = new Vector2(screenPos.X + caseSize.X / 8, screenPos.Y + caseSize.Y / 8 - caseSize.Y);
                setRectangle(_Deco, deco % 4, deco / 4, 4, 5);
                draw(_Deco, decoPos, Color.White, _G.getZoom()*0.75f*0.5f);
            }
            // In influence mode, each player with nonzero influence on this case gets one number.
            // The numbers are stacked 10 × zoom apart, and players with zero take no line.
            if (_D.getDisplay() == (int)EDisplay.influence)
            {
                int line = 0;
                for (int ithPlayer = 0; ithPlayer < _D.getPlayer().getNb(); ithPlayer++)
                {
                    int inf = _D.getMap().getInfluence(pos,ithPlayer);
                    if (inf != 0)
                    {
                        Color playerColor = getPlayerColor(ithPlayer);
                        Color secondColor = getSecondColor(playerColor);
                        Vector2 decoPos = new Vector2(screenPos.X + caseSize.X/3 , screenPos.Y + line * 10 * _G.getZoom());
                        draw(""+inf,decoPos, secondColor, _G.getZoom() * 0.75f * 0.5f);
                        line++;
                    }
                }
            }
        }
        /// <summary>
        /// Gives a contrasting text color. If any channel is above 191, every channel drops by 96
        /// (floored at 0); otherwise every channel rises by 96 (capped at 255). For example,
        /// (96,192,96) gives (0,96,0), and (48,48,48) gives (144,144,144).
        /// </summary>
        Color getSecondColor(Color c)
        {
            if (c.R > 191 || c.G > 191 || c.B > 191)
            {
                if (c.R < 96)
                    c.R = 0;
                else
                    c.R -= 96;
                if (c.G < 96)
                    c.G = 0;
                else
                    c.G -= 96;
                if (c.B < 96)
                    c.B = 0;
                else
                    c.B -= 96;
            }
            else
            {
                if (c.R > 159)
                    c.R = 255;
                else
                    c.R += 96;
                if (c.G > 159)
                    c.G = 255;
                else
                    c.G += 96;
                if (c.B > 159)
                    c.B = 255;
                else
                    c.B += 96;
            }
            // Color is a struct, so the caller's color is not changed.
            return c;
        }
        /// <summary>
        /// Shows what a treaty with owner costs us and, on the select page, that owner's color, AI
        /// level and the treaty labels.
        /// </summary>
        void drawPageDiplomacy(int owner)
        {
            int us = _G.getNetwork().getUs();
            int button = _G.getMenu().getButton();
            Vector2 startPos = new Vector2(150,475);
            // The hovered button is used only on the select page. Every other page forces button
            // 2, which is the price of treaty index 1.
            if (_G.getMenu().getPage() == (int)EMenu.select)
                startPos = new Vector2(25, 470);
            else
                button = 2;

            if (button > 0)
            {
                startPos = new Vector2(160, 505);
                if (_G.getMenu().getPage() == (int)EMenu.select)
                    startPos = new Vector2(260, 505);
                for (int i = 0; i < 4; i++)
                {
                    int nb = _D.getPlayer().getTreatyPrice(us, owner, button - 1, i);
                    Color c = Color.Black;
                    // A price above our stock of that resource is drawn in red.
                    if (nb > _D.getPlayer().getResource(us, i))
                        c = Color.Red;

                    setRectangle(_Icon, i + 1, 0, 8, 8);
                    draw(_Icon, new Vector2(startPos.X, startPos.Y + 25 * i), Color.White, 0.75f);
                    draw("" + nb, new Vector2(startPos.X + 40, startPos.Y + 25 * i), c, 0.5f);

                }
            }
            int score = _D.getPlayer().getScore(owner);
            if (_G.getMenu().getPage() == (int)EMenu.select)
            {
                Color c = getPlayerColor(owner);
                setRectangle(_Pixel);
                draw(_Pixel, new Vector2(175,500), c,4);

                // The AI strip is read as nine frames, and each level advances three frames.
                int frame = _D.getAILevel() * 3;
                setRectangle(_AI, frame, 0, 9, 1);
                draw(_AI, new Vector2(175, 492), Color.White, 0.6f);

                for (int i = 0; i < 3; i++)
                {
                    startPos = new Vector2(25, 500 + 35 * i);
                    // The three treaty labels are consecutive texts that start at EText.treaty.
                    string s1 = _G.getText().getText((int)EText.treaty + i);
                    draw(s1, new Vector2(startPos.X + 5, startPos.Y), Color.Black, 0.5f);
                }
            }
        }
        /// <summary>
        /// Draws the building bar, then one info panel: the hovered button, else the building
        /// chosen from the bar, else help for the case under the cursor.
        /// </summary>
        void drawPageBuilding()
        {
            int i;
            for (i = (int)EHUD.building; i < (int)EButtonBar.end; i++)
            {
                setRectangle(_Deco, i % 4, i / 4, 4, 5);
                // Indices divisible by 4 use a smaller scale (0.2) and their own offsets; all
                // others use 0.35.
                if (i % 4 == 0)
                    draw(_Deco, new Vector2(12 + 31*(i % 4), 473 + 31*(i / 4-1)), Color.White, 0.2f);
                else
                    draw(_Deco, new Vector2(8 + 31 * (i % 4), 487 + 31 * (i / 4-2)), Color.White, 0.35f);
            }
            int button = _G.getMenu().getButton();
            Point select = _D.getSelect();
            int build = -1;
            // Buttons 4, 8, 12, 15, 16 and 17 or above show no building info; any other positive
            // button maps to building button - 1 + EHUD.building.
            if (button > 0 && button != 4 && button != 8 && button != 12 && button != 16 && button != 15 && button < 17)
            {
                drawInfoBuilding(button - 1 + (int)EHUD.building);
            }
            else if (select.X == -2)
            {
                drawInfoBuilding(select.Y);
                // Returning here keeps the cursor-case help from being drawn under a chosen
                // building.
                return;
            }
            else
            {
                Point casePos = _D.getCursorCase();
                if(_D.getMap().inBorder(casePos))
                {
                    build = _D.getMap().getDeco(casePos);
                    drawHelp(build, casePos);
                }
            }
        }
        void drawHelp(int build, Point casePos)
        {
            int player = _G.getNetwork().getUs();
            int owner = _D.getMap().getOwner(casePos);      
            // Gatherers show nearby resources. Owned cases show diplomacy for another owner or trade
            // for our own, and unowned cases show nothing.
            if (build == (int)EAction.gatherer1 || build == (int)EAction.gatherer2 || build == (int)EAction.gatherer3)
            {
                drawResourceDetail(build, casePos);
            }
            else if (owner != -1)
            {
                if (owner != player)
                {
                    drawPageDiplomacy(owner);    
                }
                if (owner == player)
                {
                    drawPageTrade(build,owner);
                }
            }
        }
        /// <summary>
        /// Draws three trade rows for owner: resource i is shown next to resource i + 1, with mount
        /// × 100 in and mount × rate out.
        /// </summary>
        void drawPageTrade(int build, int owner)
        {
            if (owner != -1)
            {
                int rate = _D.getPlayer().getTradeRate(owner);
                Vector2 startPos = new Vector2(150, 475);
                if (_G.getMenu().getPage() == (int)EMenu.trade)
                    startPos = new Vector2(25, 470);

                for (int i = 0; i < 3; i++)
                {
                    int mount = _D.getPlayer().getTrade(owner, i);
                    string s = "" + mount * 100 + "->" + mount * rate;
                    int size = _D.getSizeOrder(mount);
                    // Larger amounts move the text 8 pixels left and shrink it by 0.04 for each
                    // size order. For example, size 2 gives an x offset of 34 and a scale of 0.42.
                    draw(s, new Vector2(startPos.X + 50-8*size, startPos.Y + 30 + i * 35 + size), Color.Black, 0.5f-size*0.04f);
                    setRectangle(_Icon, i + 1, 0, 8, 8);
                    draw(_Icon, new Vector2(startPos.X + 2, startPos.Y + 30 + 35 * i), Color.White, 0.75f);
                    setRectangle(_Icon, i + 2, 0, 8, 8);
                    draw(_Icon, new Vector2(startPos.X + 103, startPos.Y + 30 + 35 * i), Color.White, 0.75f);
                }
            }
        }
        void drawResourceDetail(int build,Point casePos)
        {
            // The resource index is build / 4, and that resource's icon is frame ress + 1.
            int ress = build / 4;
            string s = _G.getText().getText((int)EText.how_help);
            int nb = _D.getMap().getNearResource(casePos,ress);
            draw(s + "  " + nb, new Vector2(150, 475), Color.White, 0.5f);
            setRectangle(_Icon, ress+1, 0, 8, 8);
            draw(_Icon, new Vector2(220, 475), Color.White, 0.75f);
        }
        void drawInfoBuilding(int build)
        {
            string s;
            Point startPos = new Point(150,475);
            // Every building has three consecutive texts from build_info + build * 3: a title,
            // then the two lines drawn below.
            draw(_G.getText().getText((int)EText.build_info + build*3), new Vector2(startPos.X - 10, startPos.Y), Color.White, 0.5f);
            setRectangle(_Deco, build % 4, build / 4, 4, 5);
            draw(_Deco, new Vector2(startPos.X+10, startPos.Y+25), Color.White, 0.5f);
            int us = _G.getNetwork().getUs();
            Point pos = _D.getCursorCase();
            // price.X is a resource index and price.Y is an amount; it turns red when we hold less
            // than that amount.
            Point price = _D.getPrice(us, pos, (int)EBuild.build, build);
            // The terraform type shows the price of the terraform action instead.
            if (build == (int)EButtonBar.terraform)
                price = _D.getPrice(us, new Point(), (int)EBuild.terraform,(int)EResource.land);
            Color c = Color.Black;
            if (_D.getPlayer().getResource(us, price.X) < price.Y)
                c = Color.Red;
            setRectangle(_Icon, price.X+1, 0, 8, 8);
            draw(_Icon, new Vector2(startPos.X - 5, startPos.Y + 95), Color.White, 0.75f);
            draw("" + price.Y, new Vector2(startPos.X + 20, startPos.Y + 95), c, 0.5f);
            // The second and third texts of the building go 25 and 50 pixels down, to the right of
            // the sprite.
            for (int i = 1; i < 3; i++)
            {
                s = _G.getText().getText((int)EText.build_info + build*3 + i);
                draw(s, new Vector2(startPos.X + 100, startPos.Y + 25*i), Color.White, 0.5f);
            }
        }
        public override void drawPage()
        {
            int player = _G.getNetwork().getUs();
            base.drawPage();
            int page = _G.getMenu().getPage();
            if (page == (int)EMenu.help)
                drawPageHelp();
            else if (page == (int)EMenu.score)
                drawPageScore();
            else if (page >= 10)
            {
                if (page == (int)EMenu.build)
                    drawPageBuilding();
                else if (page == (int)EMenu.trade)
                    drawPageTrade((int)EBuild.destroy,player);
                else if (page == (int)EMenu.select)
                {
                    int owner = _D.getMap().getOwner(_D.getSelect());
                    // Selecting an unowned case shows no diplomacy panel.
                    if (owner != (int)EPlayer.nobody)
                        drawPageDiplomacy(owner);
                }
            }
        }

        void drawPageHelp()
        {
            Text txt = _G.getText();

            // Four identical sections sit 140 pixels apart, each with a panel at double
            // scale, a title and two lines.
            Vector2 startPos = new Vector2(100,25);
            // The panel rectangle is set once and reused for all four panels. Each section pairs
            // the title help_hutN with the lines help_hut(N+1)1 and help_hut(N+1)2.
            setRectangle(_HUD[(int)EHut.panel], 0, 0, 1, 2);
            draw(_HUD[(int)EHut.panel], startPos, Color.White, 2);
            draw(txt.getText((int)EText.help_hut1), new Vector2(startPos.X + 125,startPos.Y + 5), Color.Black, 1);
            draw(txt.getText((int)EText.help_hut21), new Vector2(startPos.X + 25, startPos.Y + 45), Color.Black, 0.5f);
            draw(txt.getText((int)EText.help_hut22), new Vector2(startPos.X + 25, startPos.Y + 65), Color.Black, 0.5f);

            startPos = new Vector2(100, 165);
            draw(_HUD[(int)EHut.panel], startPos, Color.White, 2);
            draw(txt.getText((int)EText.help_hut2), new Vector2(startPos.X + 125, startPos.Y + 5), Color.Black, 1);
            draw(txt.getText((int)EText.help_hut31), new Vector2(startPos.X + 25, startPos.Y + 45), Color.Black, 0.5f);
            draw(txt.getText((int)EText.help_hut32), new Vector2(startPos.X + 25, startPos.Y + 65), Color.Black, 0.5f);

            startPos = new Vector2(100, 305);
            draw(_HUD[(int)EHut.panel], startPos, Color.White, 2);
            draw(txt.getText((int)EText.help_hut3), new Vector2(startPos.X + 125, startPos.Y + 5), Color.Black, 1);
            draw(txt.getText((int)EText.help_hut41), new Vector2(startPos.X + 25, startPos.Y + 45), Color.Black, 0.5f);
            draw(txt.getText((int)EText.help_hut42), new Vector2(startPos.X + 25, startPos.Y + 65), Color.Black, 0.5f);

            startPos = new Vector2(100, 445);
            draw(_HUD[(int)EHut.panel], startPos, Color.White, 2);
            draw(txt.getText((int)EText.help_hut4), new Vector2(startPos.X + 125, startPos.Y + 5), Color.Black, 1);
            draw(txt.getText((int)EText.help_hut51), new Vector2(startPos.X + 25, startPos.Y + 45), Color.Black, 0.5f);
            draw(txt.getText((int)EText.help_hut52), new Vector2(startPos.X + 25, startPos.Y + 65), Color.Black, 0.5f);
        }

        /// <summary>
        /// Adds two tables (type 0 and 1) 125 pixels apart, each with a label taken from text 91 +
        /// type and four resource rows. Up to eight players fill columns 80 pixels apart.
        /// </summary>
        protected override void drawPageScore()
        {
            base.drawPageScore();

            Vector2 startPos;
            string s;
            for (int type = 0; type < 2; type++)
            {
                startPos = new Vector2(25, 90+type*125);
                s = _G.getText().getText(91 + type);
                draw(s, new Vector2(10,startPos.Y+50), Color.Black, 0.6f);
                for (int j = 0; j < 4; j++)
                {
                    Vector2 posInfo = new Vector2(startPos.X + 50, startPos.Y + 35 + j * 25);
                    setRectangle(_Icon, j + 1, 0, 8, 8);
                    draw(_Icon, new Vector2(posInfo.X + 10, posInfo.Y), Color.White, 1);
                }
            }
            for (int i = 0; i < 8; i++)
            {
                // Columns follow the order given by getMorePowerfull. A player whose score is 0 or
                // less leaves the column empty.
                int choice = _D.getPlayer().getMorePowerfull(i);
                startPos = new Vector2(160 + i * 80, 50);
                if (_D.getPlayer().getScore(choice) > 0)
                {
                    for (int type = 0; type < 2; type++)
                    {
                        for (int j = 0; j < 4; j++)
                        {
                            Vector2 posInfo = new Vector2(startPos.X, startPos.Y + 80 + j * 25 + type*125);
                            drawEndStatistic(new Vector2(posInfo.X, posInfo.Y), choice, type, j);
                        }
                    }
                }
            }
        }
    }
}
