using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;

namespace Diplomatie
{
    class Texte
    {
        //Classe qui gère les textes
        //Le menu est géré à part dans la classe Menu dans Interface
        
        private Game1 G;
        private Data D;
        private string[] texte; //les phrases du jeu
        private string[,] dialogue;//numéro de l'événement et  sa ligne correspondante car on a plusieurs langages
        private bool[] eventDone; //stocke les événements déjà traités
        
        public Texte(Game1 G,Data D)
        {
            this.G = G;
            this.D = D;
            reset();
        }

        internal void reset()
        {
            loadTexte();
            loadDialogue();
        }


        public void loadTexte()
        {
            OText o=G.Content.Load<OText>("HUD/langage/text"+G.langage);
            int nb = o.nb;
            texte = new string[nb];
            for (int i = 0; i < nb; i++)
                texte[i] = o.text[i];
        }
        public void loadDialogue()
        {
            OText o = G.Content.Load<OText>("HUD/langage/Dial" + G.langage);
            int nb = o.nb;
            // Integer division drops a partial block: 20 lines give 2 dialogues, and the last 6
            // lines are never read.
            nb = nb / 7;//on a 7 lignes par dialogue environ
            eventDone = new bool[nb];
            dialogue = new string[nb, 6];
            for(int i=0;i<nb;i++)
                for(int j=0;j<6;j++)
                    dialogue[i,j]=o.text[i*7+j];
        }
        public string getTexte(int phrase)
        {
            return texte[phrase];
        }
        //dialogue
        internal string getDialogue(int num, int ligne)
        {
            return dialogue[num, ligne];
        }
        internal void setEventDone(int num)
        {
            eventDone[num] = true;
        }
        public bool setDialogue(int val)
        {
            //on vérifie déjà que l'évent n'a pas déjà eu lieu
            if (eventDone[val] || G.multi!=3)
                return false;//si l'event a déjà eu lieu:on n'affiche plus
            //on vérifie le monde, pour pas afficher des mauvaises phrases ...
            if (val < 20)//intro et infobulle
                if ((G.worldType != 7 || val >= 8) && (G.worldType != 0 || val <= 7 || val >= 14)
                    && (G.worldType != 1 || val <= 13))
                    return false;

            //==>on peut ajouter un event dans la case correspondante si elle est libre
            int i = 0;
            // No bound check: if every slot of D.dialogue is taken, this walks past the end and
            // throws.
            while (D.dialogue[i]!=-1)//on cherche une case libre pour l'event
                i++;
            D.dialogue[i] = val;
            return true;
        }

        /// <summary>
        /// type 0 total gathered, 1 trade stat, 2 gift stat, 3 tower count; any other type returns
        /// 0.
        /// </summary>
        internal int getValue(int camp, int type, int ress)
        {
            if (type == 0)
                return D.getTown().getTotalRessource(camp, ress);
            else if (type == 1)
                return D.getTown().getTradeStat(camp, ress);
            else if (type == 2)
                return D.getTown().getGiftStat(camp, ress);
            else if(type==3)
                return D.getTown().getTowerNb(camp,ress);
            return 0;
        }
    }
}
