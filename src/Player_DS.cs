/*
 * Keeps a hand of up to 20 cards per player and redeals it on each resource update. First crop
 * income is added to resource 0, then that stock is split into random costs of 1 to 7, and getCard
 * turns each cost into a card id. Every player counts as alive. The score is resource 0 plus ten
 * per decorated tile, and add grows the player count up to 24.
 */
using Microsoft.Xna.Framework;

namespace Diplomatie {
	class Player_DS : Player_EX {
		private int[,] _Card;

		public Player_DS(Game G, Data D): base(G, D) {}

		public override void reset() {
			base.reset();
			// Gives each player 20 card slots, with -1 marking an empty slot. The hand is dealt
			// once the players exist (Data_DS.setCampaign).
			_Card = new int[getMax(), 20];
			for(int i = 0; i < getMax(); i++) {
				for(int j = 0; j < 20; j++) {
					_Card[i, j] = -1;
				}
			}
		}

		/// <summary>
		/// No player is ever eliminated here, whatever their state.
		/// </summary>
		internal override bool isAlive(int num) {
			return true;
		}

		protected override void updateResource(int num) {
			int deco = getDecoNb(num, DecoCount.Tiles);
			// Integer division, so 5 decorated tiles give 6 + 2 = 8 crop.
			int crop = 6 + deco / 2;
			addResource(num, 0, crop);
			// Clears the old hand so no card from the last deal survives.
			for(int i = 0; i < 20; i++) {
				_Card[num, i] = -1;
			}
			// Dealing only reads the stock and never spends it. With 10 in stock, the first cost
			// is drawn from 1..7. If it is 4, 6 remain and the next draw is from 1..6. Dealing
			// stops at 0 remaining or after 20 cards.
			for(int i = 0, remaining = getResource(num, 0); i < 20 & remaining > 0; i++) {
				int cost = 7;
				// Capping at remaining keeps the sum of costs from exceeding the stock, and
				// Next(cost) + 1 gives a value in 1..cost.
				if(remaining < cost) {cost = remaining;}
				cost = _D.getRandom().Next(cost) + 1;
				int card = getCard(cost);
				remaining -= cost;
				_Card[num, i] = card;
			}
		}
	
		/// <summary>
		/// Picks a card for a cost using a uniform roll of 0..4. For example, cost 1 gives card 0
		/// on rolls 0 and 1 (two in five) and card 5 otherwise. A cost outside 1..7 gives -1, the
		/// empty-slot marker.
		/// </summary>
		public int getCard(int cost) {
			int val = _D.getRandom().Next(5);
			switch(cost) {
				case 1: {
					if(val < 2) {return 0;}
					return 5;
				}
				case 2: {
					if(val < 2) {return 1;}
					if(val < 4) {return 6;}
					return 20;
				}
				case 3: {
					if(val == 0) {return 2;}
					if(val < 3) {return 7;}
					if(val == 3) {return 10;}
					return 15;
				}
				case 4: {
					if(val == 0) {return 3;}
					if(val == 1) {return 8;}
					if(val == 2) {return 11;}
					if(val == 3) {return 16;}
					if(val == 4) {return 21;}
				} break;
				case 5: {
					if(val == 0) {return 4;}
					if(val == 1) {return 9;}
					if(val == 2) {return 12;}
					if(val == 3) {return 17;}
					return 22;
				}
				case 6: {
					if(val == 0) {return 13;}
					if(val == 1) {return 18;}
					return 23;
				}
				case 7: {
					if(val == 0) {return 14;}
					if(val == 1) {return 19;}
					return 24;
				}
			}
			return -1;
		}

		internal override int getCard(int num, int i) {
			return _Card[num, i];
		}

		internal override void setCard(int num, int pos, int val) {
			_Card[num, pos] = val;
		}

		public override int getScore(int num) {
			// Players from 24 up score 0. A player with 30 in stock and 4 decorated tiles scores
			// 70.
			if(num < 24) {
				return getResource(num, 0) + getDecoNb(num, DecoCount.Tiles) * 10;
			}
			return 0;
		}

		internal override void add(int num) {
			// Grows the count only for an index at or past the current count and below 24. With 3
			// players, add(5) makes the count 6.
			if(num >= getNb() & num < 24) {
				setNb(num + 1);
			}
		}
	}
}
