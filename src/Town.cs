using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;

namespace Diplomatie
{
    /// <summary>
    /// Camps 0-7 are players; camp i+8 is player i's second camp. Per-player tables hold 8 entries
    /// and are indexed modulo 8.
    /// </summary>
    class Town
    {
        //gère les stats du jeu

        private Game1 G;
        private Data D;
        private int townNb;//nb de town in game
        private int[,] ressource;//ressource dispo, sprimage en consommation
        private int[,] towerNb; //tours nb
        private int[] marketNb; //bazar nb
        private int[] embassyNb; //ambaissades nb
        private int[] camp;
        private int[,] totalRessources; //ressources gagnées
        private int[,] trade;//entraide/commerce
        private bool[,,] gift;//don/embargo, type de ress et camp

        private int[] groundNb; //bases
        private int[] wood,stone,gold,mill;//metier
        private int[] AI;//joueur,ia facile,normal+
        private int[] team;//équipe du joueur, si on veut jouer en 0v0
        
        //std
        private int[,] tradeNb;//stat sur le trade
        private int[,] giftNb;//stat sur le don

        public Town(Game1 G, Data D)
        {
            this.G = G;
            this.D = D;
            reset();
        }

        public void reset()
        {
            //réinitialise les get/set
            townNb = 0;
            // Sixteen camp slots, which is eight players with two camps each.
            int townMax = 8*2;//16 joueurs max
            ressource = new int[townMax, 4];
            totalRessources = new int[townMax, 4];
            camp = new int[townMax];
            groundNb = new int[townMax];
            wood = new int[townMax];stone = new int[townMax];gold = new int[townMax];mill = new int[townMax];
            towerNb = new int[townMax, 4];
            marketNb = new int[townMax];
            embassyNb = new int[townMax];
            trade = new int[townMax, 3];
            gift = new bool[townMax/2, townMax/2, 3];
            tradeNb = new int[8, 2];
            giftNb = new int[8, 2];
            team = new int[townMax / 2];
            AI = new int[townMax / 2];
            for (int i = 0; i < townMax/2; i++)
            {
                AI[i] = 0;//par défaut, joueur
                team[i] = i;
            }
            //tutos par defaut == full ai
            AI[4] = 1; AI[5] = 1; AI[6] = 1; AI[7] = 2;
        }

        private void resetTown(int camp)
        {
            //reset les échanges et les dons avec les campements vaincus
            int before = townNb;
            // townNb is capped at 8, the players that have gift rows, while clearing, then it is
            // restored.
            if (townNb > 8)
                townNb = 8;

            for (int i = 0; i < townNb; i++)//quand on perd on reset
                for (int j = 0; j < 3; j++)
                {//on reset les dons avec ce town si il est mort
                    // Gifts are only cleared once both of the player's camps, camp and camp+8,
                    // have no ground left.
                    if (getGroundNb(camp % 8) <= 0 && getGroundNb(camp % 8+8) <= 0)
                    {
                        gift[camp%8, i, j] = false;
                        gift[i, camp % 8, j] = false;
                    }
                }
            townNb = before;
            
            for (int i = 0; i < 3; i++)
                trade[camp, i] = 0;// Annulations des echanges
        }

        internal void updateLow()
        {
            //lancée toutes les secondes
            for (int i = 0; i < townNb; i++)//regen des ressources
            {
                updateRessources(i);
                updateTrade(i);

                // Gifts run per player (i below 8) and take resources from both camps i and i+8.
                if (i < 8 && !D.endGame)
                    updateGift(i);
            }
        }

        private void updateGift(int i)
        {
            int quantity = 0;
            int ressMax = getEmbassyCapacity(i);//on envoie seulement si on a de quoi mettre
            for (int j = 0; j < 8; j++)
            {
                for(int k=1; k<4; k++)
                    if (getGift(i,j,k-1))
                    {
                        quantity = 0;
                        // Each active gift uses up one embassy capacity of stock per camp that can
                        // pay it.
                        if (ressource[i, k] >= ressMax)
                        {//si on a les ressources, on envoie
                            useRessource(i,k, ressMax);
                            quantity ++;
                        }
                        if (ressource[i+8, k] >= ressMax)
                        {//si on a les ressources, on envoie
                            useRessource(i+8,k, ressMax);
                            quantity ++;
                        }
                        // quantity counts this gift's payments, so a gift that neither camp can
                        // pay is cancelled.
                        if (quantity == 0)//on a rien envoyé, donc pas de paix
                            setGift(i, j,k-1,false);
                        else//on ajoute la quantité totale envoyée pour les stats
                        { giftNb[i,0]+=ressMax; setEnnemyGain(i, j, k, ressMax); }
                    }
            }
        }

