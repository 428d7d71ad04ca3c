using Microsoft.Xna.Framework;

namespace Diplomatie
{
    /// <summary>
    /// Adds a "Turn" button to the base menu and caps campaign progression.
    /// </summary>
    internal class Menu_DS : Menu_EX
    {
        #region Constructor

        public Menu_DS(Game G, Data D) : base(G, D) { }

        #endregion

        #region Init

        /// <summary>
        /// Init menu button
        /// </summary>
        public override void init()
        {
            base.init();
            addButton(11, new Vector2(10.0f, 500.0f), 1, 1.0f, "Turn");
        }

        #endregion

        #region Get

        /// <summary>
        /// Return campaign
        /// </summary>
        /// <param name="num">game kind</param>
        /// <returns>campaign map reached, capped at 0</returns>
        internal override int getCampaign(int num)
        {
            int reached = base.getCampaign(num);
            if (reached > 0)
            {
                return 0;
            }
            return reached;
        }

        #endregion
    }
}
