using Microsoft.Xna.Framework;

namespace Diplomatie
{
    /// <summary>
    /// Store saved datas
    /// </summary>
    internal class Storage_DS : Storage_EX
    {
        /// <summary>
        /// Create a Storage
        /// </summary>
        public Storage_DS(Game G, Data D) : base(G, D) { }
        
        /// <summary>
        /// Save data
        /// </summary>
        public override void saveData()
        {
            // Both overrides only forward to the base, so the saved layout is exactly that of
            // Storage_EX.
            base.saveData();
        }

        /// <summary>
        /// Load data
        /// </summary>
        public override void loadData()
        {
            base.loadData();
        }
    }
}
