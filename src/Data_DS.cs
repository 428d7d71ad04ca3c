/*
 * Game data for one game mode: it builds its own map, generator, AI and player objects, places
 * starting territories, charges for cards and decides victory and defeat. init creates the four
 * collaborators, and the other methods reach them through the getters. setCampaign, addPlayer and
 * addSeal all place tiles through setPlayer, which adds a starting unit for every team except 25.
 * When a random world is set up with setWorld(-1), neutral team-25 seals are scattered before the
 * minimap is rebuilt.
 */
namespace Diplomatie
{
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

internal class Data_DS : Data_EX {
    public Data_DS(Game G) : base(G) {
    }

    /// <summary>
    /// Order matters: the turn counter advances first, then the map, the players and finally the AI
    /// act, so the AI works on the updated state. After that the menu switches to page 11.
    /// </summary>
    internal override void newTurn(){
        this.addTurn();
        this.getMap().newTurn();
        this.getPlayer().newTurn();
        this.getAI().launch();
        this._G.getMenu().setPage(11);
        // Clears the selection by pointing it at (-1, -1), which lies outside the grid.
        this.setSelect(new Point(-1, -1));
    }
    protected override void init(Game G){
        this.setMap(new Map_DS(this._G, this));
        this.setGenerator(new Generator_DS(this._G, this));
        this.setAI(new AI_DS(this._G, this));
        this.setPlayer(new Player_DS(this._G, this));
    }
    /// <summary>
    /// Fixed campaign layout: seven tiles around (5,5) go to team 25, then six tiles each go to
    /// teams 0 through 5. Because of the setPlayer override, only the 36 team tiles receive a unit.
    /// </summary>
    internal override void setCampaign(){
        this.getPlayer().setNoTeam();
        this.setPlayer(new Point(5,5), 25);
        this.setPlayer(new Point(6,5), 25);
        this.setPlayer(new Point(4,5), 25);
        this.setPlayer(new Point(4,4), 25);
        this.setPlayer(new Point(5,4), 25);
        this.setPlayer(new Point(4,6), 25);
        this.setPlayer(new Point(5,6), 25);
        this.setPlayer(new Point(3,4), 0);
        this.setPlayer(new Point(2,4), 0);
        this.setPlayer(new Point(1,4), 0);
        this.setPlayer(new Point(3,3), 0);
        this.setPlayer(new Point(2,3), 0);
        this.setPlayer(new Point(2,2), 0);
        this.setPlayer(new Point(5,3), 1);
        this.setPlayer(new Point(4,2), 1);
        this.setPlayer(new Point(5,2), 1);
        this.setPlayer(new Point(4,1), 1);
        this.setPlayer(new Point(5,1), 1);
        this.setPlayer(new Point(6,1), 1);
        this.setPlayer(new Point(6,4), 2);
        this.setPlayer(new Point(7,4), 2);
        this.setPlayer(new Point(8,4), 2);
        this.setPlayer(new Point(7,3), 2);
        this.setPlayer(new Point(8,3), 2);
        this.setPlayer(new Point(7,2), 2);
        this.setPlayer(new Point(6,6), 3);
        this.setPlayer(new Point(7,6), 3);
        this.setPlayer(new Point(8,6), 3);
        this.setPlayer(new Point(7,7), 3);
        this.setPlayer(new Point(8,7), 3);
        this.setPlayer(new Point(7,8), 3);
        this.setPlayer(new Point(5,7), 4);
        this.setPlayer(new Point(4,8), 4);
        this.setPlayer(new Point(5,8), 4);
        this.setPlayer(new Point(4,9), 4);
        this.setPlayer(new Point(5,9), 4);
        this.setPlayer(new Point(6,9), 4);
        this.setPlayer(new Point(3,6), 5);
        this.setPlayer(new Point(2,6), 5);
        this.setPlayer(new Point(1,6), 5);
        this.setPlayer(new Point(3,7), 5);
        this.setPlayer(new Point(2,7), 5);
        this.setPlayer(new Point(2,8), 5);
        this.getPlayer().newTurn();
    }
		
