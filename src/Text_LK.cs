/*
 * Sets up campaign dialogue on top of Text_EX. setSpeaker gives each dialogue number a Point, with
 * X matching the map whose opening uses that number: 0 for 5 to 7, up to 7 for 55 to 58.
 * setStartDialog queues the opening dialogues for the current map. setInteractDialog queues more
 * when the local player acts on certain kinds, and setEndDialog queues dialogue 1 through the
 * game's shared text object. Every dialogue these methods queue, other than 1, gets a speaker
 * here.
 */
using Microsoft.Xna.Framework;

namespace Diplomatie
{
    internal class Text_LK : Text_EX
    {
        #region Constructor

        public Text_LK(Game G, Data D) : base(G, D) { }

        #endregion

        #region Set

        protected override void setSpeaker()
        {
            // The base speakers are set first, then these entries.
            base.setSpeaker();
            setSpeaker(5, new Point(0, -1));
            setSpeaker(6, new Point(0, 0));
            setSpeaker(7, new Point(0, 0));
            setSpeaker(8, new Point(0, 0));
            setSpeaker(9, new Point(0, 0));
            setSpeaker(10, new Point(0, 0));
            setSpeaker(11, new Point(0, 0));
            setSpeaker(12, new Point(0, 1));
            // begin_border is set through the EDialog enum rather than by number.
            setSpeaker((int)EDialog.begin_border, new Point(0, 0));
            setSpeaker(25, new Point(0, 2));
            setSpeaker(13, new Point(1, 0));
            setSpeaker(14, new Point(1, 0));
            setSpeaker(15, new Point(1, 0));
            setSpeaker(16, new Point(1, 0));
            setSpeaker(17, new Point(1, 0));
            setSpeaker(18, new Point(1, 0));
            setSpeaker(28, new Point(1, 5));
            setSpeaker(29, new Point(1, 2));
            setSpeaker(19, new Point(2, 1));
            setSpeaker(20, new Point(2, 0));
            setSpeaker(21, new Point(2, 4));
            setSpeaker(22, new Point(2, 0));
            setSpeaker(23, new Point(2, 4));
            setSpeaker(32, new Point(3, 4));
            setSpeaker(33, new Point(3, 1));
            setSpeaker(34, new Point(3, 2));
            setSpeaker(35, new Point(3, 0));
            setSpeaker(36, new Point(3, 0));
            setSpeaker(37, new Point(3, 7));
            setSpeaker(38, new Point(4, 0));
            setSpeaker(39, new Point(4, 1));
            setSpeaker(40, new Point(4, 2));
            setSpeaker(41, new Point(5, 4));
            setSpeaker(42, new Point(5, 0));
            setSpeaker(31, new Point(5, 5));
            setSpeaker(43, new Point(5, 6));
            setSpeaker(44, new Point(5, 4));
            setSpeaker(45, new Point(5, 6));
            setSpeaker(46, new Point(6, 3));
            setSpeaker(47, new Point(6, 4));
            setSpeaker(48, new Point(6, 3));
            setSpeaker(49, new Point(6, 4));
            setSpeaker(50, new Point(6, 3));
            setSpeaker(51, new Point(6, 4));
            setSpeaker(52, new Point(6, 3));
            setSpeaker(53, new Point(6, 4));
            setSpeaker(54, new Point(6, 3));
            setSpeaker(55, new Point(7, 4));
            setSpeaker(56, new Point(7, 3));
            setSpeaker(57, new Point(7, 7));
            setSpeaker(58, new Point(7, 0));
        }

        #endregion

        #region Other functions

        public override void setEndDialog()
        {
            // This goes through _G.getText() rather than this object's own setDialog.
            _G.getText().setDialog(1);
        }

        public override void setStartDialog()
        {
            int gameKind = _D.getGameKind();
            int map = _D.getMapKind();
            // Only game kind 0 has openings. Maps 0 to 7 each queue their list in order; other
            // maps and kinds queue nothing.
            if (gameKind == 0)
            {
                if (map == 0)
                {
                    setDialog(5);
                    setDialog(6);
                    setDialog(7);
                }
                else if (map == 1)
                {
                    setDialog(13);
                }
                else if (map == 2)
                {
                    setDialog(19);
                }
                else if (map == 3)
                {
                    setDialog(32);
                    setDialog(33);
                    setDialog(34);
                    setDialog(35);
                }
                else if (map == 4)
                {
                    setDialog(38);
                    setDialog(39);
                }
                else if (map == 5)
                {
                    // Dialogue 31 is queued between 41 and 42 on this map.
                    setDialog(41);
                    setDialog(31);
                    setDialog(42);
                    setDialog(43);
                }
                else if (map == 6)
                {
                    setDialog(46);
                    setDialog(47);
                    setDialog(48);
                    setDialog(49);
                }
                else if (map == 7)
                {
                    setDialog(55);
                    setDialog(56);
                    setDialog(57);
                    setDialog(58);
                }
            }
        }

        internal override void setInteractDialog(int player, Point pos, int action, int kind)
        {
            int us = _G.getNetwork().getUs();
            // Only the local player's actions trigger dialogue.
            if (player == us)
            {
                // Kinds 4 and 6 fire when the player's count of that kind is exactly 2; kind 5
                // fires every time.
                if (kind == 4 && _D.getPlayer().getDecoNb(player, kind) == 2)
                {
                    _G.getText().setDialog(9);
                    _G.getText().setDialog(10);
                }
                if (kind == 5)
                {
                    _G.getText().setDialog(11);
                    _G.getText().setDialog(25);
                    _G.getText().setDialog(12);
                }
                if (kind == 6 && _D.getPlayer().getDecoNb(player, kind) == 2)
                {
                    _G.getText().setDialog(17);
                    _G.getText().setDialog(28);
                    _G.getText().setDialog(29);
                    _G.getText().setDialog(18);
                }
            }
        }

        #endregion
    }
}
