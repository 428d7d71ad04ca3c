/*
 * Holds the game session state that Game shares with its Map, Generator, AI and Player: the turn
 * counter, the selected cell, the AI level, the game and map kinds, a zoom-scaled cell size and a
 * mini-map flag. The constructor builds those collaborators through the virtual init, and
 * subclasses can swap them with the protected setters. A world is set up by resetWorld and
 * setWorld, which load a stored map or generate one, and then launchGame opens play centred on the
 * local capital. Each update runs the players and, outside the menu, checks for the end of the
 * game. Most rules, prices and actions are virtual placeholders for subclasses.
 */
namespace Diplomatie {
    using Microsoft.Xna.Framework;
    using System;

    class Data {
        protected Game _G;
        private Map _Map;
        private Generator _Generator;
        private AI _AI;
        private Player _Player;

        private Random _Random;

        private bool _MiniMap=false;
        private Point _Select;

        private int _AILevel;
        private int _GameKind = 0;
        private int _MapKind = -1;
        private Vector2 _CaseSize;

        private int _Turn;

        /// <summary>
        /// init is virtual and runs inside this constructor, so an override sees derived field
        /// initializers but not the derived constructor body.
        /// </summary>
        public Data(Game G) {
            _G = G;
            _Random = new Random();
            init(G);
        }

        protected virtual void init(Game G) {
            _Map=new Map(G,this);
            _Generator=new Generator(G,this);
            _AI = new AI(G, this);
            _Player = new Player(_G, this);
            // The cell size comes from the zoom Game has at construction time.
            this.setCaseSize();
        }

        public virtual void reset() {
            _G.getMenu().setInGame();
            _G.reset();
            _Player.reset();
            _Select = new Point(-1, -1);
            // Passes the current size back through setSize, so the map runs its setup for the size
            // it already has.
            getMap().setSize(getMap().getSize());
            _Turn = 0;
            //make size of zoom change with Map size
            float mysize = 30f / getMap().getSize().X;
            if (mysize < 1)
                mysize = 1;
            _G.setZoom(mysize);
        }


        protected void setPlayer(Player player) {
            _Player = player;
        }

        protected void setAI(AI ai) {
            _AI = ai;
        }

        protected void setGenerator(Generator generator) {
            _Generator = generator;
        }

        protected void setMap(Map map) {
            _Map = map;
        }

        internal int getTurn() {
            return _Turn;
        }

        internal Map getMap() {
            return _Map;
        }

        internal Generator getGenerator() {
            return _Generator;
        }

        internal AI getAI() {
            return _AI;
        }

        internal Point getSelect() {
            return _Select;
        }

        public Player getPlayer() {
            return _Player;
        }

        public Random getRandom() {
            return _Random;
        }

        /// <summary>
        /// The flag is cleared here, set by miniMapDone and read through isMiniMapDone.
        /// </summary>
        public void rebuildMiniMap() {
            _MiniMap = false;

        }

        public void miniMapDone() {
            _MiniMap = true;

        }

        public bool isMiniMapDone() {
            return _MiniMap;

        }

        internal int getAILevel() {
            return _AILevel;
        }

        internal int getGameKind() {
            return _GameKind;
        }

        internal int getMapKind() {
            return _MapKind;
        }

        internal void setGameKind(int val) {
            _GameKind = val;
        }

        internal void setSelect(Point val) {
            _Select = val;
        }

        /// <summary>
        /// The base cell is 32 by 24 pixels scaled by zoom. At zoom 1.25 it is 40 by 30.
        /// </summary>
        public void setCaseSize() {
            _CaseSize = new Microsoft.Xna.Framework.Vector2(32 * _G.getZoom(), 24 * _G.getZoom());
        }

        internal Vector2 getCaseSize() {
            return _CaseSize;
        }

        public void setAILevel(int val) {
            _AILevel = val;
        }

        internal virtual int getCursorType() {
            return 0;
        }

        internal virtual void setCampaign() {

        }

        public virtual String getName(int num) {
            return "I am Error";
        }

        /// <summary>
        /// Cycles 0, 1, 2 and back to 0, then the host sends the parameters so every peer uses the
        /// same level.
        /// </summary>
        internal void changeAI() {
            _AILevel++;
            if (_AILevel == 3) {
                _AILevel = 0;
            }
            if (_G.getNetwork().isServer())
                _G.getNetwork().sendParam();

        }

        /// <summary>
        /// Negative kinds are stored as 0. Only the initializer and setEndGame put -1 here.
        /// </summary>
        internal void setMapKind(int val) {
            if (val < 0) {
                val = 0;
            }
            _MapKind = val;
        }

