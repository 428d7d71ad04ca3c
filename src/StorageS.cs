/*
 * Both overrides only delegate to the base Storage save and load.
 */
using System.Xml.Serialization;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Diplomatie
{
    class StorageS : Storage 
    {
        public StorageS(Game G, Data D) : base(G, D) { }
        public override void saveData()
        {
            base.saveData();
        }
        public override void loadData()
        {
            base.loadData();
        } 
    }
}
