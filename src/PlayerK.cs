/*
 * Keeps the per-player economy for Little Kingdom. It tracks building counts (_Deco), trade orders
 * (_Trade) and the total ever gained (_TotalGather) for 26 player slots. updateLow adds each
 * player's income and then runs its trades. The value, trade-rate and bribe-rate methods turn
 * building counts into prices that setTreaty charges. reset() must run before any other method,
 * because it allocates the arrays they index.
 */
using Microsoft.Xna.Framework;


namespace Diplomatie
{
    class PlayerK : Player
    {
        //      0 \
        //         -   Wood
        //      4 /
        // 5 Tree farm
        // 6 Market
        //      8 \
        //         -   Rock
        //      12 /
        // 9 Rock farm
        // 10 Massif
        //      16   --  Water
        // 13 Bay
        //      17 IceForge
        private int[,] _Deco;
        /// <summary>
        /// _Trade[num, ress] is a standing order that converts resource ress into ress + 1, so only
        /// indexes 0 to 2 exist.
        /// </summary>
        private int[,] _Trade;
        /// <summary>
        /// Running total of everything ever added per player and resource; spending never lowers
        /// it.
        /// </summary>
        private int[,] _TotalGather;

        //*******************************
        //* CONSTRUCTORIST
        //*******************************
        public PlayerK(Game G, Data D)
            : base(G, D)
        {
        }

        //*******************************
        //* INITIALIZE
        //*******************************
        public override void reset()
        {
            base.reset();
            // Fixed count of player slots; every array here is sized by it, so any num must be
            // below 26.
            int nb = 26;
            _Trade = new int[nb, 3];
            _Deco = new int[nb, 20];
            _TotalGather=new int[nb, 4];
        }//method
        internal override void add(int player)
        {
            base.add(player);
            // A new player starts with one and a half building costs in coin; the multiplication
            // comes before the integer division, so a cost of 101 gives 151.
            addResource(player, 0, _D.getBuildingCost()*3/2);
        }//method
        //*******************************
        //* METHODS
        //*******************************
        protected override void reset(int num)
        {
            // Clears the player's trade orders and then queues the dialogs tied to that player
            // index.
            for (int i = 0; i < 3; i++)
            {
                _Trade[num, i] = 0;
            }
            if(1==num)
            {
                _G.getText().setDialog(47);
            }//if Blue
            if (2==num)
            {
                _G.getText().setDialog(35);
                _G.getText().setDialog(46);
            }//if Yellow
            if (4==num)
            {
                _G.getText().setDialog(39);
            }//if Cyan
            if (5==num)
            {
                _G.getText().setDialog(48);
            }//if Green
            if (24==num)
            {
                _G.getText().setDialog(40);
                _G.getText().setDialog(45);
            }//if Blank
            if (25==num)
            {
                _G.getText().setDialog(31);
                _G.getText().setDialog(32);
                _G.getText().setDialog(49);
            }//if Red
        }//method
        //*******************************
        //* RESSOURCES
        //*******************************
        internal override void addResource(int num, int ress, int quantity)
        {
            base.addResource(num, ress, quantity);
            // Every gain passes through here, including trade output and the AI level 2 doubling,
            // so the statistic counts those as well.
            _TotalGather[num, ress] += quantity;
        }//method
        internal override bool hasEnoughRessource(int num, Point cost)
        {
            // cost.X is the amount and cost.Y the resource index; an exact match counts as enough.
            if (getResource(num, cost.Y) >= cost.X)
            {
                return true;
            }//if enough
            else
            {
                return false;
            }//if not enough
        }//method
        internal override int getTrade(int num, int ress)
        {
            return (_Trade[num, ress]);
        }
        internal override void setTrade(int num, int ress, int val)
        {
            _Trade[num, ress] = val;
        }
        internal override bool isAlive(int num)
        {
            // Checks building indexes 4, 8, 12 and 16; a player with none of these is dead.
            for (int deco=0; deco < 4; deco++)
            {
                if (0 != getDecoNb(num, 4 + deco * 4))
                {
                    return (true);
                }//if building
            }//for build
            // A dead player has its trades cleared and its dialogs queued through reset(num) each
            // time this check fails.
            reset(num);
            return (false);
        }

