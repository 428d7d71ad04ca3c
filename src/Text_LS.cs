/*
 * Supplies dialog data for play: setSpeaker pairs each dialog id with a Point, and setStartDialog
 * and setEndDialog pick which ids to pass to setDialog. The choice comes from the game kind and
 * map kind read from the shared Data object. Game kind 0 has eight map branches and game kind 1
 * has three. Every id queued by the two dialog methods is registered in setSpeaker, and each map's
 * closing ids are numerically above its opening ids.
 */
using Microsoft.Xna.Framework;

namespace Diplomatie {
    class Text_LS : Text_EX {
        public Text_LS(Game G, Data D) : base(G, D) {
        }

        /// <summary>
        /// Calls base.setSpeaker before adding its own entries. The two-argument setSpeaker calls
        /// below are a different overload, so they do not recurse into this method.
        /// </summary>
        protected override void setSpeaker() {
            base.setSpeaker();

            // Speaker order is as follows:
            // <Name> <Image Column> <Image Row>

            // Kingdom SP
            setSpeaker(28, new Point(0, -1));
            // Within each group the Point's X stays fixed and only Y changes; this group uses X 0,
            // and the Training group after it keeps X 0 as well.
            setSpeaker(29, new Point(0, 0));
            setSpeaker(30, new Point(0, 1));
            setSpeaker(31, new Point(0, 3));

            // Training
            setSpeaker(32, new Point(0, 1));
            setSpeaker(33, new Point(0, 0));
            // Y runs from -1 up to 7 across the table, and a Point may repeat, as (0, 0) does for
            // ids 29, 33 and 36.
            setSpeaker(34, new Point(0, 7));
            setSpeaker(35, new Point(0, 1));
            setSpeaker(36, new Point(0, 0));

            // Taunting Time
            setSpeaker(37, new Point(1, 0));
            // Adjacent ids may share a Point: 38 and 39 both map to (1, 4), though setStartDialog
            // queues 38 and setEndDialog queues 39.
            setSpeaker(38, new Point(1, 4));
            setSpeaker(39, new Point(1, 4));
            setSpeaker(40, new Point(1, 0));

            // Avoidance
            setSpeaker(41, new Point(2, 0));
            setSpeaker(42, new Point(2, 4));
            setSpeaker(43, new Point(2, 0));
            setSpeaker(44, new Point(2, 3));
            setSpeaker(45, new Point(2, 3));
            setSpeaker(46, new Point(2, 4));

            // Do Not Resist
            setSpeaker(47, new Point(3, 1));
            setSpeaker(48, new Point(3, 0));
            setSpeaker(49, new Point(3, 6));
            setSpeaker(50, new Point(3, 0));
            setSpeaker(51, new Point(3, 6));
            setSpeaker(52, new Point(3, 1));
            setSpeaker(53, new Point(3, 0));

            // Conspire
            setSpeaker(54, new Point(4, 7));
            setSpeaker(55, new Point(4, 0));
            setSpeaker(56, new Point(4, 5));
            setSpeaker(57, new Point(4, 0));
            setSpeaker(58, new Point(4, 0));
            setSpeaker(59, new Point(4, 5));

            // Momento
            setSpeaker(60, new Point(5, 0));
            setSpeaker(61, new Point(5, 3));
            setSpeaker(62, new Point(5, 1));
            setSpeaker(63, new Point(5, 3));
            setSpeaker(64, new Point(5, 0));
            setSpeaker(65, new Point(5, 3));

            // Cannon Fodder
            setSpeaker(66, new Point(6, 0));
            setSpeaker(67, new Point(6, 6));
            // Ids 66 to 74 form the largest group: setStartDialog queues three of them and
            // setEndDialog the other six.
            setSpeaker(68, new Point(6, 7));
            setSpeaker(69, new Point(6, 0));
            setSpeaker(70, new Point(6, 6));
            setSpeaker(71, new Point(6, 0));
            setSpeaker(72, new Point(6, 6));
            setSpeaker(73, new Point(6, 0));
            setSpeaker(74, new Point(6, 1));

            // Finale
            setSpeaker(75, new Point(7, -1));
            setSpeaker(76, new Point(7, 1));
            setSpeaker(77, new Point(7, 3));
            setSpeaker(78, new Point(7, 0));
            setSpeaker(79, new Point(7, 5));
            setSpeaker(80, new Point(7, 7));
            setSpeaker(81, new Point(7, 4));
            setSpeaker(82, new Point(7, 0));

            // PVP

            // Thunder
            setSpeaker(5, new Point(8, 1));
            // The earlier groups use X 0 to 7; from here X is 8 for Thunder and Tropical, 9 for
            // Snow and 10 for Gecko.
            setSpeaker(6, new Point(8, 0));
            setSpeaker(7, new Point(8, 0));
            setSpeaker(8, new Point(8, 1));

            // Tropical
            setSpeaker(9, new Point(8, 1));
            setSpeaker(10, new Point(8, 1));
            setSpeaker(11, new Point(8, 1));
            setSpeaker(12, new Point(8, 0));
            setSpeaker(13, new Point(8, 1));
            setSpeaker(14, new Point(8, 1));

            // Snow
            setSpeaker(15, new Point(9, 1));
            setSpeaker(16, new Point(9, 5));
            setSpeaker(17, new Point(9, 4));
            setSpeaker(18, new Point(9, 0));

            // These ids stay in X 9, and setEndDialog's Snow branch queues 21 and 22 from this
            // block.
            setSpeaker(19, new Point(9, 1));
            setSpeaker(20, new Point(9, 5));
            setSpeaker(21, new Point(9, 0));
            setSpeaker(22, new Point(9, 1));

            // Gecko
            setSpeaker(23, new Point(10, 1));
            // setStartDialog queues 23, 24 and 25 from this group and setEndDialog queues 27.
            setSpeaker(24, new Point(10, 0));
            setSpeaker(25, new Point(10, 1));
            setSpeaker(26, new Point(10, 1));
            setSpeaker(27, new Point(10, 0));
        }

