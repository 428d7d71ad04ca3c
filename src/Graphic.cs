/*
 * Draws every frame of the game and its menus through one SpriteBatch: the map, dialog box, menu
 * pages, buttons, score tables, mini-map and cursor. draw() is the entry point and runs begin, the
 * background, the game view and dialog (outside menus), the current menu page and the cursor, then
 * end, so later layers paint over earlier ones. Every texture draw uses the shared source
 * rectangle _Rect, so each setRectangle call must come before the draw that needs it. The mini-map
 * and the score history share one _MiniMap texture, which is rebuilt only while _D reports the
 * mini-map as not done.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Diplomatie
{
    class Graphic
    {
        protected Game _G;
        protected Data _D;

        /// <summary>
        /// Created lazily in begin() on the first frame; it stays null until then, so no draw call
        /// may run before begin.
        /// </summary>
        SpriteBatch _Batch;
        SpriteFont _Font;
        /// <summary>
        /// Source rectangle for the next texture draw; set by setRectangle and read by every
        /// draw(Texture2D, ...) overload until it is set again.
        /// </summary>
        Rectangle _Rect;
        protected Texture2D[] _Back;     
        protected Texture2D[] _HUD;
        protected Texture2D[] _Ground;

        protected Texture2D[] _Border;
        protected Texture2D _Deco;

        protected Texture2D _Head;
        protected Texture2D _Icon;

        protected Texture2D _Dialog;
        protected Texture2D _Inter;
        protected Texture2D _Shadow;
        protected Texture2D _Pixel;
        protected Texture2D _Volume;

        protected Texture2D _Cursor;
        /// <summary>
        /// Reused by both generateMiniMap and generateHistory; each disposes the previous texture
        /// before creating its replacement.
        /// </summary>
        protected Texture2D _MiniMap;
        protected Texture2D _AI;
        protected Texture2D _Zoom;
        /// <summary>
        /// Up to ten extra textures filled in order by addPicture.
        /// </summary>
        public Texture2D[] _Picture;
        /// <summary>
        /// Index of the next free slot in _Picture, advanced after each load.
        /// </summary>
        private int _PictureNb;

        /// <summary>
        /// Makes begin() create the SpriteBatch once, on its first call.
        /// </summary>
        bool _First = true;
        public Graphic(Game G, Data D)
        {
            _G = G;
            _D = D;
            _Back = new Texture2D[5];
            _HUD = new Texture2D[5];
            _Ground = new Texture2D[3];
            int dir = D.getMap().getDirNb();
            // One border texture per map direction; Load fills the same count from getDirNb.
            _Border = new Texture2D[dir];
            _Picture = new Texture2D[10];
        }

        // Load Texture
        public virtual void Load(Microsoft.Xna.Framework.Content.ContentManager content)
        {         
            // HUD
            _Back[0] = content.Load<Texture2D>("HUD/back/Mitevel");
            // Menu backgrounds whose names carry the game's short name are loaded in that variant,
            // so each short name needs its own Back, Title and Demo assets.
            _Back[1] = content.Load<Texture2D>("HUD/back/Back"+ _G.getShortName());
            _Back[2] = content.Load<Texture2D>("HUD/back/Title" + _G.getShortName());
            _Back[3] = content.Load<Texture2D>("HUD/back/wood");
            _Back[4] = content.Load<Texture2D>("HUD/back/Demo" + _G.getShortName());

            // HUD panel textures indexed by button kind in drawButtons, so their order must match
            // the kinds the menu returns.
            _HUD[0] = content.Load<Texture2D>("HUD/4x1"); 
            _HUD[1] = content.Load<Texture2D>("HUD/2x1");
            _HUD[2] = content.Load<Texture2D>("HUD/1x1"); 
            _HUD[3] = content.Load<Texture2D>("HUD/1x2");
            _HUD[4] = content.Load<Texture2D>("HUD/1x4");
            
            _Deco = content.Load<Texture2D>("Ground/Building");
            _Head = content.Load<Texture2D>("Other/Head" + _G.getShortName());
            _Cursor = content.Load<Texture2D>("HUD/cursor");
            _Shadow = content.Load<Texture2D>("HUD/shadow");
            _Font = content.Load<SpriteFont>("font");            

            for (int i = 0; i < 3; i++)
            {
                _Ground[i] = content.Load<Texture2D>("ground/ground" + i);
            }
            
            for (int i = 0; i < _D.getMap().getDirNb(); i++)
            {
                _Border[i] = content.Load<Texture2D>("ground/border" + i);
            }

            _Icon = content.Load<Texture2D>("HUD/Icon");
            _Inter = content.Load<Texture2D>("HUD/inter");
            _Pixel = content.Load<Texture2D>("HUD/pixel");
            _Dialog = content.Load<Texture2D>("HUD/dialog");
            _Volume = content.Load<Texture2D>("HUD/volume");
            _AI = content.Load<Texture2D>("HUD/AI");
            _Zoom = content.Load<Texture2D>("HUD/zoom");
            
        }

        // Draw All
        internal void draw()
        {
            // Order matters: the default SpriteBatch.Begin queues sprites and draws them in
            // submission order, so the cursor, drawn last, always lies on top.
            begin();

            drawBack();
            if (!_G.getMenu().inMenu())
            {
                drawGame();
                drawDialog();
            }
            drawPage();
            drawCursor();

            end();
        }

        protected void addPicture(Microsoft.Xna.Framework.Content.ContentManager content, string s)
        {
            // Stores the loaded texture in the next slot and then advances the counter, so
            // pictures keep the order they were added in.
            _Picture[_PictureNb] =content.Load<Texture2D>(s);
            _PictureNb++;
        }

        // Mod Rectangle
        public void setRectangle(Texture2D image)
        {
            // Uses the whole texture as the source rectangle.
            _Rect = new Rectangle(0, 0, image.Width, image.Height);
        }

        // Set Rectangle
        public void setRectangle(Texture2D image, int x, int y, int maxX, int maxY)
        {
            // Cuts the texture into a maxX by maxY grid and selects cell (x, y); integer division
            // drops any remainder. For a 256×256 icon sheet with an 8×8 grid, cell (7, 1) gives
            // Rectangle(224, 32, 32, 32).
            int w = image.Width / maxX;
            int h = image.Height / maxY;            
            _Rect = new Rectangle(x * w, y * h, w, h);
        }

        // Call Function doDraw
        internal void draw(Texture2D image, Vector2 pos)
        {                        
            // Uses the rectangle from the last setRectangle call, white tint, no rotation and
            // scale 1.
            doDraw(image, pos, _Rect, Color.White, 0, Vector2.Zero, 1);
        }

        // Call Function doDraw
        internal void draw(Texture2D image, Vector2 pos, Color c, float scale)
        {
            doDraw(image, pos, _Rect, c, 0, Vector2.Zero, scale);
        }

        // Call Function doDraw
        public void draw(string s, Vector2 pos)
        {
            doDraw(s, pos, Color.Black, 1);
        }

        // Call Function doDraw
        public void draw(string s, Vector2 pos, Color c, float scale)
        {
            doDraw(s, pos, c, scale);
        }

        // Draw Image
        private void doDraw(Texture2D image, Vector2 pos, Rectangle rect, Color c, float rot, Vector2 origin, float scale)
        {            
            // Both the position and the scale are multiplied by the game's scale factor, so
            // callers work in unscaled layout coordinates; at factor 2, position (100, 50) lands
            // at (200, 100).
            Vector2 scaledPos = new Vector2(pos.X * _G.getScale(), pos.Y * _G.getScale());
            _Batch.Draw(image, scaledPos, rect, c, rot, origin, scale * _G.getScale(), SpriteEffects.None, 0);
        }

        // Draw String
        private void doDraw(string s, Vector2 pos, Color c, float scale)
        {
            Vector2 scaledPos = new Vector2(pos.X * _G.getScale(), pos.Y * _G.getScale());
            // Text gets an extra 0.5 factor on top of the game scale, so a requested scale 0.65 at
            // game scale 2 draws the font at 0.65.
            _Batch.DrawString(_Font, s, scaledPos, c, 0, Vector2.Zero, scale * _G.getScale() * 0.5f, SpriteEffects.None, 0);
        }

        // Get Player Color
        public virtual Color getPlayerColor(int player)
        {
            // Bandit and nobody are checked first and never reach the team arithmetic below.
            if (player == (int)EConstant.bandit)
            {
                return Color.White;
            }
            if (player == (int)EConstant.nobody)
            {
                return new Color(48, 48, 48);
            }

            // Players are grouped six to a team: the team (player / 6) picks a pair of channel
            // values i and j, and player % 6 picks which channels get j. Teams past 3 keep the
            // defaults i = 0, j = 255.
            int team = player / 6;
            int i = 0, j = 255;
            if (team == 0)
            {
                i = 32;
                j = 255;
            }
            if (team == 1)
            {
                i = 96;
                j = 192;
            }
            if (team == 2)
            {
                i = 0;
                j = 96;
            }
            if (team == 3)
            {
                i = 160;
                j = 255;
            }

            // Example: player 7 is team 1 (i = 96, j = 192) with 7 % 6 = 1, giving Color(96, 192,
            // 96); player 24 is team 4 with defaults and 24 % 6 = 0, giving Color(0, 0, 255).
            if (player % 6 == 0)
            {
                return new Color(i, i, j);
            }
            if (player % 6 == 1)
            {
                return new Color(i, j, i);
            }
            if (player % 6 == 2)
            {
                return new Color(j, i, i);
            }
            if (player % 6 == 3)
            {
                return new Color(i, j, j);
            }
            if (player % 6 == 4)
            {
                return new Color(j, i, j);
            }
            if (player % 6 == 5)
            {
                return new Color(j, j, i);
            }
            // Reached only for negative player numbers other than the two special ones above,
            // where player % 6 is negative.
            return Color.LightGreen;
        }

        // Begin Batch
        internal void begin()
        {
            if (_First)
            {
                _First = false;
                // The graphics device is taken from the game at this point, on the first frame.
                _Batch = new SpriteBatch(_G.getGraphicDevice());
            }
            _Batch.Begin();
        }

        // End Batch
        internal void end()
        {
            _Batch.End();
        }

        // Get Treaty Color
        internal Color getTreatyColor(int treaty)
        {
            // Maps treaty -1 to gray, 0 to crimson and any other value to blue.
            if (treaty == -1)
            {
                return Color.Gray;
            }
            if (treaty == 0)
            {
                return Color.Crimson;
            }
            return Color.Blue;
        }

        // Draw Game
        internal virtual void drawGame()
        {
            drawMap();

            // The shadow strip is drawn after the map so it lies over the top of the map view.
            setRectangle(_Shadow);
            draw(_Shadow, new Vector2(0, 20));
        }

        // Draw Dialog
        public void drawDialog()
        {
            string s;
            Vector2 dialogPos = new Vector2(0, 150);
            
            // A current dialog index of -1 means no dialog is open, and nothing is drawn.
            if (_G.getText().getActual() != -1)
            {
                setRectangle(_Dialog);
                Color c = Color.White; 
                draw(_Dialog, dialogPos, c, 1.34f);

                int n = _G.getText().getActual();
                // Always draws six text lines, 20 units apart starting 30 below the box, whether
                // or not each line has text.
                for (int i = 0; i < 6; i++)
                {
                    s = _G.getText().getDialog(n, i);
                    draw(s, new Vector2(150, dialogPos.Y + 20 * i + 30), Color.Black, 0.65f);
                }
                

                // Only the Y member of the speaker point is used, as both the head sprite column
                // and the player index for name and color.
                int speaker = _G.getText().getSpeaker(n).Y;
                if (speaker != -1)
                {
                    // The head sheet is one row of eight portraits, and the speaker index picks
                    // the column.
                    setRectangle(_Head, speaker, 0, 8, 1);
                    draw(_Head, new Vector2(25, dialogPos.Y + 50), Color.White, 1);

                    s = _D.getName(speaker);
                    c = getPlayerColor(speaker);
                    // Speakers from 6 upward are colored as player speaker + 18; speaker 6 becomes
                    // player 24, which getPlayerColor returns as Color(0, 0, 255).
                    if (speaker >= 6)
                    {
                        c = getPlayerColor(speaker + 18);
                    }
                    draw(s, new Vector2(25, dialogPos.Y + 20), c, 0.5f);
                }

                // Flips the prompt icon between two sheet cells each time the integer part of the
                // game time changes parity.
                if ((int)_G.getTime() % 2 == 0)
                {
                    setRectangle(_Icon, 7, 1, 8, 8);
                }
                else
                {
                    setRectangle(_Icon, 7, 3, 8, 8);
                }
                draw(_Icon, new Vector2(750, dialogPos.Y + 160), Color.White, 1);
                
            }
        }

        // Draw Page Pause
        public void drawPagePause()
        {
            Text T = _G.getText();
            // Later checks override earlier ones: a loss beats a win, and any network game with
            // more than one player blanks the title.
            string s = T.getText(6);
            if (_G.getMenu().hasWin())
            {
                s = T.getText(111);
            }
            if (_G.getMenu().hasLost())
            {
                s = T.getText(112);
            }
            if (_G.getNetwork().getPlayerNb() > 1)
            {
                s = "";
            }

            draw(s, new Vector2(350, 100), Color.Black, 1.5f);

            // Outside a running game one HUD button is covered by a gray panel.
            if (!_G.getMenu().inGame())
            {
                setRectangle(_HUD[1], 0, 1, 1, 2);
                draw(_HUD[1], new Vector2(105, 510), Color.Gray, 0.7f);
            }

            if (_G.isTrial())
            {
                draw(T.getText(10), new Vector2(15, 515), Color.Black, 0.75f);
            }

            int playerNb = _G.getNetwork().getPlayerNb();
            if (_G.getNetwork().isServer() && playerNb > 1)
            {
                // The count shown excludes this server's own player, so 3 connected players shows
                // 2.
                playerNb--;
                draw(T.getText(122)+"  "+playerNb, new Vector2(405, 555), Color.Black, 0.5f);
                draw(T.getText(123), new Vector2(405, 565), Color.Black, 0.5f);
            }
        }

        // Draw Page
        public virtual void drawPage()
        {
            int page = _G.getMenu().getPage();

            // The top and bottom interface bars are drawn only in game, before the buttons, so
            // buttons appear over them.
            if (!_G.getMenu().inMenu())
            {
                setRectangle(_Inter);
                draw(_Inter, new Vector2(0, 470), Color.White, 1);
                draw(_Inter, new Vector2(0, -130), Color.White, 1);
            }

            drawButtons();

            if (page == 0)
            {
                drawPageWelcome();
            }
            else if (page == 1)
            {
                drawPageMain();
            }
            else if (page == 3)
            {
                drawPageOptions();
            }
            else if (page == 4)
            {
                drawPageCredits();
            }
            else if (page == 5)
            {
                drawPageMap();
            }
            else if (page == 6)
            {
                drawPagePlayer();
            }
            else if (page == (int)EMenu.score)
            {
                drawPageScore();
            }

            // Every page from 10 upward draws the in-game interface, and page 10 adds the pause
            // texts on top of it.
            if (page >= 10 )
            {
                drawInterface();
            }
            if (page == 10)
            {
                drawPagePause();
            }
        }

        protected virtual void drawPageScore()
        {
            Vector2 pos = new Vector2();
                       
            int us = _G.getNetwork().getUs();

            // The wood texture is drawn whole first, then its five horizontal strips are redrawn
            // 120 units apart with alternating tints to band the screen.
            setRectangle(_Back[3]);
            draw(_Back[3], new Vector2(), Color.White, 1.5f);
            setRectangle(_Back[3], 0, 1, 1, 5);
            draw(_Back[3], new Vector2(0,120), Color.LightGray, 1.5f);
            setRectangle(_Back[3], 0, 2, 1, 5);
            draw(_Back[3], new Vector2(0,240), Color.White, 1.5f);
            setRectangle(_Back[3], 0, 3, 1, 5);
            draw(_Back[3], new Vector2(0,360), Color.LightGray, 1.5f);
            setRectangle(_Back[3], 0, 4, 1, 5);
            draw(_Back[3], new Vector2(0, 480), Color.LightGray, 1.5f);

            // The AI sheet has nine columns, and each level steps three, so level 2 shows column
            // 6.
            int ai = _D.getAILevel() * 3;
            setRectangle(_AI, ai,0,9,1);
            draw(_AI, new Vector2(10, -10), Color.White, 1);

            // Shows the eight highest ranked players left to right, 80 units apart, skipping any
            // whose score is not positive.
            for (int Rank = 0; Rank < 8; Rank++)
            {
                int p = _D.getPlayer().getMorePowerfull(Rank);
                pos = new Vector2(160 + Rank * 80, 50);

                if (_D.getPlayer().getScore(p) > 0)
                {
                    setRectangle(_Pixel);
                    draw(_Pixel, new Vector2(pos.X, pos.Y - 30), getPlayerColor(p), 2);
                    int treaty = _D.getPlayer().getTreaty(us, p);
                    // The treaty icon column is 5 + treaty on row 2, so treaty -1 uses column 4
                    // and 0 uses column 5; treaty 2 draws no icon.
                    setRectangle(_Icon, 5 + treaty, 2, 8, 8);
                    if (treaty != 2)
                    {
                        draw(_Icon, new Vector2(pos.X, pos.Y - 30));
                    }
                    int score = _D.getPlayer().getScore(p);
                    draw("" + score, new Vector2(pos.X - 20, pos.Y + 25), Color.Black, 0.6f);
                }
            }

            // Rebuilds the power-history texture only while the mini-map flag is cleared; the same
            // flag and texture are shared with generateMiniMap.
            if (!_D.isMiniMapDone())
            {
                generateHistory();
            }
            setRectangle(_MiniMap);
            draw(_MiniMap, new Vector2(20, 385), Color.White, 0.95f);
        }

        private void generateHistory()
        {
            if (_MiniMap != null)
            {
                _MiniMap.Dispose();
            }
            _MiniMap = new Texture2D(_G.getGraphicDevice(), 800, 200);

            Color[] data = new Color[800 * 200];

            // Builds an 800×200 image where each column is a point in time and each row a slice of
            // total power; the index x + y * 800 lays rows out one after another as SetData
            // expects.
            for (int x = 0; x < 800; x++)
            {
                for (int y = 0; y < 200; y++)
                {
                    data[x + y * 800] = getHistoryColor(x, y);
                }
            }
            _MiniMap.SetData(data);

            // Marks the shared texture as built, so later frames reuse it until _D clears the
            // flag.
            _D.miniMapDone();
        }

        private Color getHistoryColor(int time, int power)
        {
            // Stretches the turns played over the 800 columns; with 400 turns, xScale is 2 and
            // column 799 reads turn 399. At turn 0 every column reads turn 0.
            int turn = _D.getTurn();
            if (turn == 0)
            {
                time = 0;
            }
            else
            {
                float xScale = 800f / turn;
                time = (int)(time / xScale);
            }

            int totalPower = 0;
            // Sums the recorded power of all 26 player slots at that time so each player's share
            // can be scaled to the 200 rows.
            for (int p = 0; p < 26; p++)
            {
                totalPower += _D.getPlayer().getHistory(p, time);
            }

            float wScale = 200f / totalPower;

            totalPower = 0;
            int who = 0;
            for (int p = 0; p < 26; p++)
            {
                int w = _D.getPlayer().getHistory(p, time);
                // Players are stacked in index order and the row falls in the band [sum before,
                // sum after] × wScale; both ends are inclusive, so on a shared border the later
                // player wins. With powers 30 and 10, wScale is 5, the bands are 0–150 and
                // 150–200, and row 150 goes to the second player.
                if (power >= totalPower * wScale && power <= (totalPower + w) * wScale)
                {
                    who = p;
                }
                totalPower += w;
            }

            // Rows that match no band keep player 0's color.
            return getPlayerColor(who);
        }

        // Draw Back
        public virtual void drawBack()
        {
            int page = _G.getMenu().getPage();

            // In game only the wood texture is drawn as the background, scaled 1.5, and the menu
            // layers below are skipped.
            if (!_G.getMenu().inMenu())
            {
                setRectangle(_Back[3]);
                draw(_Back[3], new Vector2(0, 0), Color.White, 1.5f);
                return;
            }

            setRectangle(_Back[1]);
            draw(_Back[1], Vector2.Zero, Color.White, 1);

            if (_G.isTrial())
            {
                // The demo and title overlays reuse the source rectangle set for _Back[1].
                draw(_Back[4], Vector2.Zero, Color.White, 1);
            }

            // The title overlay appears only on menu pages below 5.
            if (page < 5)
            {
                draw(_Back[2], Vector2.Zero, Color.White, 1);
            }
      
        }

        // Draw Page Main
        private void drawPageMain()
        {
            string s = _G.getText().getText(20);
            draw(s, new Vector2(365, 290), Color.Black, 0.75f);
        }

        // Draw Page Credits
        private void drawPageCredits()
        {
            Text T = _G.getText();
            Vector2 pos = new Vector2(220, 200);
            setRectangle(_HUD[0], 0, 0, 1, 2);
            draw(_HUD[0], pos, Color.White, 1.5f);
            draw(T.getText(103), new Vector2(pos.X+50, pos.Y + 15), Color.Black, 0.75f);
            draw("Dana Whitfield", new Vector2(pos.X + 90, pos.Y + 40), Color.Black, 0.75f);
                       
            pos = new Vector2(20, 300);
            draw(_HUD[0], pos, Color.White, 1.5f);
            draw(T.getText(104), new Vector2(pos.X+125, pos.Y + 15), Color.Black, 0.75f);
            draw("Robin", new Vector2(pos.X + 150, pos.Y + 40), Color.Black, 0.7f);            
            
            pos = new Vector2(420, 300);
            draw(_HUD[0], pos, Color.White, 1.5f);
            draw(T.getText(107), new Vector2(pos.X + 125, pos.Y + 15), Color.Black, 0.75f);
            draw("Casey Larkin", new Vector2(pos.X + 110, pos.Y + 40), Color.Black, 0.75f);
              
            pos = new Vector2(220, 400);
            draw(_HUD[0], pos, Color.White, 1.5f);
            draw(T.getText(105), new Vector2(pos.X+125, pos.Y + 15), Color.Black, 0.75f);
            draw("Sam Rivers (music.example)", new Vector2(pos.X+10, pos.Y + 40), Color.Black, 0.75f);         
            
            pos = new Vector2(220, 500);
            draw(_HUD[0], pos, Color.White, 1.5f);
            draw(T.getText(106), new Vector2(pos.X + 125, pos.Y + 15), Color.Black, 0.75f);
            draw("social.example/ExampleGame", new Vector2(pos.X + 30, pos.Y + 40), Color.Black, 0.75f);
        }

        // Draw Page Options
        private void drawPageOptions()
        {
            // Draw Volume
            for (int i = 0; i < 6; i++)
            {
                // The volume sheet is six columns by two rows, and bar i uses column i of the top
                // row.
                setRectangle(_Volume, i, 0, 6, 2);

                // Bar i is lit while volume / 2 ≥ i, so volume 7 lights bars 0 to 3 and volume 0
                // still lights bar 0.
                if (_G.getAudio().getMusicVolume() / 2 >= i)
                {
                    Vector2 pos = new Vector2(100, 450);
                    draw(_Volume, new Vector2(pos.X + 145 + i * 13, pos.Y + 12), Color.LightGray, 1);
                }
                if (_G.getAudio().getSoundVolume() / 2 >= i)
                {
                    Vector2 pos = new Vector2(400, 450);
                    draw(_Volume, new Vector2(pos.X + 145 + i * 13, pos.Y + 12), Color.LightGray, 1);
                }
            }

            if (!_G.isFullScreen())
            {
                draw(_G.getText().getText(12), new Vector2(145, 260));
            }
            else
            {
                draw(_G.getText().getText(13), new Vector2(145, 260));
            }

            draw(": " + _G.getResolution().X, new Vector2(565, 260));
        }

        // Draw Page Map
        private void drawPageMap()
        {
            string s;

            // The size and player-count labels are shown only for game kind 3 and not on a network
            // client.
            if (_D.getGameKind() == 3 && !_G.getNetwork().isClient())
            {
                s = _G.getText().getText(16);
                draw(s, new Vector2(260, 18), Color.Black, 1.5f);
                draw(":  " + _D.getPlayer().getNb(), new Vector2(300, 20), Color.Black, 1);

                draw(":" + _D.getMap().getSize().X, new Vector2(460, 20), Color.Black, 1);

                for (int i = 0; i < 8; i++)
                {
                    s = _G.getText().getText(95 + i);
                    draw(s, new Vector2(60, 45 + i * 65), Color.Black, 0.75f);
                }
            }


            if (_D.getGameKind() < 3)
            {
                for (int i = 0; i < 8; i++)
                {
                    int kind = _D.getGameKind();
                    // Campaign entries past the progress stored for this game kind are covered by
                    // a gray panel; with progress 2, entries 0 to 2 show their number and 3 to 7
                    // are covered.
                    if (_G.getMenu().getCampaign(kind) < i)
                    {
                        setRectangle(_HUD[1], 0, 0, 1, 2);
                        draw(_HUD[1], new Vector2(50, 30 + i * 65), Color.Gray, 1);
                    }
                    else
                    {
                        draw("" + i, new Vector2(105, 40 + i * 65), Color.Black, 1);
                    }
                }
            }

            if (!_D.isPlayable())
            {
                setRectangle(_HUD[1], 0, 0, 1, 2);
                draw(_HUD[1], new Vector2(530, 10), Color.Gray, 1);
                draw(_G.getText().getText(113), new Vector2(560, 20), Color.Black, 0.6f);
                draw(_G.getText().getText(114), new Vector2(545, 40), Color.Black, 0.6f);
            }

            if (_G.isTrial())
            {
                s = "(" + _G.getText().getText(113) + ")";
                draw(s, new Vector2(85, 328), Color.Black, 0.5f);
                draw(s, new Vector2(85, 393), Color.Black, 0.5f);
                draw(s, new Vector2(85, 458), Color.Black, 0.5f);
                draw(s, new Vector2(85, 523), Color.Black, 0.5f);
                if (_D.getGameKind() == 3 && _D.getMap().getSize().X > 24)
                {
                    draw(s, new Vector2(415, 50), Color.Black, 0.5f);
                }
            }

            // The top-left ninth of the wood texture, scaled 2.5, forms a frame drawn 9 units
            // outside the 480-unit map preview.
            setRectangle(_Back[3], 0, 0, 3, 3);
            Vector2 pos = new Vector2(270, 98);
            draw(_Back[3], new Vector2(pos.X - 9, pos.Y - 9), Color.White, 2.5f);
            drawMiniMap(pos, 480);
        }

        // Draw Interface
        protected virtual void drawInterface()
        {
            setRectangle(_Icon, 2, 2, 8, 8);
            draw(_Icon, new Vector2(781, 2),Color.White, 0.5f);
            drawScore();
            drawMiniMap(_G.getMiniMapPos(), 120);
            drawZoom();
        }

        // Draw Zoom
        private void drawZoom()
        {
            setRectangle(_Zoom);
            draw(_Zoom, new Vector2(650, 475), Color.White, 0.95f);

            // The marker height follows log10 of the zoom: zoom 1 gives y = 0.65 and a marker at
            // 523, and zoom 0.1 gives y = -0.35 and a marker at 623.
            double y = Math.Log10(_G.getZoom())+0.65f;
            setRectangle(_Pixel);
            draw(_Pixel, new Vector2(651, (float)(588 - y*100)), Color.Gray, 0.75f);
        }

        // Draw Score
        private void drawScore()
        {
            int us = _G.getNetwork().getUs();
            int playerNb = _D.getPlayer().getNb();
            Color playerColor;
            Point pos = new Point(575, 475);

            // Lists the top eight players in rows 15 units apart, each with a color swatch and
            // score; the crimson treaty icon appears only for treaty 0, and an icon left of the
            // row marks a playing network participant.
            for (int Rank = 0; Rank < 8; Rank++)
            {
                int p = _D.getPlayer().getMorePowerfull(Rank);
                int score = _D.getPlayer().getScore(p);
                if (score > 0)
                {                 
                    playerColor = getPlayerColor(p);
                    setRectangle(_Pixel);
                    draw(_Pixel, new Vector2(pos.X, pos.Y + 3 + 15 * Rank), playerColor, 0.84f);

                    draw("" + score, new Vector2(pos.X + 15, pos.Y + 15 * Rank), Color.White, 0.5f);

                    int treaty = _D.getPlayer().getTreaty(us, p);
                    if (treaty == 0)
                    {
                        setRectangle(_Icon, 5 + treaty, 2, 8, 8);
                        draw(_Icon, new Vector2(pos.X, pos.Y + 3 + 15 * Rank), Color.White, 0.4f);
                    }

                    if (_G.getNetwork().isPlaying(p))
                    {
                        setRectangle(_Icon, 0, 0, 8, 8);
                        draw(_Icon, new Vector2(pos.X - 15, pos.Y + 3 + 15 * Rank), Color.White, 0.4f);
                    }
                }
            }
        }

        // Draw MiniMap
        public virtual void drawMiniMap(Vector2 pos, int miniSize)
        {
            Point sizeMap = _D.getMap().getSize();
            float zoom = _G.getZoom();
            // The texture is 128 texels square in menus; in game it matches the map width, doubled
            // below 32, so a width of 24 gives 48 texels, drawn at 120 / 48 = 2.5 to fill the
            // mini-map area.
            int size = 128;

            if (!_G.getMenu().inMenu())
            {
                size = sizeMap.X;

                if (size < 32)
                {
                    size *= 2;
                }
            }

            if (!_D.isMiniMapDone())
            {
                generateMiniMap(size);
            }

            setRectangle(_Pixel);
            // A tan pixel scaled by miniSize / 16 is drawn under the map as its backdrop.
            draw(_Pixel, pos, Color.Tan, miniSize / 16f);
            setRectangle(_MiniMap);
            draw(_MiniMap, pos, Color.White, miniSize / (float)size);
        }

        // Generate Mini Map
        public void generateMiniMap(int miniSize)
        {   
            if (_MiniMap != null)
            {
                _MiniMap.Dispose();
            }
            _MiniMap = new Texture2D(_G.getGraphicDevice(), miniSize, miniSize);

            Map map = _D.getMap();
            Color[] data = new Color[miniSize * miniSize];

            // Converts texels to map cells using the map width for both axes, so the texture is
            // square; width 24 with 48 texels gives scale 0.5, and texel 47 reads cell 23.
            float scale = map.getSize().X / (float)miniSize;
            Point startMap, endMap;
            startMap = _G.getWindow().getStartCase();
            endMap = _G.getWindow().getEndCase();
            // The view rectangle is doubled to texel units when the map width is under 32, as
            // drawMiniMap doubles the texture size then.
            if (map.getSize().X < 32)
            {
                startMap = new Point(startMap.X * 2, startMap.Y * 2);
                endMap = new Point(endMap.X * 2, endMap.Y * 2);
            }
            

            for (int x = 0; x < miniSize; x++)
            {
                for (int y = 0; y < miniSize; y++)
                {
                    Point pos = new Point((int)(x * scale), (int)(y * scale));
                    data[x + y * miniSize] = getMiniMapColor(pos);

                    // In game, the visible window is outlined in black: its left and right columns
                    // between its top and bottom rows, and its top and bottom rows between its
                    // left and right columns.
                    if (!_G.getMenu().inMenu())
                    {
                        if (y >= startMap.Y && y <= endMap.Y)
                        {
                            // When the window runs past the left or right edge, the side is drawn
                            // on the first or last texel column instead, so the outline stays on
                            // the texture.
                            if (x == startMap.X || x == endMap.X || (x == 0 && x > startMap.X) || (x == miniSize-1 && x < endMap.X))
                            {
                                data[x + y * miniSize] = Color.Black;
                            }
                        }
                        if (x >= startMap.X && x <= endMap.X)
                        {
                            if (y == startMap.Y || y == endMap.Y || (y == 0&&y>startMap.Y) || (y == miniSize - 1 && y < endMap.Y))
                            {
                                data[x + y * miniSize] = Color.Black;
                            }
                        }
                    }
                }
            }

            _MiniMap.SetData(data);
            // Marks the shared texture as built, so drawMiniMap reuses it until _D clears the
            // flag.
            _D.miniMapDone();
        }

        // Get MiniMap Color
        protected virtual Color getMiniMapColor(Point pos)
        {
            // Sea is checked first and wins over ownership and decoration.
            if (_D.getMap().getGround(pos) == Ground.Sea)
            {
                return Color.DarkBlue;
            }
            
            if (!_G.getMenu().inMenu())
            {
                // In game, owned cells take the owner's player color; unowned land falls through
                // to light green.
                int p = _D.getMap().getOwner(pos);
                if (p != (int)EPlayer.nobody)
                {
                    return getPlayerColor(p);
                }
            }
            else
            {
                // In menus, decoration values 1 to 3 get their own colors, and other values fall
                // through to light green.
                if (_D.getMap().getDeco(pos) == 1) return Color.DarkOliveGreen;
                if (_D.getMap().getDeco(pos) == 2) return Color.DimGray;
                if (_D.getMap().getDeco(pos) == 3) return Color.SaddleBrown;
            }

            return Color.LightGreen;
        }

        // Draw Page Player
        private void drawPagePlayer()
        {
            Text T = _G.getText();
            // On a network client gray panels cover the setting buttons, as they do for each
            // player row below.
            if (_G.getNetwork().isClient())
            {
                setRectangle(_HUD[1], 0, 0, 1, 2);
                draw(_HUD[1], new Vector2(530, 10), Color.Gray, 1);
                draw(_HUD[1], new Vector2(115, 10), Color.Gray, 1);                
            }

            // Shows the AI level as a picture from the nine-column sheet and as its text label,
            // whose text index is offset by the level.
            int ai = _D.getAILevel() * 3;
            setRectangle(_AI, ai,0,9,1);
            draw(_AI, new Vector2(185, 15), Color.White, 0.3f);
            draw(T.getText(119+ _D.getAILevel()), new Vector2(180, 48), Color.Black, 0.5f);

            draw(T.getText(117), new Vector2(350, 20), Color.White, 1);
            draw(T.getText(118), new Vector2(200, 500), Color.White, 1);

            draw(T.getText(25), new Vector2(190, 95), Color.White, 0.75f);
            draw(T.getText(14), new Vector2(330, 95), Color.White, 0.75f);

            
            // Draws six rows 60 units apart, one per player position within a team, with the team
            // setting for that player.
            for (int p = 0; p < 6; p++)
            {
                Vector2 pos = new Vector2(50, p * 60 + 125);
                if (p < _D.getPlayer().getNb())
                {
                    if (_G.getNetwork().isClient())
                    {
                        setRectangle(_HUD[1], 0, 0, 1, 2);
                        draw(_HUD[1], new Vector2(150, 125 + p * 60), Color.Gray, 1);
                    }
                    // The stored team is shifted by one for display, so a stored -1 becomes 0 and
                    // shows the no-team text instead of a number.
                    int team = _D.getPlayer().getTeam(p) + 1;
                    if (team != 0)
                    {
                        draw("     "+team, new Vector2(pos.X + 128, pos.Y + 9), Color.Black, 0.75f);
                    }
                    else
                    {
                        draw(T.getText(94) + " " + T.getText(25), new Vector2(pos.X+110, pos.Y+9), Color.Black, 0.75f);
                    }                    
                }

                for (int column = 0; column < 4; column++)
                {
                    // Row p holds players p, p + 6, p + 12 and p + 18, so one row shares the same
                    // hue from getPlayerColor and each column is one team's shade.
                    int player = column * 6 + p;
                    if (player < _D.getPlayer().getNb())
                    {
                        Vector2 pos2 = new Vector2(pos.X+100 + column * 50, p * 60 + 125);
                        setRectangle(_HUD[2], 0, 0, 1, 2);
                        draw(_HUD[2], new Vector2(pos2.X + 176, pos2.Y + 6), Color.White, 0.75f);

                        setRectangle(_Pixel);
                        draw(_Pixel, new Vector2(pos2.X + 180, pos2.Y + 10), getPlayerColor(player), 2.5f);
                        
                        if (_G.getNetwork().isPlaying(player))
                        {
                            setRectangle(_Icon, 0, 0, 8, 8);
                            draw(_Icon, new Vector2(pos2.X + 180, pos2.Y + 10), Color.White, 1.25f);
                            // A second, smaller icon marks the local player among the playing
                            // ones.
                            if (player == _G.getNetwork().getUs())
                            {
                                setRectangle(_Icon, 5, 0, 8, 8);
                                draw(_Icon, new Vector2(pos2.X + 189, pos2.Y + 0), Color.White, 0.75f);
                            }
                        }
                    }
                }
            }
        }

        // Draw Page Welcome
        internal void drawPageWelcome()
        {
            setRectangle(_Back[0]);
            draw(_Back[0], new Vector2());

            // The icon flips between two sheet cells each time the integer part of the game time
            // changes parity.
            if ((int)_G.getTime() % 2 == 0)
            {
                setRectangle(_Icon, 6, 1, 8, 8);
            }
            else
            {
                setRectangle(_Icon, 7, 3, 8, 8);
            }
            draw(_Icon, new Vector2(375, 410));

        }

        // Draw Button
        private void drawButtons()
        {
            Menu M = _G.getMenu();
            int page = M.getPage();
            int nb = M.getButtonNb();

            // On page 6 the button count follows the player count: players plus three, capped at 9
            // from 7 players upward.
            if (page == 6)
            {
                if (_D.getPlayer().getNb() < 7)
                {
                    nb = _D.getPlayer().getNb() + 3;
                }
                else
                {
                    nb = 9;
                }
            }

            // Page 5 hides its last two buttons unless the game kind is 3.
            if (page == 5 && _D.getGameKind() != 3)
            {
                nb -= 2;
            }

            for (int i = 0; i < nb; i++)
            {
                Vector2 pos = M.getButtonPos(i);
                float scale = M.getButtonScale(i);
                Texture2D image = _HUD[M.getButtonKind(i)];
                // The selected button uses the top half of its panel texture and all others the
                // bottom half.
                if (M.getButton() == i)
                {
                    setRectangle(image, 0, 0, 1, 2);
                }
                else
                {
                    setRectangle(image, 0, 1, 1, 2);
                }
                draw(image, pos, Color.White, scale);
                string s = M.getButtonText(i);
                // The label is offset 10 units scaled with the button and drawn at the button's
                // scale.
                draw(s, new Vector2(pos.X + 10 * scale, pos.Y + 10 * scale), Color.Black, scale);
            }
        }

        // Draw Map
        internal virtual void drawMap()
        {
            Vector2 mapBlock = _D.getCaseSize();
            Rectangle gameBlock = _G.getGameArea();
            Point startPos, endPos;
            Vector2 startMap, screenPos=new Vector2();
            startPos = _G.getWindow().getStartCase();
            endPos = _G.getWindow().getEndCase() ;
            startMap = _G.getWindow().getStart();

            // Two full passes: all ground in step 0, then all decorations in step 1, so tall
            // decorations overlap ground of neighbouring cells instead of being covered by it.
            for (int step = 0; step < 2; step++)
            {
                if (step == 0)
                {
                    // Set once for the ground pass; drawGround does not change it, so every ground
                    // and fog texture draws with _Ground[0]'s rectangle.
                    setRectangle(_Ground[0]);
                }

                // The end cell is exclusive here, while the mini-map outline treats it as
                // inclusive.
                for (int Y = startPos.Y; Y < endPos.Y; Y++)
                {
                    for (int X = startPos.X; X < endPos.X; X++)
                    {
                        Point pos = new Point(X, Y);
                        if (_D.getMap().inBorder(pos))
                        {
                            Vector2 Bonus = new Vector2();
                            // Even rows shift right by half a cell, giving a staggered grid.
                            if (Y % 2 == 0)
                            {
                                Bonus = new Vector2(mapBlock.X / 2, 0);
                            }

                            // Example: cell size (64, 32), game area at (0, 20), view start (100,
                            // 50), cell (3, 4) on an even row gives screen (0 + 192 - 100 + 32, 20
                            // + 128 - 50) = (124, 98).
                            screenPos = new Vector2(gameBlock.X + X * mapBlock.X - startMap.X + Bonus.X, 
                                gameBlock.Y + Y * mapBlock.Y - startMap.Y);
                            if (step == 0)
                            {
                                drawGround(screenPos, pos);
                            }
                            if (step == 1)
                            {
                                drawDeco(screenPos, pos);
                            }
                        }
                    }
                }
            }
        }

        // Draw Ground
        protected virtual void drawGround(Vector2 screenPos, Point pos)
        {
            Map map = _D.getMap();
            int ground = map.getGround(pos);
            // A ground value of -1 draws nothing, including no fog.
            if (ground != -1)
            {
                int owner = map.getOwner(pos);

                Color tint = Color.White;
                // Only ground type 1 is tinted with its owner's color, and only while fog is below
                // 2.
                if (ground == 1 && _D.getMap().getFog(pos) < 2)
                {
                    tint = getPlayerColor(owner);
                }
                draw(_Ground[ground], screenPos, tint, _G.getZoom());

                // Fog level 1 adds a gray overlay, and level 2 a darker one, both using the third
                // ground texture.
                if (_D.getMap().getFog(pos) == 1)
                {
                    draw(_Ground[2], screenPos, Color.Gray, _G.getZoom());
                }
                if (_D.getMap().getFog(pos) == 2)
                {
                    draw(_Ground[2], screenPos, Color.DimGray, _G.getZoom());
                }
            }
        }

        // Draw Deco World
        protected virtual void drawDeco(Vector2 screenPos, Point pos)
        {
            Vector2 sizeBlock = _D.getCaseSize();
            Map map = _D.getMap();
            int deco = map.getDeco(pos);
            if (deco != (int)EDeco.NOTHING)
            {
                // The decoration is inset an eighth of a cell and raised by a full cell height, so
                // it stands above its cell.
                Vector2 decoPos = new Vector2(screenPos.X + sizeBlock.X / 8f, screenPos.Y + sizeBlock.Y / 8f - sizeBlock.Y);
                // The decoration sheet is 4 columns by 5 rows, indexed left to right; decoration 6
                // is column 2, row 1.
                setRectangle(_Deco, deco % 4, deco / 4, 4, 5);
                // Decorations are drawn at 0.375 of the current zoom.
                draw(_Deco, decoPos, Color.White, _G.getZoom() * 0.75f * 0.5f);
            }
        }

        // Draw Cursor
        internal void drawCursor()
        {
            Point pos = _G.getUI().getCursor();
            int icon = _D.getCursorType();

            // The cursor sheet is 4 columns by 2 rows: row 0 is drawn untinted, and row 1 on top
            // of it tinted with the local player's color.
            setRectangle(_Cursor, icon, 0, 4, 2);
            draw(_Cursor, new Vector2(pos.X, pos.Y));
            
            setRectangle(_Cursor, icon, 1, 4, 2);
            int player = _G.getNetwork().getUs();
            draw(_Cursor, new Vector2(pos.X, pos.Y), getPlayerColor(player), 1);
        }
    }
}