        private void setEnnemyGain(int i, int j, int ress, int quantity)
        {
            //on récupère les point selon son camp ennemi
            int b= 0;
            if(getGroundNb(j)>0)
            {
                addRessource(j,ress,quantity);
                b++;
            }
            // b counts the receiving player's camps that still have ground; with none left, the
            // gift is cancelled.
            if (getGroundNb(j+8) > 0)
            {
                addRessource(j + 8, ress, quantity);
                b++;
            }
            if (b == 0)
                setGift(i, j, ress-1, false);
            else//on a un camp actif, que l'ennemi
            {
                giftNb[j,1] += quantity;
            }
        }

        private void updateTrade(int i)
        {
            
            for (int j = 0; j < 3; j++)
            {
                if (trade[i, j] != 0)
                {//si on envoie quelque chose...pour l'ia
                    int transferts = trade[i, j];//on envoie le volume chargé
                    // The strict > keeps some stock: with capacity 20 and 10 transfers, 201 or
                    // more is needed to spend 200.
                    if (ressource[i, j] > transferts * getMarketCapacity(i))
                    {
                        useRessource(i, j, transferts * getMarketCapacity(i));//on reçoit la capacit du marché*nb de trans qu'on veux
                        tradeNb[i%8, 0] += transferts * getMarketCapacity(i);
                        // AI level 2 or above gets twice the return for each trade.
                        if (getAI(i) < 2)
                            addRessource(i, j + 1, transferts);
                        else
                            addRessource(i, j + 1, transferts*2);
                        tradeNb[i%8, 1] += transferts;
                    }
                }
            }
        }

        public int getGathered(int num, int type)
        {
            //permet de récupérer les ressources du jour
            //0 nourriture, 1 bois, 2 pierre, 3 or
            int gathered = 0;
            if (type == 0)
                gathered = groundNb[num] + 10 * mill[num];
            else if (type == 1)
                gathered = wood[num];
            else if (type == 2)
                gathered = stone[num];
            else
                gathered = gold[num];

            // This mirrors updateTrade for the daily forecast: the outgoing market cost is taken
            // off, and the yield is added to the next resource.
            if (type!=3&&trade[num,type] != 0&& ressource[num, type] > trade[num, type] * getMarketCapacity(num))
            {
                gathered -= trade[num, type] * getMarketCapacity(num);
            }
            if (type!= 0 && trade[num, type-1] != 0 && ressource[num, type-1] > trade[num, type-1] * getMarketCapacity(num))
            {
                gathered += trade[num, type-1];
            }
            if (type >0)
            {
                for (int i = 0; i < 8; i++)
                {
                    if (gift[num % 8, i , type - 1])
                        gathered -= getEmbassyCapacity(num);
                }
                // Incoming gifts are only checked for the first 8 camps, since gift rows exist
                // only for players.
                int max = townNb;
                if (max > 8)
                    max = 8;
                for (int i = 0; i < max; i++)
                {
                    if (gift[i, num % 8 , type - 1])
                        gathered += getEmbassyCapacity(i);
                }
            }

            return gathered;
        }
        private void updateRessources(int i)
        {
            //gestion des ressources
            if (getAI(i) >= 2 && i>=D.humanNb)//ia++
            {
                addRessource(i, 0, groundNb[i] +20* mill[i]);
                addRessource(i, 1, 2*wood[i]);
                addRessource(i, 2, 2*stone[i]);
                addRessource(i, 3, 2*gold[i]);
            }
            else
            {
                addRessource(i, 0, groundNb[i] + 10 * mill[i]);
                addRessource(i, 1, wood[i]);
                addRessource(i, 2, stone[i]);
                addRessource(i, 3, gold[i]);
            }
        }

        #region get/set
        internal int getTownNb()
        {
            return townNb;
        }

