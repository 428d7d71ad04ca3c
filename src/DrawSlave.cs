/*
 * Loads the game's textures and font, then acts as a thin drawing layer over a SpriteBatch.
 * Drawing is stateful: setRectangle or setIconRectangle stores a source rectangle in a shared
 * field, and both texture draw overloads reuse it until another set call replaces it. begin must
 * run before any draw because it stores the batch the draw methods use, and end closes it. The
 * class also maps camp numbers, relations and HUD type codes to colors and textures.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Diplomatie
{
    class DrawSlave
    {
        private Game1 G;
        private Data D;
        private WindowManager WM;
        /// <summary>
        /// Field initializers run before the constructor body, so the first dimension of IGround is
        /// 3 here; Load expects a matching "ground/groundIJ" asset for each index pair.
        /// </summary>
        public int groundNb = 3;
        private SpriteBatch batch;
        public Texture2D[] IBack;
        public Texture2D[] IHUD;
        public Texture2D[,] IGround;
        public Texture2D[] IBorder;
        public Texture2D IBuilding;
        public Texture2D IIcon;
        public Texture2D IDialogue;
        public Texture2D IInter;
        public Texture2D ICharac;
        public Texture2D IShadow;
        public Texture2D IPixel;
        /// <summary>
        /// Size of one cell in the icon sheet, which Load treats as an 8 by 8 grid: a 256x256 sheet
        /// gives 32x32 cells.
        /// </summary>
        public Microsoft.Xna.Framework.Point iconRect;
        public Texture2D[] ICountry;
        public Texture2D[] ILevel;
        public Texture2D[] ICursor;
        public Texture2D IRelation;
        public Texture2D IKingdom;
        private SpriteFont font;
        /// <summary>
        /// Shared source rectangle; draws never reset it, so a stale rectangle carries over to the
        /// next texture draw.
        /// </summary>
        Rectangle rect;

        public DrawSlave(Game1 G, Data D)
        {
            this.G = G;
            this.D = D;
            this.WM = D.getWindowManager();
            IBack = new Texture2D[4];
            IHUD = new Texture2D[8];
            IGround = new Texture2D[groundNb, 3];
            IBorder = new Texture2D[D.dirNb];
            ICountry = new Texture2D[2];
            ILevel = new Texture2D[6];
            ICursor = new Texture2D[6];
        }

        public void Load(Microsoft.Xna.Framework.Content.ContentManager content)
        {
            IBack[0] = content.Load<Texture2D>("HUD/back/donkey2");
            // The demo flag only changes which image fills slot 1.
            if(!G.demo)
                IBack[1] = content.Load<Texture2D>("HUD/back/back");
            else IBack[1] = content.Load<Texture2D>("HUD/back/backDemo");
            IBack[2] = content.Load<Texture2D>("HUD/back/back2");
            IBack[3] = content.Load<Texture2D>("HUD/back/wood");
            IHUD[0] = content.Load<Texture2D>("HUD/4x1");
            IHUD[1] = content.Load<Texture2D>("HUD/2x1");
            IHUD[2] = content.Load<Texture2D>("HUD/1x1");
            IHUD[3] = content.Load<Texture2D>("HUD/1x2");
            IHUD[4] = content.Load<Texture2D>("HUD/1x4");
            IHUD[5] = content.Load<Texture2D>("HUD/4c1");
            IHUD[6] = content.Load<Texture2D>("HUD/2c1");
            IHUD[7] = content.Load<Texture2D>("HUD/1c1");
            ICharac = content.Load<Texture2D>("HUD/charac");
            IShadow = content.Load<Texture2D>("HUD/shadow");
            IRelation = content.Load<Texture2D>("HUD/relation");
            IKingdom = content.Load<Texture2D>("HUD/kingdom");

            font = content.Load<SpriteFont>("font");
            for (int i = 0; i < 4; i++)
                ICursor[i] = content.Load<Texture2D>("HUD/cursor"+i);
            // Asset names join both indices as digits, so i=2, j=1 loads "ground/ground21".
            for (int i = 0; i < groundNb; i++)
                for (int j = 0; j < 3; j++)
                    IGround[i, j] = content.Load<Texture2D>("ground/ground" + i + j);
            for (int i = 0; i < D.dirNb; i++)
                IBorder[i] = content.Load<Texture2D>("ground/border" + i);
            IIcon = content.Load<Texture2D>("HUD/Icon");
            // This needs IIcon already loaded, so it must stay after the line above.
            iconRect = new Point(IIcon.Width / 8, IIcon.Height / 8);
            IBuilding = content.Load<Texture2D>("ground/building");
            IInter = content.Load<Texture2D>("HUD/inter");
            IPixel = content.Load<Texture2D>("HUD/pixel");
            IDialogue = content.Load<Texture2D>("HUD/dialogue");
            for (int i = 0; i < 2; i++)
                ICountry[i] = content.Load<Texture2D>("HUD/langage/country" + i);
            for (int i = 0; i < 6; i++)
                ILevel[i] = content.Load<Texture2D>("HUD/level" + i);
        }

        public void setRectangle(Texture2D image)
        {
            rect = new Rectangle(0, 0, image.Width, image.Height);
        }

        /// <summary>
        /// Cuts the image into a maxX by maxY grid and selects cell (x, y). For a 400x200 image
        /// with maxX=4, maxY=2, x=3, y=1: w=100, h=100, rect=(300,100,100,100). Integer division
        /// drops leftover pixels, and a zero maxX or maxY throws DivideByZeroException.
        /// </summary>
        public void setRectangle(Texture2D image, int x, int y, int maxX, int maxY)
        {
            int w = image.Width / maxX;
            int h = image.Height / maxY;
            rect = new Rectangle(x * w, y * h, w, h);
        }

        internal void draw(Texture2D image, Vector2 pos)
        {
            batch.Draw(image, pos,rect,Color.White);
        }
        public void draw(String s, Vector2 pos)
        {
            batch.DrawString(font,s,pos,Color.Black);
        }
        /// <summary>
        /// With the origin at Vector2.Zero, rotation and scaling pivot on the top-left corner at
        /// pos; layer depth is fixed at 0.
        /// </summary>
        internal void draw(Texture2D image, Vector2 pos, Color c, float scale, float rot)
        {
            batch.Draw(image, pos, rect, c, rot, Vector2.Zero, scale, SpriteEffects.None, 0);
        }
        public void draw(String s, Vector2 pos, Color c, float scale, float rot)
        {
            batch.DrawString(font, s, pos, c, rot, Vector2.Zero, scale, SpriteEffects.None, 0);
        }

        /// <summary>
        /// Needs Load to have set iconRect: with 32x32 cells, (2, 3) selects (64, 96, 32, 32).
        /// </summary>
        public void setIconRectangle(int x, int y)
        {
            rect = new Rectangle(x * iconRect.X, y * iconRect.Y, iconRect.X, iconRect.Y);
        }

        public Color getCampColor(int camp)
        {
            // Values of 8 and above wrap, so 9 gives Blue; C# keeps the sign of a negative
            // remainder, so -1 stays -1 and ends on Black.
            camp %= 8;
            if (camp == 0)
                return Color.Green;
            if (camp == 1)
                return Color.Blue;
            if (camp == 2)
                return Color.Red;
            if (camp == 3)
                return Color.Yellow;
            if (camp == 4)
                return Color.Cyan;
            if (camp == 5)
                return Color.Magenta;
            if (camp == 6)
                return Color.White;
            return Color.Black;
        }

        /// <summary>
        /// Codes 0-4 give IHUD[0..4], 5-6 give the country images, 7-12 give ILevel[0..5] and 13-15
        /// give IHUD[5..7] (14 gives IHUD[6]); anything higher gives the pixel. A negative code
        /// reaches IHUD with a negative index and throws.
        /// </summary>
        internal Texture2D getHUDPicture(int _type)
        {
            if(_type<5)
                return IHUD[_type];
            if (_type < 7)
                return ICountry[_type - 5];
            if (_type < 13)
                return ILevel[_type - 7];
            if (_type < 16)
                return IHUD[_type - 13 +5];
            return IPixel;
        }

        internal void begin(SpriteBatch _batch)
        {
            batch = _batch;
            // Immediate mode sends each sprite to the GPU as it is drawn, in call order.
            batch.Begin(SpriteSortMode.Immediate, BlendState.AlphaBlend);
        }

        internal void end(SpriteBatch batch)
        {
            // This ends the batch passed as the argument, not the stored field.
            batch.End();
        }

        internal Color getPacteColor(int camp1, int camp2)
        {
            // A camp of -1 gets its own color before the relation lookup; otherwise a positive
            // relation gives Blue and zero or below gives Crimson.
            if (camp1 == -1 || camp2 == -1)
                return Color.DarkGoldenrod;
            int type = D.getTown().getRelation(camp1, camp2);
            if (type <= 0)
                return Color.Crimson;
            return Color.Blue;
        }
    }
}
