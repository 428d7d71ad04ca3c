using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;

namespace Diplomatie
{
    /// <summary>
    /// Base class whose members do nothing and return -1 or (-1,-1), meaning no path or aim, so a
    /// game can run with no computer player logic.
    /// </summary>
    class AI
    {
        protected Game _G;
        protected Data _D;

        /// <summary>
        /// Constructor of the class AI.
        /// </summary>
        public AI(Game G, Data D)
        {
            _G = G;
            _D = D;
        }

        /// <summary>
        /// Reset the aims.
        /// </summary>
        public virtual void reset()
        {
        }

        /// <summary>
        /// Reset the path.
        /// </summary>
        public virtual void resetPath()
        {
        }

        /// <summary>
        /// Return the closer case to the start which has been visited.
        /// </summary>
        /// <returns>The closest visited case.</returns>
        public virtual int getPath(Point pos)
        {
            return -1;
        }

        /// <summary>
        /// Return the Aim.
        /// </summary>
        /// <param name="pos">The case.</param>
        /// <returns>The reference to the case aimed.</returns>
        public virtual int getAim(int player, Point pos)
        {
            return -1;
        }

        /// <summary>
        /// Read the list of point to do according to the distance value.
        /// </summary>
        /// <returns>The point closest from the goal to do.</returns>
        public virtual Point readList()
        {
            return new Point(-1,-1);
        }

        /// <summary>
        /// Add a point in the current list,
        /// push the path of the point,
        /// check if the point is already in the list.
        /// </summary>
        /// <param name="pos">The point to add.</param>
        /// <param name="pas">The pas value of the point.</param>
        /// <param name="dist">The distance value of the point.</param>
        public virtual void addList(Point pos, int pas, int dist)
        {
        }

        /// <summary>
        /// Return the closer case to the goal.
        /// upload the local list of case to do,
        /// find the minimal path and the shortest distance,
        /// put de value in _Path,
        /// search next case to do, if already in list,
        /// update the case.
        /// </summary>
        /// <param name="from">The goal.</param>
        /// <param name="to">The start.</param>
        public virtual void setPath(Point from, Point to)
        {
        }

        /// <summary>
        /// From a case, clean the path ran by a troop
        /// reset the array _ By putting value to -1 everywhere,
        /// reset the progression of the path already taken,
        /// put the minimum displacement valor on all the way.
        /// </summary>
        /// <param name="aim">The troop which move.</param>
        /// <param name="pos">The aim of this troop.</param>
        public virtual void cleanPath(Point aim, Point pos)
        {
        }

        /// <summary>
        /// For a closer case, randomly choose a case to to.
        /// If it move the troop to the aim, the AI reset them.
        /// </summary>
        /// <param name="pos">The troop which will move.</param>
        public virtual void followPath(Point pos)
        {
        }

        /// <summary>
        /// Try to find a route to an aim for all troop,
        /// if the both aim are alligned, the path is cleaned,
        /// but if it's impossible we try to find it manualy.
        /// </summary>
        public virtual void launch()
        {
        }

        /// <summary>
        /// Move all the troops of all the players.
        /// </summary>
        public virtual void moveTroop()
        {
        }

        /// <summary>
        /// Move the troop on the given case.
        /// </summary>
        public virtual void moveTroop(Point pos)
        {
        }

        /// <summary>
        /// Look for all tribes and determine all aims to win.
        /// </summary>
        public virtual void searchAim()
        {
        }

        /// <summary>
        /// Choose an aim for the troop on the given case.
        /// </summary>
        public virtual void setAim(int player, Point pos)
        {
        }
    }

    /// <summary>
    /// Best-first path search toward a target, with a per-player distance field used to pick
    /// targets.
    /// </summary>
    class AI_EX : AI
    {
        /// <summary>
        /// Path arrays used to find turn way.
        /// </summary>
        private int[,] _Path;

        /// <summary>
        /// Aim arrays corresponding to all aims which can be do.
        /// </summary>
        private int[,,] _Aim;

        /// <summary>
        /// List of cases used to find turn way.
        /// </summary>
        private Point[] _List;

        /// <summary>
        /// Distance arrays used to look for closer cases.
        /// </summary>
        private int[] _ListVal;

        private bool[] _ListDone;

        /// <summary>
        /// Done values used to find when the algo finish to choose cases.
        /// </summary>
        private int _ListDoneNb;

        /// <summary>
        /// ToDo value used to find when the algo finish to choose cases.
        /// </summary>
        private int _ListToDoNb;

        /// <summary>
        /// Max value used to limit _List.
        /// </summary>
        private int _Max=1000;

