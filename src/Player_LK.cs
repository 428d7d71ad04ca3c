/*
 * Runs the player economy: income from deco counts, trades that turn one resource into the next,
 * treaties bought with resources, and scores. reset sizes the per-player trade and gather tables,
 * so it must run before add, addResource or any trade call. newTurn runs the base turn and then
 * every player's trade. Each addResource call, including the starting grant and trade output, also
 * adds to _TotalGather, which getGatherStat reads back. getGathered repeats the yield formula of
 * updateResource, so a change to the yield rules has to be made in both.
 */
namespace Diplomatie
{
    using Microsoft.Xna.Framework;

    #region LP_CLASS
    class Player_LK : Player_EX    
    {
        /// <summary>
        /// Trade level per player for resources 0 to 2; a non-zero level t sends t * 100 of that
        /// resource into the next one on each newTurn.
        /// </summary>
        int   [,]   _Trade;
        /// <summary>
        /// Running total of every quantity passed to addResource, per player and per resource 0 to
        /// 3.
        /// </summary>
        int   [,]   _TotalGather;
        public Player_LK(Game G, Data D) : base(G, D) { }

        public override void reset()
        {
            base.reset();
            int nb = getMax();
            _Trade       = new int[nb, 3];
            _TotalGather = new int[nb, 4];
        }
        internal override void add(int num)
        {
            base.add(num);
            // Starting grant of 375 of resource 0, which is also counted in _TotalGather.
            addResource(num, 0, 375);
        }
        public override void newTurn()
        {
            base.newTurn();

            for(int i = 0; i < getNb(); i++)
                updateTrade(i);
        }
        /// <summary>
        /// Clears this player's trades; certain player numbers also queue fixed dialogs. isAlive
        /// calls it whenever it finds no deco of kind 0.
        /// </summary>
        protected override void reset(int num)
        {
            for(int i = 0; i < 3; i++)
                _Trade[num,i] = 0;
            if(num == 1)
                _G.getText().setDialog(52);
            if(num == 2)
            {
                _G.getText().setDialog(40);
                _G.getText().setDialog(51);
            }
            if(num == 4)
                _G.getText().setDialog(44);
            if(num == 5)
                _G.getText().setDialog(53);
            if(num == 24)
            {
                _G.getText().setDialog(45);
                _G.getText().setDialog(50);
            }
            if(num == 25)
            {
                _G.getText().setDialog(36);
                _G.getText().setDialog(37);
                _G.getText().setDialog(54);
            }
        }
        internal override void addResource(int num, int ress, int quantity)
        {
            base.addResource(num, ress, quantity);
            _TotalGather[num,ress] += quantity;
        }
        /// <summary>
        /// cost.X is the amount and cost.Y the resource index; e.g. (50, 2) needs at least 50 of
        /// resource 2.
        /// </summary>
        internal override bool hasEnoughRessource(int num, Point cost)
        {
            if(getResource(num, cost.Y) >= cost.X)
                return(true);
            return(false);
        }
        internal override int getTrade(int num, int ress)
        {
            return(_Trade[num,ress]);
        }
        internal override void setTrade(int num, int ress, int val)
        {
            _Trade[num,ress] = val;
        }
        /// <summary>
        /// A player lives while holding at least one deco of kind 0; each check that finds none
        /// calls reset again.
        /// </summary>
        internal override bool isAlive(int num)
        {
            if(getDecoNb(num, 0) > 0)
                return(true);
            reset(num);
            return(false);
        }

