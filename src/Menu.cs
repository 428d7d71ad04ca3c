/*
 * Keeps a fixed table of clickable buttons for each menu page and tracks the current menu mode and
 * end-of-game state. The constructor clears the tables and selects page 0. init then fills the
 * pages through addButton, which appends a button and derives its hit box from its kind and scale.
 * checkButton tests the scaled cursor against every button on the current page and stores the
 * hovered index, which getButton returns. setMenu, setPause, setDefeat and setVictory change the
 * mode and the current page together, so the per-page getters read the page that was just chosen.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace Diplomatie
{
    class Menu
    {
        protected Game _G;
        protected Data _D;
        /// <summary>
        /// Index of the button under the cursor on the current page after the last checkButton
        /// call, or -1 if none; it is 0 until checkButton first runs.
        /// </summary>
        private int _ButtonFlew;
        /// <summary>
        /// Count of buttons added to each page, which is also the next free slot that addButton
        /// fills.
        /// </summary>
        private int [] _ButtonNb;
        /// <summary>
        /// These tables are indexed as [page, button], so a button is identified by its insertion
        /// order within its page.
        /// </summary>
        private int [,] _ButtonKind;
        private Vector2 [,] _ButtonPos;
        private Vector2 [,] _ButtonSize;
        private float [,] _ButtonScale;
        private string [,] _ButtonText;
        private int _Page;
        private int[] _Campaign;
        /// <summary>
        /// 0 while playing, 1 after a defeat and 2 after a victory, as read by inGame, hasLost and
        /// hasWin.
        /// </summary>
        private int _EndGame;
        private int _Menu = 2; // 0 = game, 1 = pause, 2 = main menu

        public Menu(Game G, Data D)
        {
            _G = G;
            _D = D;
            reset();
            setPage(0);
        }
        internal void reset()
        {
            // Page numbers and per-page button counts must stay below these bounds, or the array
            // accesses throw IndexOutOfRangeException.
            int MaxPage = 100;
            int MaxButton = 50;
            _ButtonNb    = new int     [MaxPage];
	        _ButtonKind  = new int     [MaxPage,MaxButton];
	        _ButtonPos   = new Vector2 [MaxPage,MaxButton];
	        _ButtonSize  = new Vector2 [MaxPage,MaxButton];
	        _ButtonScale = new float   [MaxPage,MaxButton];
	        _ButtonText  = new string  [MaxPage,MaxButton];
            _Campaign = new int[3];
        }
        public int getPage()
        {
            return _Page;
        }
        public int getButtonNb()
        {
            // This getter and the ones below all read from _Page, so setPage must be called before
            // they are used.
            return _ButtonNb[_Page];
        }
        public string getTexte(int num)
        {
            return _ButtonText[_Page,num];
        }
        internal Vector2 getButtonPos(int num)
        {
		    return _ButtonPos[_Page,num];
	    }
	    internal Vector2 getButtonSize(int num)
        {
		    return _ButtonSize[_Page,num];
	    }
	    internal int getButtonKind(int num)
        {
		    return _ButtonKind[_Page,num];
	    }
	    internal float getButtonScale(int num)
        {
		    return _ButtonScale[_Page,num];
	    }
	    internal string getButtonText(int num)
        {
		    return _ButtonText[_Page,num];
	    }
	    internal int getButton()
        {
		    return _ButtonFlew;
	    }
        public void setPage(int page)
        {
            _Page = page;
        }
        internal void setCampaign(int num, int val)
        {
            _Campaign[num] = val;
        }
	    internal virtual int getCampaign(int num)
        {
            // Stored values above 7 are capped on read, so a stored 9 returns 7; values of 7 or
            // less are returned unchanged.
            if (_Campaign[num] > 7)
            {
                return 7;
            }
		    return _Campaign[num];
	    }

        /// <summary>
        /// Kind 0 and any unknown kind use 256x128; the height is halved after scaling, so kind 1
        /// at scale 0.7 gives 89.6 by 44.8.
        /// </summary>
        Vector2 getSize(int type, float scale)
        {
	        Point res = new Point(256,128);
	        if (type == 1)
            {
		        res = new Point(128,128);
	        }
            if (type == 2)
            {
		        res = new Point(64,128);
	        }
            if (type == 3)
            {
		        res = new Point(64,256);
	        }
            if (type == 4)
            {
		        res = new Point(64,512);
	        }
            return new Vector2(res.X*scale,res.Y*scale/2);
        }

	    public virtual void init()
        {
            // Labels are fetched by numeric id from the game's Text object, so changing an id
            // changes the caption but not the button's index.
            Text text = _G.getText();	
		    // page 1 => Main Menu
            addButton(1,new Vector2(358,275), 1, 1.0f, "");
            addButton(1,new Vector2(275,460), 1, 1.0f, text.getText(1)); // Play
            addButton(1,new Vector2(455,460), 1, 1.0f, text.getText(2)); // Options
            addButton(1,new Vector2(358,535), 1, 1.0f, text.getText(3)); // Exit
            addButton(1,new Vector2(675,10 ), 1, 1.0f, text.getText(5)); // About
            addButton(1,new Vector2(275,355), 1, 1.0f, text.getText(18)); // Serve
            addButton(1,new Vector2(450,355), 1, 1.0f, text.getText(21)); // Connect


            // page 2 => About
            addButton(2,new Vector2(675,10 ), 1, 1.0f, text.getText(7)); // Back

            // page 3 => Play
            addButton(3,new Vector2(675,10 ), 1, 1.0f, text.getText(7)); // Back
            addButton(3,new Vector2(100,450), 0, 1.0f, text.getText(8)); // campaign
            addButton(3,new Vector2(400,450), 0, 1.0f, text.getText(9)); // History
            addButton(3,new Vector2(100,250), 0, 1.0f, "");
            addButton(3,new Vector2(400,250), 0, 1.0f, text.getText(11)); // LAN

            // page 4 => OnlineOrLan
            addButton(4,new Vector2(675,10 ), 1, 1.0f, text.getText(7)); // Back

            // page 5 => option
            addButton(5,new Vector2(530,10 ), 1, 1.0f, text.getText(0)); // Confirm
            addButton(5,new Vector2(675,10 ), 1, 1.0f, text.getText(7)); // Back
            addButton(5,new Vector2(50 ,30 ), 1, 1.0f, ""); // sound on Map to the game
            addButton(5,new Vector2(50 ,95 ), 1, 1.0f, ""); // sound on Menu
            addButton(5,new Vector2(50 ,160), 1, 1.0f, ""); // sound during the game
            addButton(5,new Vector2(50 ,225), 1, 1.0f, ""); // Close Units Informations
            addButton(5,new Vector2(50 ,290), 1, 1.0f, ""); // Language
            addButton(5,new Vector2(50 ,355), 1, 1.0f, ""); // Graphics effect
            addButton(5,new Vector2(50 ,420), 1, 1.0f, ""); // Infinite movement
            addButton(5,new Vector2(50 ,485), 1, 1.0f, ""); // Always en Seamless
            addButton(5,new Vector2(240,10  ), 1, 1.0f, ""); // reset
            addButton(5,new Vector2(385,10  ), 1, 1.0f, text.getText(15)); // save

            // page 6, choice troop type
            addButton(6,new Vector2(530,10 ), 1, 1.0f, text.getText(0)); // Confirm
            addButton(6,new Vector2(675,10 ), 1, 1.0f, text.getText(7)); // Back
            addButton(6,new Vector2(115,10 ), 1, 1.0f, text.getText(24)); // Reset
            // Six buttons are placed 60 pixels apart starting at y 125, and they take indices 3 to
            // 8 on page 6.
            for (int i = 0; i < 6; i++)
            {
                addButton(6,new Vector2(150,125+i*60), 1, 1.0f, ""); // score
            }
		    // This adds a 4-column by 6-row grid of kind-2 buttons at scale 0.75, each 48 by 48,
		    // filled column by column, so column i, row j gets index 9 + i*6 + j.
		    for(int i = 0; i < 4; i++)
            {
			    for (int j = 0; j < 6; j++)
                {
				    Vector2 pos = new Vector2(326+i*50, j*60+131);
				    addButton(6,pos, 2, 0.75f, ""); // unit choice
			    }
		    }

            // Pages 10 to 15 each get an off-screen placeholder as button 0, so the pause buttons
            // on page 10 take indices 1 to 4 in the order they are added.
            for (int i = 10; i <= 15; i++)
            {
                addButton(i,new Vector2(780,0 ), 2, 0.30f, ""); // blank
            }

            // pause menu
            addButton(10,new Vector2(105,510), 1, 0.7f, text.getText(0)); // close menu
            addButton(10,new Vector2(405,510), 1, 0.7f, text.getText(5)); // go to menu
            addButton(10,new Vector2(205,510), 1, 0.7f, text.getText(1)); // reset map
            addButton(10,new Vector2(305,510), 1, 0.7f, text.getText(2)); // Option

		
        }
        public void addButton(int page, Vector2 pos, int type, float scale, string text)
        {
            // The current count is the new index, and the count is incremented last so the next
            // call uses the following slot.
            int num = _ButtonNb[page];
		    _ButtonPos[page,num] = pos;	//Position
		    _ButtonKind[page,num] = type;  //Kind
		    _ButtonSize[page,num] = getSize(type, scale);  //Size
		    _ButtonScale[page,num] = scale;	//Scale
		    _ButtonText[page,num] = text;	//Text
		    _ButtonNb[page]++;
	    }
	    internal void checkButton()
        {
    		Point mouse = _G.getUI().getCursor();
		    // The cursor and every button box are multiplied by the same game scale, so the hit
		    // test matches screen space after resizing.
		    Vector2 mouse2 = new Vector2(mouse.X*_G.getScale(),mouse.Y*_G.getScale());
		    _ButtonFlew = -1;
		    for (int i = 0; i < _ButtonNb[_Page]; i++)
            {
			    Vector2 pos = getButtonPos(i);
			    pos = new Vector2(pos.X*_G.getScale(),pos.Y*_G.getScale());
			    Vector2 size = getButtonSize(i);
			    size = new Vector2(size.X*_G.getScale(),size.Y*_G.getScale());
			    // The edges count as inside, and with overlapping buttons the highest index wins
			    // because later matches overwrite earlier ones.
			    if(mouse2.X >= pos.X && mouse2.Y >= pos.Y &&
			        mouse2.X <= pos.X+size.X && mouse2.Y <= pos.Y+size.Y)
                {
				    _ButtonFlew = i;
                }
            }
	    }

	    internal bool inMenu()
        {
            // Only the main menu counts here, while inPause is true for both the pause mode and
            // the main menu.
            if (_Menu == 2)
            {
			    return true;
		    }
            else
            {
			    return false;
		    }
	    }
	    internal bool inPause()
        {
            if (_Menu > 0)
            {
			    return true;
		    }
            else
            {
			    return false;
		    }
	    }
	    internal void setMenu(bool val)
        {
            if (val)
            {
			    // Entering the main menu shows page 1 and calls setUs(0) on the network object,
			    // while leaving it switches to page 11.
			    _Menu = 2;
			    setPage(1);
			    _G.getNetwork().setUs(0);
            }
            else
            {
			    _Menu = 0;
			    setPage(11);
            }
	    }
	    internal void setPause(bool val)
        {
            if (val)
            {
			    _Menu = 1;
			    // Pausing shows page 10, which holds the pause buttons, and resuming returns to
			    // page 11.
			    setPage(10);
            }
            else
            {
			    _Menu = 0;
			    setPage(11);
            }
	    }
	    internal bool inGame()
        {
            if (_EndGame == 0)
            {
			    return true;
		    }
            else
            {
			    return false;
		    }
	    }
	    internal bool hasWin()
        {
            if (_EndGame == 2)
            {
			    return true;
		    }
            else
            {
			    return false;
		    }
	    }
	    internal bool hasLost()
        {
            if (_EndGame == 1)
            {
			    return true;
		    }
            else
            {
			    return false;
		    }
	    }
	    internal void setDefeat()
        {
            // Pause only while the game is still running, so a second end-of-game call does not
            // switch pages again; the check must come before _EndGame is set.
            if (inGame())
            {
			    setPause(true);
	        }
            _EndGame = 1;
	    }
	    internal void setVictory()
        {
            if (inGame())
            {
			    setPause(true);
		    }
            _EndGame = 2;
	    }
	    internal void setInGame()
        {
            // This clears only the end-of-game state and leaves the menu mode and the current page
            // unchanged.
            _EndGame = 0;
	    }
    }
}