        /// <summary>
        /// Draws random cells until isFree accepts one, and gives (-1,-1) when 1000 retries found
        /// none.
        /// </summary>
        internal Point getRandomPos(bool water, bool owner, bool building) {
            int i = 0;
            Point mypos = new Point(_Random.Next(getMap().getSize().X), _Random.Next(getMap().getSize().Y));
            while (!(getMap().isFree(mypos, water, owner, building)) && i < 1000) {
                mypos = new Point(_Random.Next(getMap().getSize().X), _Random.Next(getMap().getSize().Y));
                i++;
            }
            // If the draw on the last retry is free, it is still returned.
            if (i == 1000 && !getMap().isFree(mypos, water, owner, building))
                return new Point(-1, -1);
            return mypos;
        }

        /// <summary>
        /// Cycles the kind through 0 to 3. Every kind except 0 forces 6 players on a 24 by 24 map,
        /// and returning to 0 keeps that size and count.
        /// </summary>
        internal void changeGameKind() {
            _GameKind++;
            if (_GameKind == 4) {
                _GameKind = 0;
            }
            if (_GameKind != 0) {
                getPlayer().setNb(6);
                _Map.setSize(new Point(24, 24));
            }
        }

        internal void update() {
            _Player.update();
            if (!_G.getMenu().inMenu())
                checkEndGame();
        }

        /// <summary>
        /// The turn counter, the map and the players advance before the AI runs, so the AI acts on
        /// the new turn's state.
        /// </summary>
        internal virtual void newTurn() {
            addTurn();
            getMap().newTurn();
            getPlayer().newTurn();
            //AILaunch
            getAI().launch();

        }

        protected void addTurn() {
            _Turn++;

        }

        /// <summary>
        /// Defeat is tested first, so when both hold the game ends in defeat.
        /// </summary>
        protected void checkEndGame() {
            bool victory = checkVictory();
            bool defeat = checkDefeat();

            Menu mymenu = _G.getMenu();

            if (defeat) {

                _G.getText().setDialog(2);
                mymenu.setDefeat();

            }
            else if (victory) {
                if (this.getGameKind() < 3) {
                    _G.getText().setEndDialog();
                    int gameKind = this.getGameKind();
                    // Campaign progress only moves forward. With progress 2, winning map kind 2
                    // stores 3. Replaying map kind 0 with progress 3 leaves it unchanged, since 3
                    // <= 1 is false.
                    if (mymenu.getCampaign(gameKind) <= getMapKind() + 1)
                        mymenu.setCampaign(gameKind, getMapKind() + 1);
                    _G.getStorage().save();
                }
                else {
                    // Kind 3 shows its own dialog, and no progress is stored or saved.
                    _G.getText().setDialog(1);
                }
                mymenu.setVictory();

            }
            else
                mymenu.setInGame();


        }

        /// <summary>
        /// The base defeat test is always true, so a plain Data ends in defeat as soon as update
        /// runs outside the menu.
        /// </summary>
        protected virtual bool checkDefeat() {
            return true;

        }

        protected virtual bool checkVictory() {
            return false;

        }

        /// <summary>
        /// Rows are staggered: the row comes from the height after a one-sixth-cell offset, and
        /// even rows are shifted right by half a cell. With 32 by 24 cells, (50,30) gives row
        /// (30-4)/24 = 1, which is odd, and column 50/32 = 1. (50,60) gives row 2, which is even,
        /// and column (50-16)/32 = 1. The int cast truncates toward zero, so small negative results
        /// become 0.
        /// </summary>
        internal Point getCaseFromPos(Vector2 pos) {
            Vector2 mysize = getCaseSize();
            int X = 0;

            int Y = (int)((pos.Y - mysize.Y / 6f) / (mysize.Y));

            if (Y % 2 == 1) {

                X = (int)((pos.X) / (mysize.X));

            }
            else
            {
                X = (int)((pos.X - mysize.X / 2) / (mysize.X));

            }
            return new Point(X, Y);
        }

        public Point getCursorCase() {
            Rectangle area = _G.getGameArea();


            Vector2 pos = new Vector2();
            // Turns the cursor's screen position into map pixels by adding the window's scroll
            // start and subtracting the game area's origin.
            pos.X = _G.getWindow().getStart().X + _G.getUI().getCursor().X - area.X;
            pos.Y = _G.getWindow().getStart().Y + _G.getUI().getCursor().Y - area.Y;
            return getCaseFromPos(pos);

        }