        /// <summary>
        /// Constructor of the class AI.
        /// </summary>
        public AI_EX(Game G, Data D)
            : base(G, D)
        {
        }

        /// <summary>
        /// Reset the aims.
        /// </summary>
        public override void reset()
        {
            Point mapSize = _D.getMap().getSize();
            // One layer per player, 26 in all; every index passed as a player must stay below 26.
            _Aim = new int[26, mapSize.X, mapSize.Y];
        }

        /// <summary>
        /// Reset the path.
        /// </summary>
        public override void resetPath()
        {
            Point mapSize = _D.getMap().getSize();
            _Path = new int[mapSize.X, mapSize.Y];
            // The open list holds at most _Max cases; the search in setPath stops when it is full.
            _List = new Point[_Max];
            _ListVal = new int[_Max];
            _ListDone = new bool[_Max];

            for (int x = 0; x < mapSize.X; x++)
            {
                for (int y = 0; y < mapSize.Y; y++)
                { _Path[x, y] = -1; }
            }

            for (int i = 0; i < _Max; i++)
            { _List[i] = new Point(-1, -1); }

            _ListDoneNb = 0;
            _ListToDoNb = 0;
        }

        /// <summary>
        /// Return the closer case to the start which has been visited.
        /// </summary>
        /// <returns>The closest visited case.</returns>
        public override int getPath(Point pos)
        {
            return _Path[pos.X, pos.Y];
        }

        /// <summary>
        /// Return the Aim.
        /// </summary>
        /// <param name="pos">The case.</param>
        /// <returns>The reference to the case aimed.</returns>
        public override int getAim(int player, Point pos)
        {
            return _Aim[player,pos.X, pos.Y];
        }

        /// <summary>
        /// Read the list of point to do according to the distance value.
        /// </summary>
        /// <returns>The point closest from the goal to do.</returns>
        public override Point readList()
        {
            // 999 is taken as above any real cost; a case whose cost is 999 or more is never
            // chosen.
            int val = 999;
            int index = -1;
            for (int n=0;n<_ListToDoNb;n++)
            {
                if (_ListDone[n] == false)
                {
                    // Ties on cost prefer the case already furthest from the start. The second
                    // test only runs after a first pick, because a first match always passes the
                    // less-than test on 999.
                    if ((_ListVal[n] < val)
                        || (_ListVal[n] == val && getPath(_List[n])> getPath(_List[index])))
                    {
                        val = _ListVal[n];
                        index = n;
                    }
                }
            }
            if (index != -1)
            {
                _ListDone[index] = true;
                _ListDoneNb++;
                return _List[index];
            }
            return new Point(-1, -1);
        }

        /// <summary>
        /// Add a point in the current list,
        /// push the path of the point,
        /// check if the point is already in the list.
        /// </summary>
        /// <param name="pos">The point to add.</param>
        /// <param name="pas">The pas value of the point.</param>
        /// <param name="dist">The distance value of the point.</param>
        public override void addList(Point pos, int pas, int dist)
        {
            bool found = false;

            // A case already listed keeps its slot; a cheaper route reopens it and lowers the done
            // count so it is expanded again.
            for (int n = 0; n < _ListToDoNb; n++)
            {
                if (_List[n] == pos)
                {
                    found = true;
                    if (pas + dist < _ListVal[n])
                    {
                        _Path[pos.X, pos.Y] = pas;
                        _ListVal[n] = pas + dist;
                        _ListDone[n] = false;
                        _ListDoneNb--;
                    }
                }
            }
            // New cases are appended while the list has room; setPath stops once it is full.
            if (found == false && _ListToDoNb < _Max)
            {
                _Path[pos.X, pos.Y] = pas;
                _List[_ListToDoNb] = pos;
                _ListVal[_ListToDoNb] = pas + dist;
                _ListToDoNb++;
            }
        }