    /// <summary>
    /// Team 25 marks neutral seal tiles, so those placements get ownership only and no unit.
    /// </summary>
    public override void setPlayer(Point pos, int player){    
        base.setPlayer(pos, player);
        if(player != 25) {    
            this.getMap().addUnit(pos, 1, 1, false);
        }
    }		
    /// <summary>
    /// The card in slot num is spent only if the map actually launched the spell. On success,
    /// resource 0 is charged at the card's price and the slot is emptied with -1. A failed launch
    /// costs nothing and leaves the card in the hand.
    /// </summary>
    internal override void useCard(int hero, int num, Point pos){
        int spell = this.getPlayer().getCard(hero, num);
        bool launched = this.getMap().launchSpell(hero, spell, pos);
        if(launched) {
            this.getPlayer().useResource(hero, 0, this.getCardPrice(spell));

            this.getPlayer().setCard(hero, num, -1);
        }
    }
    /// <summary>
    /// Maps a spell id to a cost from 1 to 6; for example spell 7 costs 3 and spell 24 costs 6. Any
    /// id not listed, such as -1 for an empty slot, costs 0.
    /// </summary>
    private int getCardPrice(int spell){
        switch(spell){
        case 0:
        case 5:
            return 1;
        case 1:
        case 6:
        case 20:
            return 2;
        case 2:
        case 7:
        case 10:
        case 15:
            return 3;
        case 3:
        case 8:
        case 11:
        case 16:
        case 21:
            return 4;
        case 4:
        case 9:
        case 12:
        case 17:
        case 22:
            return 5;
        case 13:
        case 18:
        case 23:
            return 6;
        case 14:
        case 19:
        case 24:
            return 6;
        }
        return 0;
    }
    /// <summary>
    /// Only the local player, as identified by the network layer, is checked; other players dying
    /// does not trigger defeat.
    /// </summary>
    protected override bool checkDefeat(){
        int us = this._G.getNetwork().getUs();
        if(!this.getPlayer().isAlive(us))
            return true;
        return false;
    }
    protected override bool checkVictory(){
        // Victory needs the turn count to reach the map width and player 24 to hold no deco tiles;
        // on the 12x12 default map that means turn 12 or later.
        if (this.getTurn() >= this.getMap().getSize().X && this.getPlayer().getDecoNb(24, DecoCount.Tiles) == 0)
            return true;
        return false;
    }
    public override void reset(){
        base.reset();
        // Runs after base.reset so this fixed zoom replaces whatever zoom the base sets.
        this._G.setZoom(1.55f);
    }
    internal override void resetWorld(int num){
        this.setGameKind(num);
        // Only game kinds 0 and 1 load a campaign world from the menu and start the game; any
        // other kind is just recorded.
        if (num == 0 || num == 1) {
            this.setWorld(this._G.getMenu().getCampaign(this.getGameKind()));
            this.launchGame();
        }
    }
    internal override void setWorld(int num){
        base.setWorld(num);
        if (num == -1){
            this.addSeal();
            // The minimap is rebuilt after the seals are placed so it shows them.
            this.rebuildMiniMap();
        }
    }
    private void addSeal(){
        Point size = this.getMap().getSize();
        // Places one seal more than the player count; with the default 6 players that makes 7
        // seals.
        for(int i = 0; i < this.getPlayer().getNb() + 1; i++){
            Point pos = this.getRandomPos(false, false, false);
            // Redraws until the position is at least two tiles from every edge; on a 12x12 map
            // both coordinates must fall between 2 and 9.
            while(pos.X < 2 || pos.X > size.X - 3 || pos.Y < 2 || pos.Y > size.Y - 3) {
                pos = this.getRandomPos(false, false, false);
            }
            this.setPlayer(pos, 25);
        }
    }
    internal override void setDefaultMap(){
        this.getMap().setSize(new Point(12 ,12));
        // Default setup is a 12x12 map with six players.
        this.getPlayer().setNb(6);
    }
    protected override Boolean addPlayer(int player){
        int i = 0;
        Point pos = this.getRandomPos(false, false, false);
        // Draws random positions until one is free, giving up after 500 redraws. In that case no
        // tile is assigned and false is returned.
        while(!this.getMap().isFree(pos, false, false, false) && i < 500){
            pos = this.getRandomPos(false, false, false);
            i++;
        }
        if(i != 500) {
            this.setPlayer(pos, player);
            return true;
        }
        return false;
    }
}
}
