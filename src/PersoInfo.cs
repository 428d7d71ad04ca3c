namespace Diplomatie
{//caractérisitiques des persos pour la class Data
//voir sheet
    class PersoInfo
    {
        //classe de stockage des infos sur les armées (STR/DEX/DEF/EYE)
        //pour le choix du combat
        private int[] STR,DEX,DEF,EYE;//forces
        private int[] typeAttack;//type d'attaque 0 en pv, 1 en STR
        private int[] shootGraph;//graphique des projectiles si ils en ont
        private int[] ressource;//on return les ress de la case
        //0 villageois,1 footman,2 berserk,3 archer,4 mage,5 chevalier,6 bélier,7 auto,8 gallion,9 bateau
        //10 chevalerie,11 sanglier,12 baliste,13 chevalier d'or,14 destrier,15 catapulte,16 canon,17 mage de fer,18 paladin
        //19 roi foot, 20 roi archer, 21 roi mage, 22 roi goth+,23 roi goth-,24 roi kado+, 25 roi kado-
        //26 anaconda,27 requin,28 piranha,29 méduse,30 eel,31 adjudant,32 admiral,33 sea baliste,34 sea mage de fer

        #region set
        private int typeNb = 7+17+8+4;//types de joueurs correspondants

        public PersoInfo()
        {
            STR = new int[typeNb];
            DEX = new int[typeNb];
            DEF = new int[typeNb];
            EYE = new int[typeNb];
            typeAttack = new int[typeNb];
            shootGraph = new int[typeNb];
            ressource = new int[typeNb];
            //on initialise à 0, avec la liste dispo
            setInfo();
        }

        private void setInfo()
        {//on affecte les points de chaque players d'un campement
            for (int i = 0; i < typeNb; i++)
            {
                // Every type except the villager (type 0) uses projectile graphic 1 and attacks in
                // STR mode.
                shootGraph[i] = 1;
                // A ressource of -1 means the type gives no resource from its case.
                ressource[i] = -1;
                if (i == 0)
                {
                    shootGraph[i] = 0;
                    STR[i] = 2;
                    DEX[i] = 2;
                    DEF[i] = 2;
                    EYE[i] = 4;
                    typeAttack[i] = 0;
                }
                else
                {
                    STR[i] = 2;
                    DEX[i] = 2;
                    DEF[i] = 2;
                    EYE[i] = 4;
                    typeAttack[i] = 1;
                }
            }
        }
        #endregion
        #region return

        internal int getSTR(int num)
    {
        return STR[num];
    }
        internal int getDEX(int num)
        {
            return DEX[num];
        }
        internal int getDEF(int num)
        {
            return DEF[num];
        }
        internal int getEYE(int num)
        {
            return EYE[num];
        }
        internal int getTypeAtt(int num)
        {
            return typeAttack[num];
        }
        internal int getShootGraph(int num)
        {
            return shootGraph[num];
        }

        internal int getRessource(int num)
        {
            return ressource[num];
        }
        #endregion
    }
}