        /// <summary>
        /// Return the closer case to the goal.
        /// upload the local list of case to do,
        /// find the minimal path and the shortest distance,
        /// put de value in _Path,
        /// search next case to do, if already in list,
        /// update the case.
        /// </summary>
        /// <param name="from">The goal.</param>
        /// <param name="to">The start.</param>
        public override void setPath(Point from, Point to)
        {
            // from is the searching troop and to its target; costs grow from from, and to must be
            // a free case or no path is kept.
            resetPath();
            int tribe = _D.getMap().getOwner(from);
            Point readed = new Point();
            if (_D.getMap().isFree(to, false, true, true) == true)
            { 
                addList(from, 0, _D.getMap().getDistance(to, from));
                
                // The search ends when the target is reached, no open case is left, the list is
                // full, or readList found nothing.
                while ((_Path[to.X, to.Y] == -1)
                    && (_ListDoneNb!=_ListToDoNb)
                    && (_ListToDoNb<_Max)
                    && (readed.X!=-1))
                {
                    readed = readList();
                    if (readed.X != -1)
                    {
                        for (int loc = 0; loc < _D.getMap().getDirNb(); loc++)
                        {
                            Point neigh = _D.getMap().getNeighbor(readed, loc);
                            if (neigh.X != -1
                                && _D.getMap().isFree(neigh, false, true, true) == true)
                            {
                                int neighTribe=_D.getMap().getOwner(neigh);
                                Point readUnit = _D.getMap().getUnit(readed);
                                Point neighUnit = _D.getMap().getUnit(neigh);
                                int neighDeco = _D.getMap().getDeco(neigh);
                                    
                                // A neighbour is entered when there is no treaty of level 1 or
                                // more with its owner, when it is not allied, or when it is the
                                // same tribe with the same unit type and the two stacks together
                                // fit in the maximum unit count.
                                if(_D.getPlayer().getTreaty(tribe, neighTribe) < 1
                                    || _D.isAlly(tribe, neigh, false) == false
                                    || (tribe == neighTribe && readUnit.X == neighUnit.X 
                                    && (readUnit.Y + neighUnit.Y) <= _D.getMaxUnit()))
                                {
                                    // The cost is steps so far plus the map distance to the
                                    // target, so cases nearer the target are taken first.
                                    addList(neigh, getPath(readed) + 1, _D.getMap().getDistance(to, neigh));
                                }
                            }
                        }
                    }
                }
                // A path is kept only when the loop ended by reaching the target; in all other
                // cases the search is cleared to -1 everywhere.
                if ((_ListDoneNb != _ListToDoNb) && _ListToDoNb < _Max && (readed.X!=-1))
                {
                    cleanPath(to, from);
                    return;
                }
                resetPath();
            }
        }

        /// <summary>
        /// From a case, clean the path ran by a troop
        /// reset the array _ By putting value to -1 everywhere,
        /// reset the progression of the path already taken,
        /// put the minimum displacement valor on all the way.
        /// </summary>
        /// <param name="aim">The troop which move.</param>
        /// <param name="pos">The aim of this troop.</param>
        public override void cleanPath(Point aim, Point pos)
        {
            Point map = _D.getMap().getSize();
            int[,] check = new int[map.X, map.Y];
            int x, y;
            for (x = 0; x < map.X; x++)
            {
                for (y = 0; y < map.Y; y++)
                { check[x, y] = -1; }
            }
            
            // Walks from the target back to the start through cases whose step count falls by one,
            // keeping only that chain so followPath sees a single route.
            Point progress = aim;

            while (progress != pos)
            {
                int val = getPath(progress);
                check[progress.X, progress.Y] = val;

                int next = -1;
                for (int loc = 0; loc < _D.getMap().getDirNb(); loc++)
                {
                    Point neigh = _D.getMap().getNeighbor(progress, loc);
                    if (neigh.X != -1)
                    {
                        // The start is taken whenever it is next to the current case; otherwise
                        // the first neighbour with one step less.
                        if ((neigh == pos)
                            || (getPath(neigh) == val - 1 && next == -1))
                        { next = loc; }
                    }
                }
                progress = _D.getMap().getNeighbor(progress, next);
            }
            check[progress.X, progress.Y] = getPath(progress);
            _Path = check;
        }

        /// <summary>
        /// For a closer case, randomly choose a case to to.
        /// If it move the troop to the aim, the AI reset them.
        /// </summary>
        /// <param name="pos">The troop which will move.</param>
        public override void followPath(Point pos)
        {
            Point aim = _D.getMap().getAim(pos);
            int path = getPath(pos);
            for (int loc = 0; loc < _D.getMap().getDirNb(); loc++)
            {
                Point neigh = _D.getMap().getNeighbor(pos, loc);
                if (neigh.X != -1)
                {
                    int neighpath = getPath(neigh);           
                    // On the cleaned path the troop moves to the case one step further along.
                    if (neighpath == path + 1)
                    {
                        bool ret = _D.getMap().move(pos, neigh);                      
                        // When the move fails with units left to move, or the troop reaches its
                        // target, the aim is cleared on the case the troop stands on, so a new one
                        // is chosen next turn. A troop that has moved this turn keeps its aim.
                        if ((ret == false && _D.getMap().getMoved(pos) < _D.getMap().getUnit(pos).Y)
                            || (ret && neigh == aim))
                        { _D.getMap().setAim(ret ? aim : pos, new Point(-1, -1)); }
                    }
                }
            }
        }

