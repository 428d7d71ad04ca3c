/*
 * Holds per-player state for 26 slots: resources, team, treaty matrix, score history and counters,
 * with scoring, liveness and trade left as virtual hooks for a subclass. Teams are read per index
 * modulo 6, and every team change rebuilds the treaty matrix from scratch through setTreaty(),
 * overwriting pairwise treaties set earlier. update reorders _Power by getScore so
 * getMorePowerfull can report rank order, and setHistory records each slot's score under the
 * current turn.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace Diplomatie
{
    class Player
    {
        protected Game _G;
        protected Data _D;

        int _Nb;
        const int _Max = 26;

        int[] _Team;//-1 ennemi, 0 ordre des joueurs
        /// <summary>
        /// Indexed [player, resource kind] with four kinds; hasEnoughRessource reads a cost Point
        /// as X = quantity and Y = kind, so (5, 2) needs at least 5 of kind 2.
        /// </summary>
        int[,] _Resource;

        int[,] _Treaty;
        /// <summary>
        /// Player indices ordered by score, strongest first once update has run; reset starts it as
        /// the identity 0..25.
        /// </summary>
        int[] _Power;
        
        /// <summary>
        /// One score per player per turn, so turn numbers must stay below 30000.
        /// </summary>
        int[,] _History;
        int[,] _Deco;// Deco = histoire sur l'avancement de la partie, nombre de ...

        public Player(Game G, Data D)
        {
            _G = G;
            _D = D;
            reset();
        }

        public virtual void reset()
        {
            _Resource = new int[getMax(), 4];

            _Team = new int[getMax()];
            _Treaty = new int[getMax(), getMax()];

            _Deco = new int[getMax(), 20]; // Deco = histoire sur l'avancement de la partie, nombre de ...
            _History = new int[getMax(), 30000];

            _Power = new int[getMax()];
            for (int a = 0; a < getMax(); a++)
                _Power[a] = a;

            setNoTeam();
        }
        protected virtual void reset(int num){}
        
        
        internal int getMax()
        {
        	return (_Max);
        }
        
        internal int getNb()
        {
        	return (_Nb);
        }
        
        internal int getTeam(int num)
        {
            return (_Team[num]);
        }
        
        internal int getResource(int num, int ress)
        {
            return (_Resource[num, ress]);
        }
        
        internal void useResource(int num, int ress, int quantity)
        {
            _Resource[num, ress] -= quantity;
        }

        internal virtual void addResource(int num, int ress, int quantity)
        {
            _Resource[num, ress] += quantity;
        }

        internal void setResource(int num, int ress, int quantity)
        {
        	_Resource[num, ress] = quantity;
        }
        

        public void setNoTeam()
        {
            for (int a = 0; a < getMax(); a++)
                _Team[a] = -1;
            setTreaty();
        }

        internal void setTeam(int num, int val)
        {
            _Team[num] = val;
            setTreaty();
        }

        internal void changeTeam(int num)
        {
        	// Slots sharing an index modulo 6 form one group; the team cycles -1, 0 … 5 and back
        	// to -1, and is copied to num, num+6, num+12 and num+18. Example: num = 8 becomes 2,
        	// and slots 2, 8, 14 and 20 take the new team.
        	num %= 6;
            _Team[num]++;
            
            if (_Team[num] == 6)
                _Team[num] = -1;
            for (int a = num; a < 4 * 6; a = a + 6)
                _Team[a] = _Team[num];
            setTreaty();
            
            // Only the server broadcasts the changed parameters.
            if (_G.getNetwork().isServer())
                _G.getNetwork().sendParam();
        }

        private void setTreaty()
        {

            for (int a = 0; a < getMax(); a++)
            {
                // Fills only b >= a and mirrors each value, keeping the matrix symmetric: 2 on the
                // diagonal, 1 for two slots below 24 with the same team, 0 when either is teamless
                // or the teams differ.
                for (int b = a;b < getMax(); b++)
                {
                    if (a == b)
                        _Treaty[a, b] = 2;
                    else if (_Team[a % 6] == -1 || _Team[b % 6] == -1)
                    {
                        _Treaty[a, b] = 0;
                        _Treaty[b, a] = 0;
                    }
                    else if (a < 24 && b < 24 && _Team[a % 6] == _Team[b % 6])
                    {
                        _Treaty[a, b] = 1;
                        _Treaty[b, a] = 1;
                    }
                    else
                    {
                        _Treaty[a, b] = 0;
                        _Treaty[b, a] = 0;
                    }
                }
            }

        }

        virtual internal bool hasEnoughRessource(int num, Point cost)
        {
            if (getResource(num, cost.Y) >= cost.X)
                return (true);
            return (false);
        }

		internal void update()
		{
			// Ten bubble-sort passes ordering by descending score; a low score can sink many
			// places in one pass, but a higher one climbs only one rank per pass, so an entry
			// rises at most ten ranks per call.
			for (int a = 0; a < 10; a++)
			{
				for (int b = 0; b < 25; b++)
				{
					int one = _Power[b];
					int two = _Power[b + 1];
					if (getScore(one) < getScore(two))
					{
						_Power[b] = two;
						_Power[b + 1] = one;
					}
				}
			}
		}
		
		virtual internal void add(int num)
		{
			// Keeps _Nb one past the highest slot ever added; a lower index leaves it unchanged.
			if (num >= _Nb)
				_Nb = num + 1;
		}
		
		internal int getTreaty(int num, int num2)
		{
			// -1 stands for no player and returns -1 instead of indexing the matrix.
			if (num == -1 || num2 == -1)
				return (-1);
			return (_Treaty[num, num2]);
		}
		
		virtual internal void setTreaty(int num, int num2, int treaty)
		{
			_Treaty[num, num2] = treaty;
			_Treaty[num2, num] = treaty;
		}
		
		internal int getMorePowerfull(int rank)
		{
			return (_Power[rank]);
		}


		internal void setHistory ()
		{
			int turn = _D.getTurn();
		
			for (int a = 0; a < getMax(); a++)
				_History[a, turn] = getScore(a);
		}
		
		internal int getHistory(int num, int time)
		{
			return (_History[num, time]);
		}
		
		internal void setNb(int val)
		{
			_Nb = val;
		}

		virtual internal bool isAlive(int num){return (false);}
		virtual public int getScore(int num, int type, int ress){return (-1);}
		virtual public int getScore(int num){return (1);}
		virtual public int getGathered(int num, int ress, bool trade){return (-1);}

		virtual public void newTurn()
		{
			for (int a = 0; a < getNb(); a++)
				if (isAlive(a))
					updateResource(a);
		}
		
		
		public virtual int getDecoNb(int num, int deco)
		{
			return (_Deco[num, deco]);
		}
				
		internal virtual void addDeco(int num, bool add, int deco)
		{
			// A -1 player resets the network instead of changing a counter.
			if (num == -1)
			{
				_G.getNetwork().reset(false);
				return;
			}
			if (add)
				_Deco[num, deco] = _Deco[num, deco] + 1;
			else
				_Deco[num, deco] = _Deco[num, deco] - 1;
		}
		
		
		virtual internal int getTreatyPrice(int num, int num2, int treaty, int ress){return (-1);}
        virtual internal int getTrade(int num, int ress){return (-1);}
		virtual internal void changeTrade(int num, int ress){}
        virtual internal void setTrade(int num, int ress, int quantity){}
        virtual internal int getTradeRate(int num){return (-1);}
        virtual internal int getBribeRate(int num){return (-1);}

		virtual protected void updateResource(int i){}
		
		virtual internal int getCard(int num, int i){return (-1);}
		virtual internal void setCard(int num, int pos, int val){}
    }
}
