/*
 * Builds the Little Kingdom game by creating one shared data object and handing it to every
 * subsystem, then runs AI actions and turn progression from the frame update.
 */
using Microsoft.Xna.Framework;

namespace Diplomatie
{
    public class Game_LK : Game_EX
    {
        Data _D;

        public Game_LK()
        {
            setName("Little Kingdom", "LK");
        }

        protected override void init()
        {
            // Keeps the data object in a field so Update can reach the AI and turn logic; every
            // subsystem built below receives this same instance.
            _D = new Data_LK(this);
            setData(_D);
            setUI(new UI_LK(this, _D));
            setMenu(new Menu_LK(this, _D));
            setStorage(new Storage_LK(this, _D));
            setGraphic(new Graphic_LK(this, _D));
            setWindow(new Window_LK(this, _D));
            setAudio(new Audio_LK(this, _D));
            setNetwork(new Network_LK(this, _D));
            setText(new Text_LK(this, _D));
        }

        protected override void Update(GameTime gameTime)
        {
            base.Update(gameTime);

            // Because && binds tighter than ||, play advances either in a multiplayer session past
            // menu page 6 or when the game is not paused and no dialogue is showing.
            if (getNetwork().getPlayerNb() > 1 && getMenu().getPage() > 6 ||
                 (!getMenu().inPause() && getText().noDialogue()) )
            {
                //AI ACTIONS
                if (getSlow() % 10 == 0)
                    _D.getAI().launch();
                //GAME MECHANICS
                if (getSlow() % 60 == 0)
                {
                    _D.newTurn();
                }
            }
        }
    }
}
