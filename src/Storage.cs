/*
 * Keeps game settings and three campaign values in an XML file named after the game, in the
 * Content folder beside the executable. save copies live settings into the Save object through
 * saveData and then serializes it. load deserializes the file and pushes the values back through
 * loadData. Both of these are virtual, so subclasses can extend them.
 */
using Microsoft.Xna.Framework;
using System.Reflection;
using System.Xml.Serialization;
using System.IO;

namespace Diplomatie
{
    class Storage
    {
        protected Game _G;
        protected Data _D;
        private Save _Save;
        private string _Path;

        public Storage(Game G, Data D) 
        { 
            _G = G;
            _D = D;
            // Starts with an empty Save so saveData and getSave work before any load.
            _Save = new Save();
            initPath();
        }

        protected Save getSave() { return _Save; }

        private void initPath()
        {
            _Path = Assembly.GetExecutingAssembly().Location;
            _Path = Path.GetDirectoryName(_Path);
        }
        private string getFilename()
        {
            return Path.Combine(_Path, "Content", _G.getName() + ".sav");
        }
        
        internal bool load()
        {
            string fileName = getFilename();
            // A missing file or any failure while reading or applying returns false; if loadData
            // throws partway, _Save is already replaced and some settings are already applied.
            if (File.Exists(fileName))
            {
                try
                {
                    using FileStream fs = File.Open(fileName, FileMode.Open, FileAccess.Read);
                    XmlSerializer ser = new XmlSerializer(typeof(Save));
                    _Save = (Save)ser.Deserialize(fs);
                    loadData();
                    fs.Close();
                    return true;
                }
                catch { }
            }
            return false;
        }
        internal bool save()
        {
            // Copy current state into _Save before writing it out. Returns false if the write
            // fails.
            saveData();
            string fileName = getFilename();
            try
            {
                using FileStream fs = File.Create(fileName);
                XmlSerializer ser = new XmlSerializer(typeof(Save));
                ser.Serialize(fs, _Save);
                fs.Close();
                return true;
            }
            catch{}
            return false;
        }

        public virtual void saveData()
        {
            _Save._Music = _G.getAudio().getMusicVolume();
            _Save._Sound = _G.getAudio().getSoundVolume();
            _Save._FullScreen = _G.isFullScreen();
            _Save._Resolution = _G.getResolution().X;
            _Save._Campaign0 = _G.getMenu().getCampaign(0);
            _Save._Campaign1 = _G.getMenu().getCampaign(1);
            _Save._Campaign2 = _G.getMenu().getCampaign(2);
        }
        public virtual void loadData()
        {
            _G.getAudio().setMusicVolume(_Save._Music);
            _G.getAudio().setSoundVolume(_Save._Sound);
            _G.setFullScreen(_Save._FullScreen);
            // Only the width is stored, and the height is rebuilt with integer division: 1024
            // gives 768 and 1366 gives 1024, so the result always has a 4:3 shape.
            _G.setResolution(new Point(_Save._Resolution, _Save._Resolution * 3 / 4));
            _G.getMenu().setCampaign(0, _Save._Campaign0);
            _G.getMenu().setCampaign(1, _Save._Campaign1);
            _G.getMenu().setCampaign(2, _Save._Campaign2);
        }
    }
}
