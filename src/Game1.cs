using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Diplomatie
{
    public class SaveMap
    {
        public int mapSize;
        public int[] ground, deco;
    }
    public class Game1 : Microsoft.Xna.Framework.Game
    {
        //classe mère du projet, c'est par lui que toutes les différentes parties
        //du jeu communiquent entre elles
        //sert aussi à stocker les variables globales du jeu

        /**VARIABLES**/
        private Data D;//elle même 
        private DataDraw DDraw;//permet de dessiner certaines parties du jeu

        private GameControl GControl;//gère les actions des joueurs et la souris 
        private SaveManager SM;//gère la sauvegarde des variables + ouvre les sauvegardes de campagne

        private Menu M; //gère tout ce qui est relié au menu
        private Network net; //gère les connections réseaux

        private GraphicsDeviceManager GManager; //interface de ressource graphique

        private SpriteBatch batch;//dessine certains trucs à l'écran

        private float elapsedTime; //permet de cadencer le jeu, de le ralentir/accélérer
        public string gameName = "Little Kingdom";
        private int timer = 16;//cadence du jeu, ICI: 60hz
        public int slow = 0;//compteur interne du jeu, utilisé pour toutes les parties
        public float secondes = 0;//secondes elapsed depuis lancement du jeu


        public int langage=0;//usa ou france ou eng
        public bool pause = false; //pause le jeu
        public bool inMenu = true;//met le jeu en game ou en menu
        public Rectangle screenSize; //taille de l'écran
        public float masterScale = 1;//échelle du jeu: x0.5,1,x2
        public Point mapSize;//taille de la map
        public Vector2 caseSize;//taille d'une case à l'écran

        public Point world=new Point(0,0);//position de la map
        public Vector2 miniMapPos = new Vector2(5, 5);
        public bool generateMap=false;//permet de lancer la gen procédurale

        public int multi = 3;//type partie: solo, host ou client (init 3 ici)
        public int worldType = 7;//4v4 coté à coté pr le solo
        public int campaign = 0;//dernier tuto terminé du solo

        public bool demo = true;//si on doit afficher la popup des touches

        public Game1()
        {
            GManager = new GraphicsDeviceManager(this);
            //on définir la taille de fenètre de base à 800*600
            screenSize = new Rectangle(0,0,800,600);
            GManager.PreferredBackBufferWidth = screenSize.Width;
            GManager.PreferredBackBufferHeight = screenSize.Height;
            GManager.IsFullScreen = true;
            GManager.ApplyChanges();
            GManager.GraphicsDevice.Viewport = new Viewport(screenSize);

            Content.RootDirectory = "Content";
            Window.Title = gameName;
        }

        internal void FirstInit()
        {
            //initialise D,DDraw,M,GControl,SM,net
            mapSize = new Point(64,64);
            setCaseSize();
            D = new Data(this);
            DDraw = new DataDraw(this, D);
            GControl = new GameControl(this, D);
            M = new Menu(this, D, DDraw);
            SM = new SaveManager(this, D);
            net = new Network(this,D);
        }
        protected override void Initialize()
        {
            base.Initialize();
        }

        protected override void LoadContent()
        {
            //permet de charger les textures&spritesheets dans D,DDraw,etc..
            DDraw.Load(Content);
            D.load(Content);
            M.init();
        }

        protected override void UnloadContent()
        {

        }

        protected override void Update(GameTime gameTime)
        {
            //méthode appelée à chaque frame (60 fois par secondes)
            //===>c'est la boucle du jeu, gameloop
            elapsedTime += gameTime.ElapsedGameTime.Milliseconds;
            // Logic only runs once at least 16 ms have built up; the remainder is then dropped, so
            // a 20 ms frame counts as one tick.
            if (elapsedTime >= timer)
            {
                // The accumulated milliseconds are added, not the fixed 16, so secondes follows
                // real time even when frames run late.
                secondes += elapsedTime/1000;//on l'utilise pour lancer le chrono dans le multijoueur(+partie du slow)
                elapsedTime = 0;
                GControl.checkControl();

                slow++;//on incrémente le compteur interne

                // An open dialogue, or menu page 14, freezes the simulation, but the window
                // manager still updates below.
                if (D.noDialogue() && M.getPage() != 14)//permet de pauser le jeu sous des conditions
                {
                    if (!inMenu&&!pause)//si on est pas en menu
                    {
                        D.update();//le coeur du jeu
                        if (multi == 3 || multi == 0)
                        {
                            // A coin flip makes the AI step run about every other tick in solo or
                            // on the host, never on a client.
                            if (D.getRandom().Next(2) == 0)//on choisit une IA random et elle joue d'un coup sec
                                D.getIA().launchPlayerIA();                            
                        }
                        
                        D.getSoundManager().update();//on update le son
                    }
                    if (slow % 60 == 0)//toutes les secondes
                    {
                        // Reducing slow to 0 after each second keeps the modulo test working and
                        // stops the counter from overflowing.
                        slow %= 60;//on reset le compteur
                        if (!inMenu&&!pause)
                        {
                            D.getIA().launchDiplomatie();//on update les IA diplomatiques
                            D.updateLow();//et les variables pas très importantes
                        }
                    }
                }
                //update fenetre
                D.getWindowManager().update();//update fenetres du jeu, in game
            }
            base.Update(gameTime);
        }

        public void setPause(bool inPause)
        {
            pause = inPause;
            if (inPause)//on affiche la jauge de chargement dans le multi
                M.setPage(10);
        }

        protected override void Draw(GameTime gameTime)
        {
            //affichage du jeu
            if (batch == null)
                batch = new SpriteBatch(GraphicsDevice);
            DrawSlave draw = DDraw.getDrawSlave();
            draw.begin(batch);
            if (inMenu)//on alterne les affichages de menu et de in game
                DDraw.DrawMenu();
            else
            {
                DDraw.DrawGame();
            }
            
            draw.setRectangle(draw.ICursor[0]);

            // The cursor is drawn last so it stays on top of both the menu and the game view.
            Point pos = getGameControl().getMousePos();//on affiche le curseur ici (tout simple)
            int cur = D.getCursorType(pos);
            
            draw.draw(draw.ICursor[cur],new Vector2(pos.X,pos.Y));

            draw.end(batch);
            base.Draw(gameTime);
        }

        //return du this.*
        internal Menu getMenu()
        {
            return M;
        }

        internal SaveManager getSaveManager()
        {
            return SM;
        }

        /// <summary>
        /// The menu caches its texts, so it has to be reset and re-initialised after the texts
        /// reload.
        /// </summary>
        internal void setLangage(int val)
        {
            //on change le langage de jeu si on change dans le menu option
            langage = val;
            // Only the game texts reload here; the dialogue table stays in the old language until
            // reset.
            D.getTexte().loadTexte();
            M.reset();//on reset le menu
            M.init();
        }

        //IG
        internal void updateMasterScale(int val)
        {
            Point p = D.getWindowManager().getPos();
            bool big = false;
            // Before shrinking, the view centre is halved so the same map point stays in the
            // middle at half scale.
            if (val < 0 && masterScale>0.5f)//on veut changer à la baisse
            {//on replace la fenètre au centre de l'écran
                Point pos = D.getWindowManager().getScreenSize();//on replace la fenetre au centre de l'écran
                p = new Point(p.X + pos.X / 2, p.Y + pos.Y / 2);
                p = new Point(p.X / 2, p.Y / 2);
                D.getWindowManager().setPos(p);
            }
            // masterScale only moves between 0.5 and 1 in factors of 2; a step past either bound
            // changes nothing.
            if (val > 0 && masterScale < 1)//on grossi
            {
                masterScale *= 2;
                big = true;
            }
            else
                if (val < 0 && masterScale > 0.5f)//on réduit
                    masterScale /= 2;

            setCaseSize();//on redéfinit la taille du cadre (pour l'appli sur grande echelle)
            D.getWindowManager().reset();

            // After growing, the centre is doubled, using the screen size after the reset.
            if (val > 0 && big)
            {
                Point pos = D.getWindowManager().getScreenSize();//on replace son centre au centre de l'écran
                p = new Point(p.X + pos.X / 2 , p.Y + pos.Y / 2);
                p = new Point(2 * p.X, 2 * p.Y);
                D.getWindowManager().setPos(p);
            }
        }
        private void setCaseSize()
        {
            //l'échelle diminue en multipliant le scale..
            caseSize = new Vector2(64*8/16*masterScale, 48*8 /16 * masterScale);
        }
        #region return
        internal Point getScreenSize()
        {
            return new Point(screenSize.Width,screenSize.Height);
        }
        internal GameControl getGameControl()
        {
            return GControl;
        }

        internal Network getNetwork()
        {
            return net;
        }

        #endregion
    }
}
