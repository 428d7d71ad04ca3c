/*
 * Sets up the Little Kingdom game and drives its AI. init builds one DataK and hands it, together
 * with the game, to each K component. Update then launches the AI only while no dialogue is shown,
 * the menu is not paused and the game time is on a multiple of ten.
 */
using Microsoft.Xna.Framework;


namespace Diplomatie
{
    public class GameK : Game
    {
        private Data _D;
        //*******************************
        //* CONSTRUCTORIST
        //*******************************
        public GameK()
            : base()
        {
            setName("Little Kingdom");
        }//constructor
        //*******************************
        //* INITIALIZE
        //*******************************
        protected override void init()
        {
            // _D is created and registered first because every component constructor below
            // receives it.
            _D = new DataK(this);
            setData(_D);
            setUI(new UIK(this, _D));
            setMenu(new MenuK(this, _D));
            setStorage(new StorageK(this, _D));
            setGraphic(new GraphicK(this, _D));
            setWindow(new WindowK(this, _D));
            setAudio(new AudioK(this, _D));
            setText(new TextK(this, _D));
        }//method
        //*******************************
        //* METHODS
        //*******************************
        protected override void Update(GameTime gameTime)
        {
            base.Update(gameTime);
            // The time check truncates getTime() to an int before the modulo, so a time of 20.7
            // passes (20 % 10 == 0) and 21.0 does not.
            if (true == getText().noDialogue()
                && 0 == (int)getTime() % 10
                && false == getMenu().inPause())
            {
                _D.getAI().launch();
            }//if can launch AI
        }//method
    }//class
}//namespace
