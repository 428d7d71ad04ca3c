using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using System.Xml.Serialization;
using System.IO;
using System.Xml;

namespace Diplomatie
{
    public class SaveInfo
    {
        public int music=6,sound=6,campaign=0;//on sauvegarde ces trois variables
    }
    class SaveManager
    {
        private Game1 G;
        private Data D;
        private SaveInfo SI;
        private SaveMap SM;

        private string path;
        public SaveManager(Game1 G, Data D)
        {
            this.G = G;
            this.D = D;
            SI = new SaveInfo();
            SM = new SaveMap();
            getPath();
        }
        private void getPath()
        {
            //permet de récupérer le path+remplacer les / par \\ 
            //sert à permettre la sauvegarde dans un autre OS que windows
            //attention, ça marche pas à tous les coups
            path = System.Reflection.Assembly.GetExecutingAssembly().GetName().CodeBase;
            // CodeBase is a URI that ends with the exe name plus ".exe" (4 characters), which gets
            // cut off here.
            string exeName = System.Reflection.Assembly.GetExecutingAssembly().GetName().Name;
            //on supprime la fin de root qui correspond au nom de l'exe
            int codeLength = path.Length;
            int exeNameLength = exeName.Length;
            path = path.Substring(0, codeLength - (exeNameLength+4));

            //on supprime le file:/, le file:\ sous windows
            codeLength = path.Length;
            path = path.Substring(8, codeLength - 8);

            //par soucis de compatibilité on remplace les "/" par des "\"
            path = path.Replace("/", "\\");
        }

        private string getFilename(int type)
        {
            //permet d'obtenir le path différent en fonction dutype de sauvegarde
            //0=sauvegarde généraliste des options
            //et 1=sauvegarde de la map sous forme de string
            string s = "";
            // Only type 0 has a file name; any other type gives an empty string, so File.Exists
            // fails and the options get saved.
            if (type == 0)
                s = path + "Content\\" + G.gameName + ".sav";
            return s;
        }

        internal void charger(int type)
        {
            //permet de charger les fichiers xml des options (0) ou de la map (1)
            string s = getFilename(type);
            if (File.Exists(s))
            {
                try
                {
                    using FileStream file = File.Open(s, FileMode.Open, FileAccess.Read);
                    XmlReaderSettings settings = new XmlReaderSettings();
                    // DTDs are blocked and no resolver is set, so the save XML cannot pull in
                    // external entities.
                    settings.DtdProcessing = DtdProcessing.Prohibit;
                    settings.XmlResolver = null;
                    XmlReader reader = XmlReader.Create(file, settings);
                    if (type == 0)
                    {
                        XmlSerializer x = new XmlSerializer(typeof(SaveInfo));
                        SI = (SaveInfo)x.Deserialize(reader);
                        loadData();
                    }
                    if (type == 1)
                    {
                        XmlSerializer x = new XmlSerializer(typeof(SaveMap));
                        SM = (SaveMap)x.Deserialize(reader);
                        loadMap();                       
                    }
                    file.Close();
                }
                catch
                {

                }

            }
            else
                G.getSaveManager().sauver();//save options de base
        }
        internal bool sauver()
        {
            // Copy the live values into SI first, or the old loaded values would be written back.
            // Returns false if the write fails.
            saveData();
            string s = getFilename(0);
            try
            {
                using FileStream file = File.Open(s, FileMode.Create, FileAccess.Write);
                XmlSerializer x = new XmlSerializer(typeof(SaveInfo));
                x.Serialize(file, SI);
                file.Close();
                return true;
            }
            catch
            {
            }
            return false;

        }

        private void saveData()
        {
            SI.campaign = G.campaign;
            SI.music = D.getSoundManager().getMusicVolume();
            SI.sound = D.getSoundManager().getSoundVolume();
        }
        private void loadData()
        {
            G.campaign = SI.campaign;
            D.getSoundManager().setMusicVolume(SI.music);
            D.getSoundManager().setSoundVolume(SI.sound);

        }
        private void loadMap()
        {
            // A mapSize of 0 means no map was stored, so the current map stays.
            if (SM.mapSize != 0)
            {//on attribue de nouvelles valeurs
                G.mapSize = new Point(SM.mapSize, SM.mapSize);
                D.getMap().reset();
                for (int i = 0; i < SM.mapSize; i++)
                    for (int j = 0; j < SM.mapSize; j++)
                    {
                        Point pos = new Point(i, j);
                        // ground and deco are row-major by i and must hold at least
                        // mapSize*mapSize entries.
                        D.getMap().setGround(pos, SM.ground[i * SM.mapSize + j]);
                        D.getMap().setDeco(pos, SM.deco[i * SM.mapSize + j]);
                    }
            }
        }

    }
}