        internal int getRessource(int num, int ress)
        {
            return ressource[num, ress];
        }
        internal void useRessource(int _num, int _ress, int _quantity)
        {
            //utilise la ressource dont le volume est _quantitu
            ressource[_num, _ress] -= _quantity;
        }

        internal void addRessource(int _num, int _ress, int _quantity)
        {//on ajoute au compteur total et à ce que le joueur possède
            totalRessources[_num, _ress] += _quantity;
            ressource[_num, _ress] += _quantity;
        }

        internal int getTotalRessource(int num, int ress)
        {
            return totalRessources[num, ress];
        }

        internal int searchAlliedTown(int camp1)
        {
            //si on a 2 rois d'un même campements..on ajoute leurs Point,
            //sert pour les rois alliés pas détruits
            for (int i = 0; i < townNb; i++)
                if (camp[i] == camp1)
                    return i;
            return -1;
        }

        internal void changeTower(int camp, bool add, int level)
        {
            if (add)
                towerNb[camp, level]++;
            else
                towerNb[camp, level]--;

            // Once a camp has no towers at any level, its trades stop and its gifts may be
            // cleared.
            bool endGame = true;
            for (int i = 0; i < 4; i++)
            {
                if (towerNb[camp, i] != 0)
                    endGame = false;
            }
            if (endGame)
            {resetTown(camp); }

        }

        internal void addTown(int camp)
        {
            // New camps start with 1.5 times the building cost in food, which also counts toward
            // the total gathered.
            addRessource(camp, 0, D.buildingCost * 3 / 2);
            // townNb is the highest camp index plus one, so the loops also cover empty slots in
            // between.
            if (camp >= townNb)//on ajoute un campement
                townNb = camp + 1;
        }

        internal void changeGround(int camp, int val)
        {
            groundNb[camp] += val;
        }

        internal void changeWood(int camp, bool add)
        {
            if (add)
                wood[camp]++;
            else
                wood[camp]--;
        }

        internal void changeStone(int camp, bool add)
        {
            if (add)
                stone[camp]++;
            else
                stone[camp]--;
        }

        internal void changeGold(int camp, bool add)
        {
            if (add)
                gold[camp]++;
            else
                gold[camp]--;
        }

        internal void changeMill(int camp, bool add)
        {
            if (add)
                mill[camp]++;
            else
                mill[camp]--;
        }

        internal int getTowerNb(int camp, int level)
        {
            return towerNb[camp, level];
        }

        internal int getTrade(int camp, int ress)
        {
            return trade[camp, ress];
        }

        internal void setTrade(int num, int ress, int val)
        {
            // The network is told only on a real change, which avoids repeat sends.
            if (val != trade[num, ress])
            {
                G.getNetwork().sendTrade(num, ress, val);
                trade[num, ress] = val;
            }
        }

        internal void changeTrade(int num, int ress)
        {//change les échanges
            if (trade[num, ress] == 0)
            {
                setTrade(num,ress, 1);
                if (num == 0)
                    D.getTexte().setDialogue(11);
            }
            else
                if (trade[num, ress] == 1000)
                    setTrade(num,ress, 0);
                else
                    setTrade(num, ress,trade[num, ress] * 10);
        }
        internal int getTradeOrder(int camp, int ress)
        {//renvoie une valeur pour les varia, de 0 à 4
            int val = getTrade(camp,ress);
            if (val == 0)
                return 0;
            if (val == 1)
                return 1;
            if (val == 10)
                return 2;
            if (val == 100)
                return 3;
            if (val == 1000)
                return 4;
            // Any value outside that cycle returns -1.
            return -1;
        }

        public int getRelation(int camp, int camp2)
        {//renvoie les relations avec un autre joueur
            camp %= 8;
            camp2 %= 8;
            int x = 0;
            x = D.getTown().getTeamValue(camp, camp2);

            for (int i = 0; i < 3; i++)
            {
                if (gift[camp, camp2, i])
                    x++;
                if (gift[camp2, camp, i])
                    x++;
            }
            return x;
        }

        internal bool getGift(int num, int camp2, int ress)
        {//getter mtn
            num %= 8;
            camp2 %= 8;
            return gift[num, camp2, ress];
        }