        /// <summary>
        /// Queues the current map's closing ids with one setDialog call per id, in ascending order.
        /// Game kind is read once, so at most one of the two ifs matches. Any other game kind, or
        /// an unmatched map kind, queues nothing. For example, game kind 0 with map kind 6 makes
        /// six calls, 69 through 74.
        /// </summary>
        public override void setEndDialog() {
            // _D is not declared in this class, so it is the Data held by the Text_EX base.
            int gameKind = _D.getGameKind();
            int mapKind = _D.getMapKind();

            // Continuous
            if (gameKind == 0) {
                // Kingdom SP

                // Training
                if (mapKind == 0) {
                    // Map kind 0 ends with 33 to 36, above the 28 to 31 that setStartDialog queues
                    // for the same map kind.
                    setDialog(33);
                    setDialog(34);
                    setDialog(35);
                    setDialog(36);
                }
                // Taunting Time
                else if (mapKind == 1) {
                    setDialog(39);
                    setDialog(40);
                }
                // Avoidance
                else if (mapKind == 2) {
                    setDialog(45);
                    setDialog(46);
                }
                // Do not Resist
                else if (mapKind == 3) {
                    setDialog(51);
                    setDialog(52);
                    setDialog(53);
                }
                // Conspire
                else if (mapKind == 4) {
                    setDialog(57);
                    setDialog(58);
                    setDialog(59);
                }
                // Momento SP
                else if (mapKind == 5) {
                    setDialog(62);
                    setDialog(63);
                    setDialog(64);
                    setDialog(65);
                }
                // Cannon Fodder
                else if (mapKind == 6) {
                    setDialog(69);
                    setDialog(70);
                    setDialog(71);
                    setDialog(72);
                    setDialog(73);
                    setDialog(74);
                }
                // Finale
                else if (mapKind == 7) {
                    setDialog(80);
                    setDialog(81);
                    setDialog(82);
                }
            }
            // PVP
            if (gameKind == 1) {
                // Thunder
                if (mapKind == 0) {
                    // Game kind 1 endings are short: one id for map kinds 0 and 2, two for map
                    // kind 1.
                    setDialog(14);
                }
                // Snow
                else if (mapKind == 1) {
                    setDialog(21);
                    setDialog(22);
                }
                // Gecko Forest
                else if (mapKind == 2) {
                    setDialog(27);
                }
            }
        }

        /// <summary>
        /// Uses the same branches as setEndDialog but queues each map's opening ids. For example,
        /// game kind 1 with map kind 1 makes four calls, 15 through 18, while setEndDialog uses 21
        /// and 22 for that map.
        /// </summary>
        public override void setStartDialog() {
            int gameKind = _D.getGameKind();
            int mapKind = _D.getMapKind();

            // Continuous
            if (gameKind == 0) {

                // Kingdom SP
                if (mapKind == 0) {
                    setDialog(28);
                    setDialog(29);
                    setDialog(30);
                    setDialog(31);
                }
                // Taunting Time
                else if (mapKind == 1) {
                    setDialog(37);
                    setDialog(38);
                }
                // Avoidance
                else if (mapKind == 2) {
                    setDialog(41);
                    setDialog(42);
                    setDialog(43);
                    setDialog(44);
                }
                // Do not Resist
                else if (mapKind == 3) {
                    setDialog(47);
                    setDialog(48);
                    setDialog(49);
                    setDialog(50);
                }
                // Conspire
                else if (mapKind == 4) {
                    setDialog(54);
                    setDialog(55);
                    setDialog(56);
                }
                // Momento SP
                else if (mapKind == 5) {
                    setDialog(60);
                    setDialog(61);
                }
                // Cannon Fodder
                else if (mapKind == 6) {
                    setDialog(66);
                    setDialog(67);
                    setDialog(68);
                }
                // Finale
                else if (mapKind == 7) {
                    // Map kind 7 has the longest opening, five ids from 75 to 79; 75 is one of
                    // only two setSpeaker entries with Y -1.
                    setDialog(75);
                    setDialog(76);
                    setDialog(77);
                    setDialog(78);
                    setDialog(79);
                }
            }
            // PVP
            if (gameKind == 1) {

                // Thunder
                if (mapKind == 0) {
                    // Ids 5 to 8 are the lowest ids registered in this class's setSpeaker.
                    setDialog(5);
                    setDialog(6);
                    setDialog(7);
                    setDialog(8);
                }
                // Snow
                else if (mapKind == 1) {
                    setDialog(15);
                    setDialog(16);
                    setDialog(17);
                    setDialog(18);
                }
                // Gecko Forest
                else if (mapKind == 2) {
                    setDialog(23);
                    setDialog(24);
                    setDialog(25);
                }
            }
        }
    }
}
