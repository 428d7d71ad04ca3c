/*
 * Draws the unit layer of the map and the card hand on top of the base Graphic drawing. For each
 * visible, in-border cell, drawMap computes a screen position and lets drawUnit draw the soldier
 * piece, tinted and labelled from the map's unit and moved counts. drawInterface shows the hero's
 * cards on page 11, either as the full hand or as one enlarged selected card. The card grid laid
 * out here is the one the UI reads back when a card is clicked.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;    

namespace Diplomatie{
	class GraphicS : Graphic {
	    public GraphicS(Game G, Data D) : base(G, D){ }

	    /// <summary>
	    /// The base pictures load first, so the three added here come after them in _Picture;
	    /// drawUnit uses _Picture[0] and drawInterface uses _Picture[2].
	    /// </summary>
	    public override void Load(ContentManager content){
		    base.Load(content);
			addPicture(content, "other/unit");
			addPicture(content, "other/head");
			addPicture(content, "other/card");
	    }


	    //========================  Map  =======================

	    internal override void drawMap(){
			base.drawMap();
			
			//FIND Requiered values
			Map map=_D.getMap();
			Vector2 caseSize = _D.getCaseSize();
			Rectangle gameArea = _G.getGameArea();
			Point startCase = _G.getWindow().getStartCase(); 
			Point endCase = _G.getWindow().getEndCase();
			Vector2 windowStart = _G.getWindow().getStart();
			Point pos;
			Vector2 screenPos = new Vector2(0,0);
			
			
			// Only the cells between the window's start and end case are visited, so off-screen
			// cells cost nothing.
			for(int i=startCase.Y; i<endCase.Y; ++i){
				for(int j=startCase.X; j<endCase.X; ++j){
						pos = new Point(j,i);
						if(_D.getMap().inBorder(pos)) {
							Vector2 dec = new Vector2(0, 0);
							//OFFSET EVERY EVEN LINES
							if(i % 2 == 0) {
								// Even rows shift right by half a cell, giving the staggered grid
								// layout.
								dec = new Vector2(caseSize.X / 2, 0);
							}
							// Example: with a 64x48 case size, a zero game area origin and no
							// scroll, cell j=2, i=4 lands at x = 128 + 32 = 160, y = 192.
							screenPos = new Vector2(gameArea.X + j * caseSize.X - windowStart.X + dec.X, gameArea.Y + i * caseSize.Y - windowStart.Y);
							if(map.inBorder(pos)){
								setRectangle(_Ground[0]);
								drawUnit(screenPos, pos);
							}	
						}
				}
            }

			// Shows the hero's mana as plain text near the top-left corner.
			draw( "" + _D.getPlayer().getMana( _D.getHero()), new Vector2(10, 30), Color.Black, 0.6f);
		}

		/// <summary>
		/// Draws a soldier piece and its counts for one cell; empty cells return before anything is
		/// drawn.
		/// </summary>
		private void drawUnit(Vector2 screenPos, Point pos){
	
			Color color = Color.White;
			Vector2 caseSize = _D.getCaseSize();
			int soldier = _D.getMap().getUnit(pos);
			int moved = _D.getMap().getMoved(pos);
			// free is the number of soldiers that can still move this turn.
			int free = soldier - moved;
			
			Point selectPos = _D.getSelect();
            if(soldier == 0) return;
            
			//COMPUTE ANIMATION POSITION
			int anim = 1;
			if(selectPos == pos){
				// Only the selected cell uses the walk animation frame; every other piece stays on
				// frame 1.
				anim = getWalkAnimation();
			}
			
			if(free == 0){
				// A stack with no free soldiers is greyed out to show it is spent.
				color = Color.Gray;
			}

			// The piece is inset by a twelfth of the cell width and an eighth of its height.
			Vector2 decopos = new Vector2(screenPos.X + caseSize.X / 12, screenPos.Y + caseSize.Y / 8);
			
			//DRAW PIECE
			int owner = _D.getMap().getOwner(pos); 
    		setRectangle(_Picture[0], 3 + anim, 0, 12, 2);
			draw(_Picture[0], decopos, color, _G.getZoom()*0.5f);

			//DRAW TEXT
			if(moved == 0 || free==0){
				// When none or all have moved, a single number shows the total, drawn lower.
				draw("" + soldier, new Vector2(decopos.X + caseSize.X / 2, decopos.Y + 10 * _G.getZoom()), Color.Black, 0.4f * _G.getZoom());
			}else{
				// Otherwise the free count is drawn above the total, e.g. "2" over "5".
				draw("" + free, new Vector2(decopos.X + caseSize.X / 2, decopos.Y), Color.Black, 0.4f * _G.getZoom());
				draw("" + soldier, new Vector2(decopos.X + caseSize.X / 2, decopos.Y + 10 * _G.getZoom()), Color.Black, 0.4f * _G.getZoom());
			}
		}
		

		protected override void drawInterface(){
			base.drawInterface();
            
            //LOCAL VARIABLES
            Point selectPos = _D.getSelect();
			int page = _G.getMenu().getPage();
			
			// Page 11 is the in-game page that shows the hand of up to 20 cards.
			if(page == 11){
				// An X of -2 means a card is selected, with its slot index held in Y.
				if(selectPos.X != -2){
					for(int i = 0; i < 20; ++i) {
						int card = _D.getPlayer().getCard(_D.getHero(), i);
						if(card != -1){
							// The card number picks a cell of a 5-wide sheet, e.g. card 7 gives
							// column 2 and row 1.
							setRectangle(_Picture[2], card % 5, card / 5, 5, 5);
							// Slots form two rows of ten at 45 px and 60 px steps, e.g. slot 13 is
							// drawn at (285, 545).
							draw(_Picture[2], new Vector2(150 + 45 * (i % 10), 485 + 60 * (i / 10)), Color.White, 0.45f);
						}
					}
				}else{
					int card = _D.getPlayer().getCard(_D.getHero(), selectPos.Y);
					if(card != -1){
						setRectangle(_Picture[2], card % 5, card / 5, 5, 5);
						// The selected card alone is drawn at double scale in the first slot's
						// place.
						draw(_Picture[2], new Vector2(150, 485), Color.White, 0.9f);
					}
				}
			}
		}
	}
}