        /// <summary>
        /// Steps the player count by 1 plus the map order, clamps it at the maximum and wraps to 2
        /// once at the maximum. Order 1 (max 9) gives 2, 4, 6, 8, 9, 2. A count above a smaller
        /// maximum, such as 16 with order 0, is clamped to 6.
        /// </summary>
        internal void changePlayerNb() {
            int order = getMap().getMapOrder();
            int maxfinal = getMaxPlayer(order);
            int playerNb = getPlayer().getNb();
            if (playerNb == maxfinal) {
                playerNb = 2;
            }
            else {
                playerNb += 1 + order;
                if (playerNb > maxfinal)
                    playerNb = maxfinal;
            }
            getPlayer().setNb(playerNb);

        }

        private int getMaxPlayer(int order) {
            if (order == 1)
                return 9;
            else if (order == 2)
                return 16;
            else if (order == 3)
                return 24;
            else if (order == 4)
                return 24;
            else
                return 6;
        }

        /// <summary>
        /// Kinds 0 and 1 load the campaign map at the stored progress. Kind 3 generates an 18 by
        /// 18, three-player map. Kind 4 only opens another menu page. Any other kind only records
        /// the kind.
        /// </summary>
        internal virtual void resetWorld(int num) {
            setGameKind(num);
            if (num == 0 || num == 1) {
                _G.getMenu().setPage(5);
                int cpg = this.getGameKind();
                int pg = _G.getMenu().getCampaign(cpg);
                setWorld(pg);
            }
            else if (num == 3) {
                this.setMapKind(0);
                this.setDefaultMap();
                this.setWorld(-1);
                _G.getMenu().setPage(5);

            }
            else if (num == 4) {
                _G.getMenu().setPage(6);

            }

        }

        /// <summary>
        /// -1 means generate a new map, and any other value is a stored map index. The server then
        /// sends the map to its peers.
        /// </summary>
        internal virtual void setWorld(int num) {
            if (num == -1) {
                this.generateMap();
            }
            else {
                _Map.load(num);
            }
            if (_G.getNetwork().isServer())
                _G.getNetwork().sendMap();

            this.rebuildMiniMap();
        }

        /// <summary>
        /// Each pass starts from reset and a fresh generator run. Because &amp;&amp;
        /// short-circuits, once one player cannot be placed the rest are skipped and the whole pass
        /// repeats.
        /// </summary>
        protected virtual void generateMap() {
            bool ok = false;
            while (!ok) {
                ok = true;
                reset();
                getGenerator().create();
                for (int i = 0; i < getPlayer().getNb(); i++) {
                    ok = ok && addPlayer(i);
                }
            }
        }

        /// <summary>
        /// Returns to the main menu, clears the map kind to -1 and sets the local network id back
        /// to 0.
        /// </summary>
        public void setEndGame() {
            _G.getMenu().setMenu(true);
            _G.getMenu().setPage(1);
            _MapKind = -1;
            _G.getNetwork().setUs(0);
        }

        /// <summary>
        /// In trial mode, kinds 0 to 2 need a map kind below 4, and kind 3 also needs a width of at
        /// most 24. Every other kind is refused. Outside trial mode everything is playable.
        /// </summary>
        internal bool isPlayable() {
            if (_G.isTrial()) {
                if (getGameKind() < 3 && getMapKind() < 4)
                    return true;
                else {
                    if (getGameKind() == 3 && getMap().getSize().X <= 24 && getMapKind() < 4)
                        return true;
                    else return false;
                }

            }
            return true;
        }

