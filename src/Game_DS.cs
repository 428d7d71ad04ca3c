/*
 * Sets up the Dark Seal game variant by registering one component of each kind with the base game.
 * init creates the data object first and passes that same instance to every later component, so
 * all of them share one data store.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Media;
using Lidgren.Network;

namespace Diplomatie
{
    public class Game_DS : Game_EX
    {
        private Data _D;

        public Game_DS() : base()
        {
            // The short code "DS" matches the suffix of every component class created in init.
            setName("Dark Seal", "DS");
        }

        protected override void init()
        {
            // DATA
            _D = new Data_DS(this);
            setData(_D);
            // UI
            setUI(new UI_DS(this, _D));
            // MENU
            setMenu(new Menu_DS(this, _D));
            // STORAGE
            setStorage(new Storage_DS(this, _D));
            // GRAPHIC
            setGraphic(new Graphic_DS(this, _D));
            // WINDOW
            setWindow(new Window_DS(this, _D));
            // AUDIO
            setAudio(new Audio_DS(this, _D));
            // NETWORK
            setNetwork(new Network_DS(this, _D));
            // Text
            setText(new Text_DS(this, _D));
        }
    }
}