        /// <summary>
        /// Try to find a route to an aim for all troop,
        /// if the both aim are alligned, the path is cleaned,
        /// but if it's impossible we try to find it manualy.
        /// </summary>
        public override void launch()
        {
        }

        /// <summary>
        /// Move all the troops of all the players.
        /// </summary>
        public override void moveTroop()
        {
            Point map = _D.getMap().getSize();
            for (int i = 0; i < map.X; i++)
            {
                for (int j = 0; j < map.Y; j++)
                {
                    Point pos = new Point(i, j);
                    int player = _D.getMap().getOwner(pos);
                    if (player != -1)
                    {
                        moveTroop(pos);
                    }
                }
            }
        }

        /// <summary>
        /// Move the troop on the given case.
        /// </summary>
        public override void moveTroop(Point pos)
        {
            int troop = _D.getMap().getUnit(pos).Y;
            int player = _D.getMap().getOwner(pos);
            int moved = _D.getMap().getMoved(pos);
            if (player != -1 && troop > moved)
            {
                // We determine the best closest aim
                if (_D.getMap().getAim(pos).X == -1 && _G.getNetwork().isPlaying(player) == false)
                { setAim(player, pos); }
                if (_D.getMap().getAim(pos).X != -1)
                {
                    setPath(pos, _D.getMap().getAim(pos));
                    followPath(pos);
                }
            }
        }

        /// <summary>
        /// Look for all tribes and determine all aims to win.
        /// </summary>
        public override void searchAim()
        {
            Point pos=new Point();
            Point map = _D.getMap().getSize();
            for (int player = 0; player < 26; player++)
            {
                if (_D.getPlayer().isAlive(player))
                {
                    // The queue holds up to 10000 cases; a map with more reachable cases would
                    // overrun it.
                    Point[] check = new Point[10000];
                    int n = 0;
                    int end = 0;

                    for (int x = 0; x < map.X; x++)
                    {
                        for (int y = 0; y < map.Y; y++)
                        {
                            pos = new Point(x, y);
                            _Aim[player, pos.X, pos.Y] = -1;
                            if (_D.isAlly(player, pos, true) == false)
                            {
                                // Targets are non-allied cases with deco above 0 or units, set to
                                // distance 0.
                                if (_D.getMap().getDeco(pos) > 0
                                    || _D.getMap().getUnit(pos).Y > 0)
                                {
                                    check[end] = pos;
                                    ++end;
                                    _Aim[player, pos.X, pos.Y] = 0;
                                }
                            }
                        }
                    }

                    // Breadth-first spread over land that is not allied, so every value is the
                    // number of steps to the nearest target; -1 means none can be reached.
                    while (n != end)
                    {
                        pos = check[n];
                        for (int loc = 0; loc < _D.getMap().getDirNb(); loc++)
                        {
                            Point neigh = _D.getMap().getNeighbor(pos, loc);

                            if (neigh.X != -1 && _Aim[player, neigh.X, neigh.Y] == -1)
                            {
                                int ground = _D.getMap().getGround(neigh);     
                                if (ground != Ground.Sea && _D.isAlly(player, neigh, false) == false)
                                {
                                    check[end] = neigh;
                                    ++end;
                                    _Aim[player, neigh.X, neigh.Y] = _Aim[player, pos.X, pos.Y] + 1;
                                }
                            }
                        }
                        ++n;
                    }
                }
            }
        }

        /// <summary>
        /// Choose an aim for the troop on the given case.
        /// </summary>
        public override void setAim(int player, Point pos)
        {
            Point aim = pos;
            if (getAim(player, aim) != -1)
            {
                // Steps down the distance field, choosing at random among neighbours one step
                // nearer, until a target is reached. With no such neighbour the loop would not
                // end.
                while (getAim(player, aim) != 0)
                {
                    int nb = getAim(player, aim);
                    // Six slots, so the map must have at most six directions.
                    int[] step = new int[6];
                    int n = 0;
                    for (int loc = 0; loc < _D.getMap().getDirNb(); loc++)
                    {
                        Point neigh = _D.getMap().getNeighbor(aim, loc);
                        if (neigh.X != -1)
                        {
                            int neighPath = getAim(player, neigh);
                            if (neighPath == nb - 1)
                            {
                                step[n] = loc;
                                n++;
                            }
                        }
                    }
                    if (n != 0)
                    {
                        int rand = _D.getRandom().Next(n);
                        aim = _D.getMap().getNeighbor(aim, step[rand]);
                    }
                }
                _D.getMap().setAim(pos, aim);
            }
        }
    }
}
