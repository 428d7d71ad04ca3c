/*
 * Loads the current language's interface strings and the dialog lines for shared and mission
 * events, then queues dialog events for display in a four-slot first-in, first-out queue.
 * setDialog plays each event at most once and only if its speaker's mission matches the current
 * one; getActual reads the head and checkDialogue drops it after it is shown. init must run before
 * any lookup, and reset must follow init so _EventDone covers every event.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using DataType;

namespace Diplomatie
{
    class Text
    {
        protected Game _G;
        protected Data _D;

        String[] _Text; 
        String[,] _Dialog;
        Boolean[] _EventDone;
		/// <summary>
		/// X is the mission number an event belongs to, -1 meaning any mission; Y is set to the
		/// local player for events 1 and 2.
		/// </summary>
		protected Point[] _Speaker;
		int _Language;
        int[] _ToRead;
        int _EventNb;


        public Text(Game G, Data D)
        {
            _G = G;
            _D = D;

            // _EventNb is still zero here, so _EventDone stays empty until reset runs again after
            // init.
            reset();
        }

		public virtual void reset()
		{
			_ToRead = new int[4];
			for (int a = 0; a < 4; a++)
				_ToRead[a] = -1;
			_EventDone = new bool[_EventNb];
		}
        
		protected virtual void setSpeaker()
		{
			int	us = _G.getNetwork().getUs();

			setSpeaker(1, new Point(-1, us));
			setSpeaker(2, new Point(-1, us));
		}

        public String getText(int num)
        {
            return (_Text[num]);
        }
        
        internal String getDialog(int num, int row)
        {
			return (_Dialog[num, row]);
        }

        internal void setEventDone(int num)
        {
			_EventDone[num] = true;
        }
        
        public Point getSpeaker(int val)
        {
			if (val == 1 || val == 2)
				return (new Point(-1, _G.getNetwork().getUs()));
			return (_Speaker[val]);
		}

        internal void setLanguage(int val)
        {
            _Language = val;
        }
        
        public int getActual()
        {
            return (_ToRead[0]);
        }

        protected void setSpeaker(int num, Point value)
        {
			_Speaker[num] = value;
        }

		public void init()
		{
			OText text = _G.Content.Load<OText>("Language/text" + _Language);
    		int nb = text.nb;
    		_Text = new String[nb];
    		for(int a = 0; a < nb; a++)
    			_Text[a] = text.text[a];

			OText missionDial = _G.Content.Load<OText>("Language/Dial");
			OText sharedDial = _G.Content.Load<OText>("Language/Dial");
			_EventNb = 5;
			if (_G.getShortName() != "_")
			{
				missionDial = _G.Content.Load<OText>("Language/Dial" + _G.getShortName());
				// Each event takes seven entries, of which the first six are used; 21 mission
				// entries give 5 + 3 = 8 events.
				_EventNb = _EventNb + (missionDial.nb / 7);
			}

			_Dialog = new String[_EventNb, 6];
			for (int a = 0; a < _EventNb; a++)
				for (int b = 0; b < 6; b++)
				{
					if (a < 5)	
						_Dialog[a, b] = sharedDial.text[a * 7 + b];
					else
						_Dialog[a, b] = missionDial.text[(a - 5) * 7 + b];
				}
			_Speaker = new Point[_EventNb];
			for (int a = 0; a < _EventNb; a++)
				_Speaker[a] = new Point(-1, -1);
			
			setSpeaker();
		}

		bool	inThisMission(int val)
		{
			// Example: map kind 3 in game kind 1 gives mission 3 + 8 = 11.
			int mission = _D.getMapKind() + 8 * _D.getGameKind();

			if (mission == getSpeaker(val).X || getSpeaker(val).X == -1)
				return (true);
			return (false);
		}

		public bool	setDialog(int val)
		{
				if (_EventDone[val] == false) // On ne veux dire le dialogue qu'une fois
				{
					// Events 1 and 2 skip the game kind and mission checks.
					if (_D.getGameKind() < 3 && inThisMission(val)
						|| (val == 1 || val == 2)) //and in this mission
					{
						setEventDone(val);

						int b = 0;
						// Finds the first free slot; with all four taken, b reaches 4 and nothing
						// is queued.
						for (; b < 4 && _ToRead[b] != -1; b++)	;
						
						if (b != 4)
						{
							_ToRead[b] = val;
							return (true);
						}
					}
				}
			return (false);
		}

        internal void checkDialogue()
        {
            if (_ToRead[0] != -1)
            {
                // Shifts the queue forward and frees the last slot.
                for (int a = 0; a < 3; a++)
                    _ToRead[a] = _ToRead[a + 1];
                _ToRead[3] = -1;
            }
        }

        internal bool noDialogue()
        {
            if (_ToRead[0] != -1)
                return (false);
            return (true);
        }

		virtual public void setStartDialog() {}
		virtual public void setEndDialog() {}
		virtual internal void setInteractDialog(int player, Point pos, int action, int kind) {}


    }
}
