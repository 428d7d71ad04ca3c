/*
 * Adds mana, ground counts and a 20-slot card hand to each player. reset sizes these arrays to
 * getMax() and deals a first turn. Each newTurn gives every player that isAlive reports as living
 * 4 mana plus half their ground count, then redeals a hand of random card costs from 1 to 7 whose
 * sum never exceeds that mana.
 */
using Microsoft.Xna.Framework;
namespace Diplomatie{
    class PlayerS: Player{
	public PlayerS(Game G, Data D): base(G, D){}
	private int[] _Mana;
	private int[] _GroundNb;
	/// <summary>
	/// Card ids per player and slot, with -1 marking an empty slot.
	/// </summary>
	private int[,] _Card;
	//
	// manage reset
	//
	public override void reset(){
	    base.reset();
	    _Mana = new int[getMax()];
	    _GroundNb = new int[getMax()];
	    _Card = new int[getMax(), 20];
	    for (int i = 0; i < getMax(); i++){
		_Mana[i] = 0;
		_GroundNb[i] = 0;
		for (int j = 0; j < 20; j++){
		    _Card[i, j] = -1;
		}	
	    }
	    newTurn();
	}
	//
	// manage player
	//
        internal override bool isAlive(int num){
	    // Having neither mana nor ground means dead. Otherwise the result rests only on whether
	    // the number of cells owned by 25 equals getNb() + 1.
	    if (getMana(num) == 0 && getGroundNb(num) == 0) return false;
	    int total = 0;
	    Point size = _D.getMap().getSize();
	    for (int i = 0; i < size.X; i++){
		for (int j = 0; j < size.Y; j++){
		    Point casePos = new Point(i, j);
		    if (_D.getMap().getOwner(casePos) == 25) total++;
		}
	    }
	    if (total == getNb() + 1) return true;
	    return false;
	}
	public override void newTurn(){
	    for (int i = 0; i < getMax(); i++){
		if (isAlive(i)){
		    // mana 
		    _Mana[i] += 4 + _GroundNb[i] / 2;
		    // card
		    for (int j = 0; j < 20; j++){
			_Card[i, j] = -1;
		    }
		    // Mana itself is not spent here. Example: with 9 mana, the first pick is 1–7, say 5,
		    // which leaves 4, so the next pick is 1–4. Dealing stops at 20 cards or when the
		    // budget reaches 0.
		    for (int j = 0, lNb = _Mana[i]; j < 20 && lNb > 0; j++){
			int pick = 7;
			if (lNb < pick) pick = lNb;
			pick = _D.getRandom().Next(pick) + 1;
			int card = getCard(pick);
			lNb -= pick;
			_Card[i, j] = card;		    
		    }
		}
	    }	    
	}
        internal override void setGroundNb(int[] nb){
	    for (int i = 0; i < getMax(); i++){
		_GroundNb[i] = nb[i];
	    }
	}
        internal override int getMana(int num){
	    return _Mana[num];
	}
	/// <summary>
	/// Converts a cost into a card id with a 0–4 roll. For example, cost 1 gives id 0 on rolls 0–1
	/// and 5 otherwise; costs outside 1–7 give -1.
	/// </summary>
	public int getCard(int cost){
	    int aleat = _D.getRandom().Next(5);
	    switch (cost){
	    case 1:
		if (aleat < 2) return 0;
		return 5;
	    case 2:
		if (aleat < 2) return 1;
		if (aleat < 4) return 6; 
		return 20;
	    case 3:
		if (aleat == 0) return 2;
		if (aleat < 3) return 7;
		if (aleat == 3) return 10;
		return 15;
	    case 4:
		if (aleat == 0) return 3;
		if (aleat == 1) return 8;
		if (aleat == 2) return 11;
		if (aleat == 3) return 16;
		if (aleat == 4) return 21;
		break;
            case 5:
		if (aleat == 0) return 4;
		if (aleat == 1) return 9;
		if (aleat == 2) return 12;
		if (aleat == 3) return 17;
		return 22;
	    case 6:
		if (aleat == 0) return 13;
		if (aleat == 1) return 18;
		return 23;
	    case 7:
		if (aleat == 0) return 14;
		if (aleat == 1) return 19;
		return 24;
	    }
	    return -1;
	}
        internal override int getGroundNb(int num){
	    return _GroundNb[num];
	}
        internal override int getCard(int num, int i){
	    return _Card[num, i];
	}
        internal override void setCard(int num, int pos, int val){
	    _Card[num, pos] = val;
	}
        internal override void useMana(int num, int mana){
	    _Mana[num] -= mana;
	}
        public override int getValue(int num){
	    // Value is mana plus 3 per ground, so 5 mana and 4 grounds give 17; numbers 24 and above
	    // score 0.
	    if (num < 24) return _Mana[num] + _GroundNb[num] * 3;
	    return 0;
	}
        internal override void add(int player){
	    // Adding a number at or past the current count raises the count to include it; every added
	    // player starts with 4 mana.
	    if (player >= getNb() && player < 24){
		setNb(player + 1);
	    }
	    _Mana[player] = 4;
	}
    }
}