        /// <summary>
        /// Redraws a random free cell until the map's area test passes, for up to 500 tries.
        /// Reaching 500 reports failure to generateMap.
        /// </summary>
        protected virtual bool addPlayer(int player) {
            int cnt = 0;
            Point newpos = getRandomPos(false, false, false);
            while (!(getMap().isFreeArea(newpos, 2, true, false, false,false)) && cnt < 500) {
                newpos = getRandomPos(false, false, false);
                cnt++;
            }
            if (cnt != 500) {
                setPlayer(newpos, player);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Registers the player and gives them ownership of the start cell.
        /// </summary>
        public virtual void setPlayer(Point pos, int player) {
            getPlayer().add(player);

            getMap().setOwner(pos, player);
        }

        internal virtual void setDefaultMap() {
            _Map.setSize(new Point(18, 18));
            getPlayer().setNb(3);
            return;
        }

        internal virtual void launchGame() {
            if (_G.getNetwork().isServer())
                _G.getNetwork().sendStart();
            _G.resetTime();
            this.setWindowPos();
            _G.getMenu().setMenu(false);
            _G.getMenu().setPage(11);
            this.rebuildMiniMap();

        }

        /// <summary>
        /// Scans the whole map for a deco 4 cell owned by the local player. The last one found in
        /// column-then-row order wins. If none is found, the window does not move.
        /// </summary>
        private void setWindowPos() {
            Point capital = new Point(-1, -1);
            for (int x = 0; x < getMap().getSize().X; x++) {
                for (int y = 0; y < getMap().getSize().Y; y++) {
                    Point newp = new Point(x, y);
                    if (getMap().getDeco(newp) == 4 && getMap().getOwner(newp) == _G.getNetwork().getUs()) {
                        capital = newp;
                    }
                }
            }
            if (capital.X != -1)
                _G.getWindow().setPos(new Vector2(capital.X * getCaseSize().X, capital.Y * getCaseSize().Y));
        }

        /// <summary>
        /// Treaty value 1 between the player and the cell's owner counts as allied. The player's
        /// own cells count only when self is true.
        /// </summary>
        internal virtual bool isAlly(int num, Point pos, bool self) {
            int owner = getMap().getOwner(pos);
            if (getPlayer().getTreaty(num, owner) == 1) {
                return true;
            }
            if (self && num == owner) {
                return true;
            }
            return false;
        }

        /// <summary>
        /// price.X is a resource index and price.Y an amount, and X of -1 means no price, so
        /// nothing happens. forced skips the position rule but never the resource check.
        /// </summary>
        public virtual bool interact(int player, Point pos, int action, int kind, bool forced) {
            bool done = false;
            Point price = getPrice(player, pos, action, kind);
            if (price.X != -1 && getPlayer().getResource(player, price.X) >= price.Y) {

                if (isPosOk(player, pos, action, kind) || forced) {
                    // Action 0 builds, 1 recruits, 2 terraforms to ground 1 and 3 destroys; only
                    // an action that was done is sent and charged.
                    if (action == 0)
                        done = build(player, pos, kind);
                    if (action == 1)
                        done = recruit(player, pos, kind);
                    if (action == 2)
                        done = terraform(pos, 1);
                    if (action == 3)
                        done = destroy(pos);
                    if (done) {
                        // Sent only by the server or by the acting local player, so a client
                        // applying another player's action does not send it again.
                        if (_G.getNetwork().isServer() || _G.getNetwork().getUs() == player)
                            _G.getNetwork().sendInteract(player, pos, action, kind);
                        getPlayer().useResource(player, price.X, price.Y);
                        _G.getText().setInteractDialog(player, pos, action, kind);
                    }

                }

            }
            return done;
        }

        /// <summary>
        /// Here the treaty is looked up owner-first, unlike isAlly. Value 2 allows any action.
        /// Value 1 allows an empty cell (deco -1), or an upgrade where both decos are multiples of
        /// 4 and the new one is larger: deco 4 to 8 passes, 4 to 5 does not.
        /// </summary>
        public virtual bool isPosOk(int player, Point pos, int action, int build) {
            int owner = getMap().getOwner(pos);
            if (getPlayer().getTreaty(owner, player) == 2)
                return true;
            if (getPlayer().getTreaty(owner, player) == 1) {
                if (getMap().getDeco(pos) == -1 || (build > getMap().getDeco(pos) && getMap().getDeco(pos) % 4 == 0 && build % 4 == 0))
                    return true;

            }
            return false;
        }

        public virtual Point getPrice(int player, Point pos, int action, int kind) {
            return new Point(-1, -1);
        }

        internal virtual int getResourceScale(int ress) {
            return -1;
        }

        public virtual void updateEffect(Point pos, int player, int build, bool add) {
        }

        public virtual void setFog(int val) {
        }

        public virtual int getMaxUnit() {
            return -1;
        }

        public virtual void setUnitMax(int val) {
        }

        public virtual int getFog() {
            return -1;
        }

        public virtual void fuse(int num, int num2) {
        }

        /// <summary>
        /// Counts decimal digits: 345 gives 3, and 0 or any negative value gives 0.
        /// </summary>
        internal int getSizeOrder(int value) {
            int i = 0;
            while (value > 0) {
                value = value / 10;
                i++;
            }
            return i;
        }

        internal virtual void useCard(int hero, int num, Point pos) {

        }

        public virtual bool destroy(Point pos) {
            return false;
        }

        public virtual bool build(int player, Point pos, int kind) {
            return false;
        }

        public virtual bool recruit(int player, Point pos, int kind) {
            return false;

        }

        public virtual bool terraform(Point pos, int ground) {
            return false;
        }

        internal virtual void setDisplay(int val) {
        }

        internal virtual int getDisplay() {
            return -1;

        }
    }
}
