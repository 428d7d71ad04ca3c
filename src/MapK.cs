/*
 * Tracks each player's influence per cell and decides cell ownership from it. setInfluence spreads
 * influence outward from a cell. updateOwner then scans every cell and uses getNewOwner to find
 * the strongest player and whether the lead is shared. Ownership changes are passed to the player
 * data through addDeco and to building effects through updateEffect. Treaty values between players
 * decide whether a rival or a tie can take a cell away.
 */
using Microsoft.Xna.Framework;

namespace Diplomatie{
	class MapK : Map{
		//MAP VARIABLES
		public int[,,] _Influence;
		
		public MapK(Game G, Data D) : base(G, D){ }
    
		//SET UP
		internal override void reset(){
			base.reset();
			Point size = getSize();
			_Influence = new int[size.X, size.Y, 26];
			for(int i=0; i<size.X; ++i){
				for(int j=0; j<size.Y; ++j){
					for(int c=0; c<24; ++c){
						_Influence[i,j,c] = 0;
					}
				}
			}
		}

		//GETTERS
		//=======
		
		//MODIFY
		protected override string getMapName(int num){
			return "Map/K" + num;
		}
		
		/// <summary>
		/// Reports the loss to the old owner and the gain to the new one through addDeco before
		/// recording the change; -1 means no owner.
		/// </summary>
		internal override void setOwner(Point pos, int team){
			if(getOwner(pos) != -1) _D.getPlayer().addDeco(getOwner(pos), false, 0);
			if(team != -1) _D.getPlayer().addDeco(team, true, 0);
			base.setOwner(pos,team);
		}

		
		internal override void updateOwner(){
			Point size = getSize();
			for(int i=0; i<size.X; ++i){
				for(int j=0; j<size.Y; ++j){
					Point pos = new Point(i,j);
					int prevOwner = getOwner(pos);
					Point newOwner = getNewOwner(pos, prevOwner);
					int deco = getDeco(pos);
					// Y == 1 means a single player has the highest influence. That player takes
					// the cell if it is unowned, if the current owner's influence has dropped to
					// zero, or if the two have no treaty value of 1.
					if(newOwner.Y == 1) {
						if(prevOwner != newOwner.X && (prevOwner == -1 || (getInfluence(pos, prevOwner) == 0) || (prevOwner != -1 && _D.getPlayer().getTreaty(prevOwner,newOwner.X) != 1))){
							setOwner(pos, newOwner.X);
							if(deco >= 4){
								if(prevOwner != -1) _D.updateEffect(pos, prevOwner, deco, false);
								// Buildings, which are decos of 4 and above, move their effect
								// from the old owner to the new one.
								if(newOwner.X != -1) _D.updateEffect(pos, newOwner.X, deco, true);
							}
						}
					}else{
						// On a tie or zero influence, an owned cell becomes unowned unless the
						// tied leader holds treaty 1 with the owner.
						if(prevOwner != -1){
							if(newOwner.Y == 0 ||  _D.getPlayer().getTreaty(prevOwner,newOwner.X) != 1) {
								setOwner(pos, -1);
								if(deco >= 4){
									_D.updateEffect(pos, prevOwner, deco, false);
								}
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Returns the player with the highest positive influence in X and how many players share
		/// that value in Y; Y is 0 when all are zero. On a tie X prefers a non-owner, e.g.
		/// influences [3,5,5] with owner 1 give X=2, Y=2.
		/// </summary>
		private Point getNewOwner(Point pos, int owner){
			Point newOwner = new Point();
			int maxVal=0;
			for(int c=0; c<_D.getPlayer().getNb(); ++c){
				if(_Influence[pos.X, pos.Y, c] > maxVal){
					maxVal = _Influence[pos.X, pos.Y, c];
					newOwner.X = c;
					newOwner.Y = 1;
				}else if(maxVal != 0 && maxVal == _Influence[pos.X, pos.Y, c]){
					if(c != owner) newOwner.X = c;
					newOwner.Y = newOwner.Y +1;
				}
			}
			return newOwner;
		}

		internal override int getInfluence(Point pos, int player){
			return _Influence[pos.X, pos.Y, player];
		}

		internal override void addInfluence(Point pos, int player, int val){
			_Influence[pos.X, pos.Y, player] += val; 
		}

		/// <summary>
		/// Adds val here and recurses into neighbours with dist-1. A cell reached by several paths
		/// is added once per path, so with dist 2 the centre also gains val again through each
		/// neighbour.
		/// </summary>
		internal override void setInfluence(Point pos, int player, int dist, int val){
			if(dist >= 0) {
				_Influence[pos.X, pos.Y, player] += val;

				for(int i=0; i<getDirNb(); ++i){
					Point newPos = getNeighbor(pos, i);
					if(newPos.X != -1) setInfluence(newPos, player, dist-1, val);
				}
			}
		}

		/// <summary>
		/// True when some player has positive influence here and every other such player has a
		/// treaty of at least 1 with the first one found.
		/// </summary>
		internal override bool isOnlyInfluence(Point pos){
			int player = -1;
			for(int i=0; i<_D.getPlayer().getNb(); ++i){
				if(_Influence[pos.X, pos.Y, i] > 0) {
					if(player == -1){
						player = i;
					}else{
						if(_D.getPlayer().getTreaty(player,i)<1) return false; 
					}
				}
			}
			if(player == -1) return false;
			return true;
		}
	}
}