        protected override void updateResource(int num)
        {
            // Resource 0 yields one per deco of kind 0 plus ten per deco of kind 17, so counts of
            // 4 and 2 give 24. Resources 1 to 3 yield one per deco of the same index.
            int res1 = getDecoNb(num, 0) + getDecoNb(num, 17) * 10;
            addResource(num, 0, res1);
            for(int i = 1; i < 4; i++)
                addResource(num,i, getDecoNb(num,i));
            // At AI level 2, for a player whose isPlaying is false, the kind 17 bonus and
            // resources 1 to 3 are paid a second time, but not the kind 0 part.
            if(_D.getAILevel() == 2 && !_G.getNetwork().isPlaying(num))
            {
                addResource(num, 0, getDecoNb(num, 17) * 10);
                for(int i = 1; i < 4; i++)
                    addResource(num,i, getDecoNb(num,i));
            }
            // Dialog 14 is raised only for playing players, once the resource 0 yield reaches 50.
            if(res1 >= 50 && _G.getNetwork().isPlaying(num))
                _G.getText().setDialog(14);
        }
        private void updateTrade(int num)
        {
            for(int i = 0; i < 3; i++)
            if(_Trade[num,i] != 0)
            {
                int trade = _Trade[num,i];
                // Holdings must exceed the cost strictly: at level 10 with rate 3, holdings of
                // 1500 spend 1000 and gain 30 of the next resource, while exactly 1000 trades
                // nothing.
                if(getResource(num, i) > trade * 100)
                {
                    useResource(num, i, trade * 100);
                    addResource(num, i+1, trade * getTradeRate(num));
                    if(_D.getAILevel() == 2 && !_G.getNetwork().isPlaying(num))
                        addResource(num, i+1, trade);
                }
            }
        }
        /// <summary>
        /// Predicts one turn's yield of a resource from the same counts as updateResource, without
        /// the AI bonus. With trade set, outgoing trade is subtracted and incoming trade from the
        /// resource below is added, under the same strict holding test as updateTrade; resource 3
        /// never trades out and resource 0 never receives.
        /// </summary>
        public override int getGathered(int num, int type, bool trade)
        {
            int result = 0;
            if(type == 0)
                result = getDecoNb(num,type) + 10 * getDecoNb(num, 17);
            else
                result = getDecoNb(num,type);
            if(trade)
            {
                if(type != 3 && _Trade[num,type] != 0 && getResource(num,type) > _Trade[num,type] * 100)
                    result -= _Trade[num,type] * 100;
                if(type != 0 && _Trade[num,type-1] != 0 && getResource(num,type-1) > _Trade[num,type-1] * 100)
                    result += _Trade[num,type-1] * getTradeRate(num);
            }
            return(result);
        }
        internal int getGatherStat(int num, int ress)
        {
            return(_TotalGather[num, ress]);
        }
        /// <summary>
        /// Steps the level through 0, 1, 10, 100 and back to 0.
        /// </summary>
        internal override void changeTrade(int num, int ress)
        {
            if(_Trade[num, ress] == 0)
                setTrade(num, ress, 1);
            else if(_Trade[num, ress] == 100)
                setTrade(num, ress, 0);
            else
                setTrade(num, ress, _Trade[num, ress] * 10);
        }
        internal override int getTradeRate(int num)
        {
            // One plus the count of deco kind 6, capped at 50.
            int marcheCount = getDecoNb(num, 6) + 1;
            if(marcheCount > 50)
                marcheCount = 50;
            return(marcheCount);
        }
        internal override int getBribeRate(int num)
        {
            // Starts at 20 and falls by one per deco of kind 10, never below 1; e.g. 5 such decos
            // give 15.
            int bribeRate = 20 - getDecoNb(num, 10);
            if(bribeRate < 1)
                bribeRate = 1;
            return(bribeRate);
        }
        /// <summary>
        /// Treaty 0 is free. Otherwise the price is num2's build score plus gathered score in that
        /// resource, times num's bribe rate, and ten times that for treaty 2: a score of 30 at rate
        /// 15 costs 450, or 4500.
        /// </summary>
        internal override int getTreatyPrice(int num, int num2, int treaty, int ress)
        {
            if(treaty == 0)
                return(0);
            int score = getScore(num2, ress, 0) + getScore(num2, ress, 1);
            score *= getBribeRate(num);
            if(treaty == 2)
                return(score * 10);
            return(score);
        }
        /// <summary>
        /// All or nothing: all four prices are checked before anything is spent. On success the
        /// treaty is written to the network, paid, applied, the two players are fused for treaty 2,
        /// and map ownership is refreshed.
        /// </summary>
        internal override void setTreaty(int num, int num2, int treaty)
        {
            bool good = true;
            for(int i = 0; i < 4; i++)
            {
                int price = getTreatyPrice(num, num2, treaty, i);
                if(price > getResource(num, i))
                    good = false;
            }
            if(good)
            {
                _G.getNetwork().writeTreaty(num, num2, treaty);
                for(int i = 0; i < 4; i++)
                {
                    int price = getTreatyPrice(num, num2, treaty, i);
                    useResource(num, i, price);
                }
                base.setTreaty(num, num2, treaty);
                if(treaty == 2)
                    _D.fuse(num, num2);
                _D.getMap().updateOwner();
            }
        }
        /// <summary>
        /// Sums build and gathered scores over all four resources, each weighted by the resource
        /// scale from Data.
        /// </summary>
        public override int getScore(int num)
        {
            int points = 0;
            for(int i = 0; i < 4; i++)
            {
                points += getScore(num, i, 0) * _D.getResourceScale(i);
                points += getScore(num, i, 1) * _D.getResourceScale(i);
            }
            return(points);
        }
        public override int getScore(int num, int ress, int type)
        {
            int score = 0;
            if(type == 0)
                score = getBuildScore(num, ress);
            // Gathered scores ignore trade, so trade settings never change the score; any other
            // type scores 0.
            if(type == 1)
                score = getGathered(num, ress, false);
            return(score);
        }

        /// <summary>
        /// Weights are 20 or 10 per deco of the listed kinds; e.g. resource 0 with two of kind 4
        /// and three of kind 6 scores 70. Resource 3 counts only kind 16.
        /// </summary>
        private int getBuildScore(int num, int ress)
        {
            int score = 0;
            if(ress == 0)
            {
                score += 20 * getDecoNb(num, 4);
                score += 10 * getDecoNb(num, 5);
                score += 10 * getDecoNb(num, 6);
            }
            if(ress == 1)
            {
                score += 20 * getDecoNb(num, 8);
                score += 10 * getDecoNb(num, 9);
                score += 10 * getDecoNb(num, 17);
            }
            if(ress == 2)
            {
                score += 20 * getDecoNb(num, 12);
                score += 10 * getDecoNb(num, 10);
                score += 10 * getDecoNb(num, 13);
            }
            if(ress == 3)
            {
                score += 20 * getDecoNb(num, 16);
            }
            return(score);
        }
    }
    #endregion
}
