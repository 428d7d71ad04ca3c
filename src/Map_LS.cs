/*
 * Map rules for a game mode: edge and sea checks, fog setup with treaty-based reveal, units
 * spawned from decorations, per-player decoration tallies, and a cycle of square map sizes.
 * setDeco and setOwner both act on tile contents before or around the base update, so player
 * tallies and units stay in step with the grid. changeSize steps the side through 14, 21, 28, 35
 * and 42 and then wraps back to 14. getMapOrder turns those same sizes into indices 0 to 4.
 */
namespace Diplomatie
{
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

internal class Map_LS : Map_EX{

    public Map_LS(Game G, Data D) : base(G, D) {
    }

    /// <summary>
    /// True when any neighbour lies off the map, signalled by X == -1, or, in game kind 0 only,
    /// when a neighbour is sea.
    /// </summary>
    private bool spawnPoint(Point pos){
        bool ret = false;
        Point posNb;
        int neighbor;
        for (neighbor = 0; neighbor < _DirectionNb; neighbor++){
            posNb = getNeighbor(pos, neighbor);
            if (posNb.X == -1 || (this._D.getGameKind() == 0 && this.getGround(posNb) == Ground.Sea)){
                ret = true;
                break;
            }
        }
        return ret;
    }
    
    public override void setFog(){
        int fogType = this._D.getFog();
        if(fogType != 0){
            // Fog settings 1 and 2 both cover tiles with fog value 1; any tile whose fog is still
            // 0 gets covered.
            if(fogType == 2) fogType = 1;
            Point pos;
            for (int i = 0; i < this.getSize().X; i++){
                for (int j = 0; j < this.getSize().Y; j++){
                    pos = new Point(i, j);
                    if(fogType == 1 && this.getFog(pos) == 0)
                        this.setFog(pos, fogType);
                }
            }
            int us = this._G.getNetwork().getUs();
            int player;
            for (int i = 0; i < this.getSize().X; i++){
                for (int j = 0; j < this.getSize().Y; j++){
                    pos = new Point(i,j);
                    player = this.getOwner(pos);
                    // Reveals tiles owned by any player with whom the local player has a positive
                    // treaty value, but only tiles that hold a decoration or a unit whose Y is
                    // above 0.
                    if(this._D.getFog() != 0 && this._D.getPlayer().getTreaty(us,player) > 0){
                        if(this.getDeco(pos) > 0 || this.getUnit(pos).Y > 0)
                            this.setVisible(pos);
                    }
                }
            }
        }
    }
    internal override void setDeco(Point pos, int val){
        base.setDeco(pos, val);
        // Land decorations that are multiples of 4 spawn a unit whose kind is deco/4 - 1; for
        // example deco 8 calls addUnit(pos, 1, 5, false).
        if ((this.getGround(pos) != Ground.Sea && this.getDeco(pos) != 0) && (this.getDeco(pos) % 4 == 0))
            this.addUnit(pos, ((this.getDeco(pos) / 4) - 1), 5, false);
    }
    internal override void setOwner(Point pos, int team){
        // Tallies are updated before base.setOwner, while getOwner still returns the previous
        // owner. The old owner is decremented and the new team incremented, both for the general
        // count (0) and for this decoration's value.
        if (this.getGround(pos) != Ground.Sea && this.getDeco(pos) > 0){
            if (this.getOwner(pos) != -1){
                this._D.getPlayer().addDeco(this.getOwner(pos), false, 0);
                if (this.getDeco(pos) != -1)
                    this._D.getPlayer().addDeco(this.getOwner(pos), false, this.getDeco(pos));
            }
            if (team != -1){
                this._D.getPlayer().addDeco(team, true, 0);
                if (this.getDeco(pos) != -1)
                    this._D.getPlayer().addDeco(team, true, this.getDeco(pos));
            }
        }
        base.setOwner(pos, team);
    }
    
    internal override void changeSize(){
        // Any side length outside the five listed sizes, such as 12, is left unchanged.
        if (this.getSize().X == 42)
            this.setSize(new Point(14,14));
        else if(this.getSize().X == 14)
            this.setSize(new Point(21,21));
        else if(this.getSize().X == 21)
            this.setSize(new Point(28,28));
        else if(this.getSize().X == 28)
            this.setSize(new Point(35, 35));
        else if(this.getSize().X == 35)
            this.setSize(new Point(42, 42));
    }
    internal override int getMapOrder(){
        // A side of 14 and any unlisted size both give order 0.
        if(this.getSize().X == 21)
            return 1;
        else if(this.getSize().X == 28)
            return 2;
        else if(this.getSize().X == 35) 
            return 3;
        else if (this.getSize().X == 42) 
            return 4;
        else 
            return 0;
    }
}
}