        internal void changeGift(int num, int camp2, int ress)
        {//change les dons
            num %= 8;
            camp2 %= 8;
           setGift(num, camp2, ress, !gift[num, camp2, ress]);
        }

        internal void setGift(int num, int camp2, int ress, bool val)
        {
            num %= 8;
            camp2 %= 8;
            //on vérifie le stock d'ress d'ambassades
            int max = getEmbassyCapacity(num);
            // A gift can only be switched on if the sender has at least one embassy capacity of
            // that resource; otherwise the call does nothing.
            if (val && max <= ressource[num, ress+1])
            {
                if (num == 0)
                {
                    D.getTexte().setDialogue(18);
                    D.getTexte().setDialogue(19);

                }
                gift[num, camp2, ress] = val;
                G.getNetwork().sendGift(num, camp2, ress, val);//on envoie ca au réseau
            }
            // Switching a gift off always works and redraws the camp borders.
            if (!val)
            {
                gift[num, camp2, ress] = val;
                G.getNetwork().sendGift(num, camp2, ress, val);//on envoie ca au réseau
                D.getMap().updateCamp();
            }
        }

        internal int getMarketNb(int num)
        {
            return marketNb[num];
        }
        internal int getEmbassyNb(int num)
        {
            return embassyNb[num];
        }

        internal void changeEmbassy(int num, bool add)
        {
            if (add)
                embassyNb[num]++;
            else
                embassyNb[num]--;
        }
        internal void changeMarket(int num, bool add)
        {
            if (add)
                marketNb[num]++;
            else
                marketNb[num]--;
        }

        internal int getEmbassyCapacity(int num)
        {
            // Each building lowers the capacity by one, down to a floor of 5, which is reached at
            // 15 buildings.
            int x = 20 - embassyNb[num];
            if (x < 5)
                x = 5;
            return x;
        }

        internal int getMarketCapacity(int num)
        {
            int x = 20 - marketNb[num];
            if (x < 5)
                x = 5;
            return x;
        }
        internal int getGiftValue(int num, int camp2)
        {
            num %= 8;
            camp2 %= 8;
            int x = 0;
            for (int i = 0; i < 3; i++)
            {
                if (gift[num, camp2, i])
                    x++;
            }
            return x;
        }

        internal void setAI(int num, int val)
        {
            num %= 8;
            if (AI[num] != val)
            {
                AI[num] = val;
                // Only the host sends player settings to the others.
                if (G.multi == 1)//host
                    G.getNetwork().sendPlayerParam(num, true);
            }
        }
        internal int getAI(int num)
        {
            num %= 8;
            return AI[num];
        }
        internal void changeIA(int num)
        {//0 joueur, 1 ia relou, 2 ia génial
            num %= 8;
            AI[num]++;
            if (AI[num] == 3)
                AI[num] = 0;
        }

        internal void setTeam(int num, int val)
        {
            num %= 8;
            if (team[num] != val)
            {
                team[num] = val;
                if (G.multi == 1)//host
                    G.getNetwork().sendPlayerParam(num, true);
            }
        }
        internal int getTeam(int num)
        {
            num %= 8;
            return team[num];
        }
        internal void changeTeam(int num)
        {
            num %= 8;
            team[num]++;
            if (team[num] == 8)
            {
                team[num] = 0;
            }
        }
        internal int getTeamValue(int num, int camp2)
        {//on obtient les relations entre soi et les autres
            num %= 8;
            camp2 %= 8;

            if (num == camp2)
                return 1;//alliées
            else if ((team[num] == -1 || team[camp2] == -1))
                return 0;//neutres
            else if (team[num] != -1 && team[num] == team[camp2])
                return 1;//alliées
            else if (team[num] != -1 && team[num] != team[camp2])
                return -2;//ennemies
            return 0;
        }

        internal int getGroundNb(int num)
        {
            return groundNb[num];
        }
        internal int getTradeStat(int camp, int way)
        {
            return tradeNb[camp, way];
        }

        internal int getGiftStat(int camp, int way)
        {
            return giftNb[camp, way];
        }

        #endregion


        internal void partialReset()
        {
            // Only towers, ground and stock are cleared; trades, gifts, stats and townNb stay as
            // they are.
            towerNb = new int[16, 4];
            groundNb = new int[16];
            ressource = new int[16, 4];
        }
    }
}
