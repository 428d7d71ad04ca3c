using Microsoft.Xna.Framework;

namespace Diplomatie
{
    class Window
    {
        protected Game _G;
        protected Data _D;

        private Vector2 _Start;
        private Point _CaseStart, _CaseEnd;
        private Point _MaxSize;
        private Point _Size = new Point(800, 450);

        /// <summary>
        /// Constructor of the class Window.
        /// </summary>
        public Window(Game G, Data D)
        {
            _G = G;
            _D = D;
            reset();
        }
		 
        /// <summary>
        /// Reset the Window.
        /// </summary>
        public void reset()
        {
            // The view size is taken from the game area as width minus X and height minus Y.
            _Size = new Point(_G.getGameArea().Width - _G.getGameArea().X,
                _G.getGameArea().Height - _G.getGameArea().Y);
            Point map = _D.getMap().getSize();
            Vector2 caseSize = _D.getCaseSize();
            // The full map size in pixels, the number of cases times the case size.
            _MaxSize = new Point((int)(map.X * caseSize.X), (int)(map.Y * caseSize.Y));
        }

        /// <summary>
        /// Set the size of the window.
        /// </summary>
        protected void setSize(Point val)
        {
            _Size = val;
        }

        /// <summary>
        /// Get the start case.
        /// </summary>
        internal Point getStartCase()
        {
            return _CaseStart;
        }

        /// <summary>
        /// Get the end case.
        /// </summary>
        internal Point getEndCase()
        {
            return _CaseEnd;
        }

        /// <summary>
        /// Get the window start value.
        /// </summary>
        internal Vector2 getStart()
        {
            return _Start;
        }

        /// <summary>
        /// Get the size of the window.
        /// </summary>
        internal Point getScreenSize()
        {
            return _Size;
        }

        /// <summary>
        /// Move the position of the window.
        /// </summary>
        internal void movePos(Point dec)
        {
            _Start.X += dec.X;
            _Start.Y += dec.Y;
            checkBorder();
            update();
        }

        /// <summary>
        /// Set the position of the window.
        /// </summary>
        internal void setPos(Vector2 pos)
        {
            _Start.X = (int)(pos.X - _Size.X / 2);
            _Start.Y = (int)(pos.Y - _Size.Y / 2);
            checkBorder();
            update();
        }

        /// <summary>
        /// Reset the window on the map boundaries.
        /// </summary>
        private void checkBorder()
        {
            Point map = _D.getMap().getSize();
            Vector2 caseSize = _D.getCaseSize();
            if (_Start.X < 0) { _Start.X = 0; }
            // Up to half a case of margin is allowed at the top and past the right and bottom
            // edges.
            if (_Start.Y < -caseSize.Y / 2) { _Start.Y = (int)(-caseSize.Y / 2); }
            if (_Start.X > _MaxSize.X - _Size.X + caseSize.X / 2)
                _Start.X = (int)(_MaxSize.X - _Size.X + caseSize.X / 2);
            if (_Start.Y > _MaxSize.Y - _Size.Y + caseSize.Y / 2)
                _Start.Y = (int)(_MaxSize.Y - _Size.Y + caseSize.Y / 2);

            // When the map is smaller than the view, the start is halved on that axis.
            if (caseSize.X * map.X < _Size.X)
            { _Start.X = _Start.X / 2; }
            if (caseSize.Y * map.Y < _Size.Y)
            { _Start.Y = _Start.Y / 2; }

            // One case before the first visible one is included so partly shown cases are drawn.
            _CaseStart.X = (int)(_Start.X / caseSize.X) - 1;
            _CaseStart.Y = (int)(_Start.Y / caseSize.Y )- 1;
        }

        /// <summary>
        /// Update the window view.
        /// </summary>
        public void update()
        {
            Vector2 caseSize = _D.getCaseSize();
            Point map = _D.getMap().getSize();
            if (_CaseStart.X < -1) { _CaseStart.X = -1; }
            if (_CaseStart.Y < -1) { _CaseStart.Y = -1; }
            // One case past the last visible one is included, but never beyond the map.
            _CaseEnd.X = (int)((_Start.X + _Size.X) / caseSize.X) + 1;
            _CaseEnd.Y = (int)((_Start.Y + _Size.Y) / caseSize.Y) + 1;
            if (_CaseEnd.X > map.X) { _CaseEnd.X = map.X; }
            if (_CaseEnd.Y > map.Y) { _CaseEnd.Y = map.Y; }
        }

        internal void setZoomPos(float scale)
        {
            // The current view centre is scaled with the zoom and the view is centred on it again,
            // keeping the same point in the middle.
            Vector2 center = new Vector2(( getStart().X+ getScreenSize().X / 2), getStart().Y + getScreenSize().Y / 2);
            center = new Vector2(center.X * scale, center.Y * scale);
            setPos(center);
        }
    }
}