        internal override void updateLow()
        {
            for (int num=0; num < getNb(); num++)
            {
                // Income is added before trades run, so this update's income can already fund a
                // trade.
                updateRessources(num);
                updateTrade(num);
            }//for num player
        }//method

        private void updateRessources(int num)
        {
            // One coin per building at index 0 plus ten per building at index 17; e.g. 3 and 2
            // give 3 + 20 = 23.
            int coin = getDecoNb(num, 0) + getDecoNb(num, 17)*10;
            addResource(num, 0, coin);
            for (int ress = 1; ress < 4; ress++)
            {
                addResource(num, ress, _Deco[num, ress]);
            }//for ress
            // At AI level 2, a player that isPlaying reports as false receives the whole income a
            // second time.
            if (2==_D.getAILevel()
                && false==_D.isPlaying(num))
            {
                addResource(num, 0, coin);
                for (int ress = 1; ress < 4; ress++)
                {
                    addResource(num, ress, _Deco[num, ress]);
                }//for ress
            }//if AI player
            // The dialog is requested on every update in which a playing player's coin income is
            // 50 or more.
            if(50<=coin && _D.isPlaying(num))
            {
                _G.getText().setDialog(9);
            }//if first massive gain
            
        }//method
        
        private void updateTrade(int num)
        {
            for (int ress = 0; ress < 3; ress++)
            {
                if (0 != _Trade[num, ress])
                {
                    int trade = _Trade[num, ress];
                    // The stock must be strictly greater than the cost; e.g. an order of 10 at
                    // rate 20 needs more than 200 and turns 200 of ress into 10 of ress + 1.
                    if (getResource(num, ress) > trade * getTradeRate(num))
                    {
                        useResource(num, ress, trade * getTradeRate(num));
                        addResource(num, ress + 1, trade);
                        // This check looks only at the AI level, so the doubled output applies to
                        // every player.
                        if (2 == _D.getAILevel())
                        {
                            addResource(num, ress + 1, trade);
                        }//if AI2
                    }//if enough coin
                }//if trade
            }//for ress
        }//method
        public override int getGathered(int num, int type, bool trade)
        {
            // Predicts one update's gain of a resource using the same formulas as updateRessources
            // and updateTrade, without the AI level 2 doubling.
            int result = 0;
            if (0==type)
            {
                result = _Deco[num, type] + 10*getDecoNb(num, 17);
            }//if coin
            else
            {
                result = _Deco[num, type];
            }//if not Coin
            if (trade)
            {
                // 3 != type is tested first, so _Trade is never read at column 3; resource 3 is
                // never spent by a trade.
                if (3 != type && 0 != _Trade[num, type] && getResource(num, type) > _Trade[num, type] * getTradeRate(num))
                {
                    result -= _Trade[num, type] * getTradeRate(num);
                }//if spending on this ressource
                // Coin (type 0) never receives from a trade, which also keeps type - 1 from
                // reaching -1.
                if (0 != type && 0 != _Trade[num, type - 1] && getResource(num, type - 1) > _Trade[num, type - 1] * getTradeRate(num))
                {
                    result += _Trade[num, type - 1];
                }//if receving on this ressource
            }//if consideration of trade
            return (result);
        }//method
        internal int getGatherStat(int num, int ress)
        {
            return (_TotalGather[num, ress]);
        }//method
        internal override void changeTrade(int num, int ress)
        {
            // Steps the order through 0, 1, 10, 100, 1000 and then back to 0 on each call.
            if (0 == _Trade[num, ress])
            {
                setTrade(num, ress, 1);
            }//if off
            else if (1000 == _Trade[num, ress])
            {
                setTrade(num, ress, 0);
            }//if max
            else
            {
                setTrade(num, ress, _Trade[num, ress] * 10);
            }//if middle
        }//method
        internal override int getTradeRate(int num)
        {
            // Cost of one traded unit: 100 / (markets + 1) in integer division, never below 2;
            // e.g. 0 markets give 100, 4 give 20, 60 give 1, which is raised to 2.
            int trade = 100 / (getDecoNb(num, 6)+1);
            if (2>trade)
            {
                trade = 2;
            }//if under min trade
            return (trade);
        }//method
        internal override int getBribeRate(int num)
        {
            // The same formula as the trade rate, driven by buildings at index 10.
            int bribeRate = 100 / (getDecoNb(num, 10)+1);
            if (2>bribeRate)
            {
                bribeRate = 2;
            }//if under min trade
            return (bribeRate);
        }//method
        internal override int getTreatyPrice(int num, int treaty, int ress)
        {
            // Peace (treaty 0) is free. Other treaties cost the target's build value plus its gain
            // for the resource, times the hero's bribe rate. For example, (40 + 5) × 20 = 900, or
            // 9000 for a fusion (treaty 2).
            if (0==treaty)
            {
                return (0);
            }//if peace
            int price = 0;
            price += getValue(num, ress, 0);
            price += getValue(num, ress, 1);
            price *= getBribeRate(_D.getHero());
            if (2==treaty)
            {
                return (price * 10);
            }//if fusion
            return (price);
        }//method
        internal override void setTreaty(int num, int num2, int treaty)
        {
            // All-or-nothing: every resource's price is checked before any is spent, and when one
            // falls short the treaty is silently not made.
            bool offer = true;
            for (int ress = 0; ress < 4; ress++)
            {
                int price = getTreatyPrice(num2, treaty, ress);
                if (price > getResource(num, ress))
                {
                    offer = false;
                }//if not enough
            }//for ress
            if (offer)
            {
                for (int ress = 0; ress < 4; ress++)
                {
                    int price = getTreatyPrice(num2, treaty, ress);
                    useResource(num, ress, price);
                }//for ress
                // The treaty is recorded before any fusion so that _D.fuse runs after
                // base.setTreaty.
                base.setTreaty(num, num2, treaty); 
                if (2==treaty)
                {
                    _D.fuse(num, num2);
                }//if fusion
            }//if offerable
        }//method

