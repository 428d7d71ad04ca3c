/*
 * Registers the speaker settings for Little Kingdom's dialogs on top of the base Text setup.
 * setSpeaker() first lets the base class do its own setup and then assigns a Point to each key
 * from 0 to 53. The keys include the numbers PlayerK passes to setDialog, such as 9, 31, 35 and 45
 * to 49.
 */
using Microsoft.Xna.Framework;


namespace Diplomatie
{
    class TextK : Text
    {
        //*******************************
        //* CONSTRUCTORIST
        //*******************************
        public TextK(Game G, Data D)
            : base(G,D)
        {
        }//constructor
        //*******************************
        //* METHODS
        //*******************************
        protected override void setSpeaker()
        {
            // The base setup runs first, so any value set below replaces what it assigned for the
            // same key.
            base.setSpeaker();
            // The calls are grouped by the Point's X value from 0 to 7, not by key, which is why
            // 19, 20, 23, 24 and 26 appear out of numeric order. Keys 21, 22 and 25 are not
            // assigned here and keep whatever the base setup gives them.
            setSpeaker(0, new Point(0, -1));
            setSpeaker(1, new Point(0, 0));
            setSpeaker(2, new Point(0, 0));
            setSpeaker(3, new Point(0, 0));
            setSpeaker(4, new Point(0, 0));
            setSpeaker(5, new Point(0, 0));
            setSpeaker(6, new Point(0, 0));
            setSpeaker(7, new Point(0, 1));
            setSpeaker(19, new Point(0, 0));
            setSpeaker(20, new Point(0, 2));
            setSpeaker(8, new Point(1, 0));
            setSpeaker(9, new Point(1, 0));
            setSpeaker(10, new Point(1, 0));
            setSpeaker(11, new Point(1, 0));
            setSpeaker(12, new Point(1, 0));
            setSpeaker(13, new Point(1, 0));
            setSpeaker(23, new Point(1, 5));
            setSpeaker(24, new Point(1, 2));
            setSpeaker(14, new Point(2, 1));
            setSpeaker(15, new Point(2, 0));
            setSpeaker(16, new Point(2, 4));
            setSpeaker(17, new Point(2, 0));
            setSpeaker(18, new Point(2, 4));
            setSpeaker(27, new Point(3, 4));
            setSpeaker(28, new Point(3, 1));
            setSpeaker(29, new Point(3, 2));
            setSpeaker(30, new Point(3, 0));
            setSpeaker(31, new Point(3, 0));
            setSpeaker(32, new Point(3, 7));
            setSpeaker(33, new Point(4, 0));
            setSpeaker(34, new Point(4, 1));
            setSpeaker(35, new Point(4, 2));
            setSpeaker(36, new Point(5, 4));
            setSpeaker(37, new Point(5, 0));
            setSpeaker(26, new Point(5, 5));
            setSpeaker(38, new Point(5, 6));
            setSpeaker(39, new Point(5, 4));
            setSpeaker(40, new Point(5, 6));
            setSpeaker(41, new Point(6, 3));
            setSpeaker(42, new Point(6, 4));
            setSpeaker(43, new Point(6, 3));
            setSpeaker(44, new Point(6, 4));
            setSpeaker(45, new Point(6, 3));
            setSpeaker(46, new Point(6, 4));
            setSpeaker(47, new Point(6, 3));
            setSpeaker(48, new Point(6, 4));
            setSpeaker(49, new Point(6, 3));
            setSpeaker(50, new Point(7, 4));
            setSpeaker(51, new Point(7, 3));
            setSpeaker(52, new Point(7, 7));
            setSpeaker(53, new Point(7, 0));
        }//method
    }//class
}//namespace
