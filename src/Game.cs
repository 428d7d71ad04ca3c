/*
 * Hosts the game on the XNA Game loop: it builds every subsystem (data, UI, menu, storage,
 * graphics, window, audio, network, text), gives each the game and the shared Data object, and
 * exposes them through getters so they can reach each other. Update reads controls and counts
 * frames in _Slow, advancing the simulation and network every 10th frame and slower chores every
 * 60th frame. The simulation and player history only advance while no dialogue is open and the
 * game is either unpaused or has more than one player. Draw passes to Graphic. Zoom, resolution,
 * full screen and the fixed game area are kept here.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Diplomatie {
    public class Game : Microsoft.Xna.Framework.Game {
        /// <summary>
        /// Shared game state; created first in init because every other subsystem receives it in
        /// its constructor.
        /// </summary>
        Data _D;
        Graphic _Graphic;
        UI _UI;
        Menu _Menu;
        Storage _Storage;
        Window _Window;
        Audio _Audio;
        Text _Text;
        Network _Network;

        String _Name = "Hex";
        String _ShortName = "";
        float _Zoom = 1f;
        float _Scale = 1f;
        /// <summary>
        /// Frame counter incremented on each Update; its remainders by 10 and 60 schedule the
        /// periodic work.
        /// </summary>
        int _Slow;
        float _Time;
        bool _Trial;
        bool _FullScreen;
        Vector2 _MiniMapPos = new Vector2(675, 475);
        Point _Resolution;
        Rectangle _Area = new Rectangle(0, 20, 800, 470);
        GraphicsDeviceManager _GraphicManager;

        public Game() {
            Content.RootDirectory = "Content";
            // init is virtual and runs from the base constructor, so an override runs before a
            // derived class's own constructor body.
            init();
        }

        protected virtual void init()
        {
            _D = new Data(this);
            setUI(new UI(this, _D));
            setMenu(new Menu(this, _D));
            setStorage(new Storage(this, _D));
            setGraphic(new Graphic(this, _D));
            setWindow(new Window(this, _D));
            setAudio(new Audio(this, _D));
            setNetwork(new Network(this, _D));
            // Text must be assigned before setName, because setName calls getText().init().
            setText(new Text(this, _D));
            setName("Empty", "");
        }

        internal void reset() {
            _Text.reset();
        }

        internal Vector2 getMiniMapPos() {
            return _MiniMapPos;
        }

        protected void setName(String name, String shortName) {
            _Name = name;
            Window.Title = _Name;
            // The short name always starts with an underscore, even when shortName is empty.
            _ShortName = "_" + shortName;
            getText().init();
        }

        internal Menu getMenu() {
            return _Menu;
        }

        internal Storage getStorage() {
            return _Storage;
        }

        internal UI getUI() {
            return _UI;
        }

        internal float getScale() {
            return _Scale;
        }

        internal GraphicsDevice getGraphicDevice() {
            return GraphicsDevice;
        }

        internal float getTime() {
            return _Time;
        }

        internal Window getWindow() {
            return _Window;
        }

        internal Audio getAudio() {
            return _Audio;
        }

        internal Text getText() {
            return _Text;
        }

        public void setZoom(float val) {
            // Only values strictly between 0.25 and 3 are accepted; anything else is ignored with
            // no change.
            if (val < 3 && val > 0.25f) {
                // div is the new zoom over the old one: from 1 to 0.5 gives 0.5, so the zoom
                // position is adjusted before the window reset; from 1 to 2 gives 2, so it is
                // adjusted after; div of exactly 1 adjusts nothing.
                float div = val / getZoom();
                if (div < 1)
                    _Window.setZoomPos(div);
                _Zoom = val;
                _D.setCaseSize();
                _Window.reset();
                if (div > 1)
                    _Window.setZoomPos(div);
                _Window.movePos(new Point(0, 0));
            }
        }

        public float getZoom() {
            return _Zoom;
        }

        internal bool isTrial() {
            return _Trial;
        }

        internal bool isFullScreen() {
            return _FullScreen;
        }

        internal Point getResolution() {
            return _Resolution;
        }

        internal void setText(Text text) {
            _Text = text;
        }

        internal void setAudio(Audio audio) {
            _Audio = audio;
        }

        internal void setWindow(Window window) {
            _Window = window;
        }

        internal void setGraphic(Graphic graphic) {
            _Graphic = graphic;
        }

        internal void setStorage(Storage storage) {
            _Storage = storage;
        }

        internal void setMenu(Menu menu) {
            _Menu = menu;
        }

        internal void setUI(UI ui) {
            _UI = ui;
        }

        internal void setNetwork(Network net) {
            _Network = net;
        }

        internal void setData(Data data) {
            _D = data;
        }

        internal virtual void FirstInit() {
            // changeFullScreen, setFullScreen and setResolution all use this manager, so they
            // depend on FirstInit having run.
            _GraphicManager = new GraphicsDeviceManager(this);
            bool res = _Storage.load();
            // When storage does not load, a resolution is picked from the display modes with init
            // set, starting from the unset (0,0) resolution.
            if (!res) {
                changeResolution(true);
            }
        }

        protected override void Initialize() {
            base.Initialize();
        }

        protected override void LoadContent() {
            _Graphic.Load(Content);
            _Audio.load(Content);
        }

        protected override void UnloadContent() {
        }

        protected override void Update(GameTime gameTime) {
            _UI.checkControl();
            _Slow++;
            // Adds the Milliseconds component of the frame time as seconds, e.g. 16 ms adds 0.016.
            _Time += gameTime.ElapsedGameTime.Milliseconds / 1000f;

            // A pause stops the simulation only in single-player; with more than one player it
            // keeps running.
            if (_Text.noDialogue())
                if (!getMenu().inPause() || getNetwork().getPlayerNb() > 1) {
                    if (_Slow % 10 == 0)
                        _D.update();
                }

            _Window.update();

            if (_Slow % 10 == 0)
            {
                // The mini map is not rebuilt while the score page is shown.
                if (_Menu.getPage() != (int)EMenu.score)
                    _D.rebuildMiniMap();
                _Network.update();
            }

            if (_Slow % 60 == 0) {
                _Audio.updateSlow();
                // Player history is recorded every 60th frame, under the same dialogue and pause
                // rules as the simulation.
                if (_Text.noDialogue())
                    if (!getMenu().inPause() || getNetwork().getPlayerNb() > 1)
                        _D.getPlayer().setHistory();
            }
            base.Update(gameTime);
        }

        protected override void Draw(GameTime gameTime) {
            _Graphic.draw();
            base.Draw(gameTime);
        }

        protected int getSlow() {
            return _Slow;
        }

        internal void setLangage(int val) {
            // Any value other than -1 resets the menu; the value itself is not stored here.
            if (val != -1)
                _Menu.reset();
        }

        internal void changeFullScreen() {
            _FullScreen = !_FullScreen;
            _GraphicManager.IsFullScreen = _FullScreen;
            _GraphicManager.ApplyChanges();
        }

        internal void changeResolution(bool init) {
            Boolean res = false;
            foreach (DisplayMode mode in GraphicsAdapter.DefaultAdapter.SupportedDisplayModes) {
                // Only modes with aspect ratio between 1.3 and 1.35 (4:3 is about 1.333) whose
                // width exceeds both current dimensions qualify; because _Resolution changes
                // inside the loop, each later mode must also be wider than the one just taken.
                if (mode.AspectRatio > 1.3f && mode.AspectRatio < 1.35f && mode.Width > _Resolution.X && mode.Width > _Resolution.Y)
                    if (!res || init) {
                        res = true;
                        _Resolution = new Point(mode.Width, mode.Height);
                    }
            }
            // With no wider mode found, the resolution falls back to 640x480, so repeated calls
            // cycle back to the smallest size.
            if (!res)
                _Resolution = new Point(640, 480);
            setResolution(_Resolution);
        }

        internal void resetTime() {
            _Time = 0;
        }

        internal void setFullScreen(bool fullScreen) {
            _FullScreen = fullScreen;
            _GraphicManager.IsFullScreen = fullScreen;
            _GraphicManager.ApplyChanges();
        }

        internal void setResolution(Point res) {
            _Resolution = res;
            _GraphicManager.PreferredBackBufferWidth = _Resolution.X;
            _GraphicManager.PreferredBackBufferHeight = _Resolution.Y;
            _GraphicManager.ApplyChanges();
            _GraphicManager.GraphicsDevice.Viewport = new Viewport(0, 0, _Resolution.X, _Resolution.Y);
            // Scale is relative to an 800-pixel-wide layout, e.g. a width of 1024 gives 1.28.
            _Scale = _Resolution.X / 800f;
        }

        public Rectangle getGameArea() {
            return _Area;
        }

        internal bool inGameArea(Point pos) {
            // Compares against Width and Height as upper limits; with the default area
            // (0,20,800,470) a point passes when X is 0..800 and Y is 20..470, inclusive.
            if (pos.X < _Area.X)
                return false;
            if (pos.Y < _Area.Y)
                return false;
            if (pos.X > _Area.Width)
                return false;
            if (pos.Y > _Area.Height)
                return false;
            return true;
        }

        internal String getName() {
            return _Name;
        }

        internal String getShortName() {
            return _ShortName;
        }

        internal Network getNetwork() {
            return _Network;
        }

    }
}