        public override int getValue(int num)
        {
            int value = 0;
            for (int ress = 0; ress < 4; ress++)
            {
                // Each resource's build value and gain are weighted by that resource's scale from
                // Data.
                value += getValue(num, ress, 0) * _D.getResourceScale(ress);
                value += getValue(num, ress, 1) * _D.getResourceScale(ress);
            }//for ress
            return (value);
        }//method
        public override int getValue(int num, int ress, int type)
        {
            int value=0;
            // Any type other than 0 or 1 yields 0.
            if(0==type)
            {
                value = getBuildValue(num, ress);
            }//if building cost
            if (1== type)
            {
                value = getGathered(num, ress, false);
            }//if building gain
            return (value);
        }//method
        private int getBuildValue(int num, int ress)
        {
            // Buildings at indexes 4, 8, 12 and 16 weigh 20 each and the others weigh 10; resource
            // 3 counts only index 16.
            int value = 0;
            if (0 == ress)
            {
                value += 20 * getDecoNb(num, 4);
                value += 10 * getDecoNb(num, 5);
                value += 10 * getDecoNb(num, 6);
            }//if Coin
            if (1 == ress)
            {
                value += 20 * getDecoNb(num, 8);
                value += 10 * getDecoNb(num, 9);
                value += 10 * getDecoNb(num, 17);
            }//if second ressource
            if (2 == ress)
            {
                value += 20 * getDecoNb(num, 12);
                value += 10 * getDecoNb(num, 10);
                value += 10 * getDecoNb(num, 13);
            }//if third ressource
            if (3 == ress)
            {
                value += 20 * getDecoNb(num, 16);
            }//if fourth ressource
            return (value);
        }//method
        public override int getDecoNb(int num, int deco)
        {
            return (_Deco[num, deco]);
        }//method
        internal override void addDeco(int num, bool add, int build)
        {
            // A num of -1 resets the network, as in Player.
            if (num == -1)
            {
                // The -1 case returns before any array access, so it never indexes _Deco.
                base.addDeco(num, add, build);
                return;
            }
            if (true==add)
            {
                _Deco[num, build]++;
            }//if add
            else
            {
                _Deco[num, build]--;
            }//if else
        }//method

    }//class
}//nampspace
