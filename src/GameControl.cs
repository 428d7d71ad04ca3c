/*
 * Reads the mouse and keyboard once per frame and turns them into menu navigation, camera movement
 * and in-game actions. checkControl takes a new input snapshot and passes the cursor to the menu.
 * It then hands off to checkMenuPress or checkGamePress, depending on G.inMenu, and finally copies
 * the new state into the old one, so every "new press" test compares this frame with the last.
 * Game actions work through D.caseSelect: (-2, id) means an item is being placed, (-3, camp) marks
 * a gift target, and (-1, -1) clears the selection. Menu handlers branch on the current page
 * number and on the menu's getBFly value.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;

namespace Diplomatie{
	internal class GameControl{
		private Game1 	G;
		private Data 	D;
		/// <summary>
		/// These are the previous-frame and current-frame snapshots; comparing the pair is what
		/// lets the press and release checks detect edges.
		/// </summary>
		public MouseState 		mouseOld;
		public MouseState 		mouseNew;
		public KeyboardState	keyOld;
		public KeyboardState	keyNew;
		
		public GameControl(Game1 G, Data D){
			this.G = G;
			this.D = D;
			// Both snapshots start equal, so a button already held at construction is not reported
			// as a new press on the first frame.
			mouseOld = Mouse.GetState();
			mouseNew = Mouse.GetState();
			keyOld	 = Keyboard.GetState();
			keyNew = Keyboard.GetState();
		}
		
		internal void checkControl(){
			setNewState();
			// The menu receives the cursor before either handler runs, ahead of all the getBFly
			// reads below.
			G.getMenu().checkButton(new Point(mouseNew.X, mouseNew.Y));
			if(G.inMenu)	checkMenuPress();
			else			checkGamePress();
			// This must stay last: run earlier, new and old would be equal and every edge test
			// would return false.
			setOldState();
		}
		
		private void setNewState(){
			mouseNew = Mouse.GetState();
			keyNew	 = Keyboard.GetState();
		}
		private void setOldState(){
			mouseOld = mouseNew;
			keyOld   = keyNew;
		}
		
		/// <summary>
		/// Button names other than Left, Middle and Right match nothing and yield false. With
		/// newPress true, only the frame the button goes down counts; with false, it is true on
		/// every frame the button is held.
		/// </summary>
		public bool checkMousePress(string s, bool newPress){
			bool p = false;
			if(s.CompareTo("Left")==0)
				p = checkPress(mouseNew.LeftButton, mouseOld.LeftButton, newPress);
			if(s.CompareTo("Middle")==0)
				p = checkPress(mouseNew.MiddleButton, mouseOld.MiddleButton, newPress);
			if(s.CompareTo("Right")==0)
				p = checkPress(mouseNew.RightButton, mouseOld.RightButton, newPress);
			return p;
		}
				
		public bool checkMouseRelease(string s){
			bool p = false;
			if(s.CompareTo("Left")==0)
				p = checkRelease(mouseNew.LeftButton, mouseOld.LeftButton);
			if(s.CompareTo("Middle")==0)
				p = checkRelease(mouseNew.MiddleButton, mouseOld.MiddleButton);
			if(s.CompareTo("Right")==0)
				p = checkRelease(mouseNew.RightButton, mouseOld.RightButton);
			return p;
		}
		
		/// <summary>
		/// True only on the frame a button goes from pressed to released.
		/// </summary>
		private bool checkRelease(ButtonState stateNew, ButtonState stateOld){
			if(stateOld == ButtonState.Pressed&&stateNew == ButtonState.Released)
				return true;
			return false;
		}
		
		private bool checkPress(ButtonState stateNew, ButtonState stateOld, bool newPress){
			if(newPress){
				if(stateNew == ButtonState.Pressed&&stateOld == ButtonState.Released)
					return true;
			}
			else{
				if(stateNew == ButtonState.Pressed)
					return true;
			}
			return false;
		}
		
		private void checkGamePress(){
			// Edge scrolling and zoom run before keyboard scrolling, and both shifts are applied
			// in the same frame.
			setScreenParam();
			Point dec = new Point();
			// Arrow keys are read as held, so the view scrolls on every frame a key is down. A
			// later key overrides an earlier one on the same axis, so Left plus Right gives X = 1.
			if(checkKeyPress("Left",false))	dec.X = -1; 
			if(checkKeyPress("Right",false))dec.X = 1;
			if(checkKeyPress("Up",false))	dec.Y = -1;
			if(checkKeyPress("Down",false))	dec.Y = 1;
			setScreenParam(dec);
			// On page 14, shortcuts and clicks are skipped, and any fresh left or right click
			// calls D.setEndGame.
			if(G.getMenu().getPage() != 14){
				checkShortcut();
				Point cursor = getMousePos();
				// A cursor x between 100 and 700 inclusive is treated as the map area; anything
				// else goes to the side interface.
				if(cursor.X >= 100 && cursor.X <= 700)
					checkInGameClick();
				else
					checkInterfaceClick(cursor);
				// Here a fresh right click with no dialogue open calls D.checkDialogue, but the
				// same click has already reached the cancel and demolish handling called above.
				if(D.noDialogue()&&checkMousePress("Right",true))
					D.checkDialogue();
			}
			else{
				if(checkMousePress("Left",true)||checkMousePress("Right",true))
					D.setEndGame();
			}
			// Escape is read as held, so setPause(true) repeats on every frame the key is down.
			if(checkKeyPress("Escape",false)){
				G.setPause(true);
			}
		}
		
		private void checkShortcut(){
			// Keys 1, 2 and 3, on the top row or the numeric pad, open pages 11, 12 and 13 with
			// the same selections as the first three interface buttons; the else-if chain lets
			// only the first key found count.
			if(checkKeyPress("1", true)){
				D.caseSelect = new Point(-1,-1);
				G.getMenu().setPage(11);
			}
			else if(checkKeyPress("2", true)){
				D.caseSelect = new Point(-1,-1);
				G.getMenu().setPage(12);
			}
			else if(checkKeyPress("3", true)){
				D.caseSelect = new Point(-3,1);
				G.getMenu().setPage(13);
			}
		}
		
		private void checkInGameClick(){
			Point tl = D.getWindowManager().getStart();
			Point cursor = D.getCursorCase();
			//Dessin Sol et Batiment
			if(checkMousePress("Left", true)){
				if(D.getMap().inBorder(cursor)){
					// X == -2 means placement mode, with the item id in Y. Id 13 repaints ground
					// instead of building, and ids 5, 6 and 7 queue two dialogues each, but only
					// when createBuilding reports success.
					if(D.caseSelect.X == -2){
						if(D.isConstructionOk(cursor, D.caseSelect.Y)){
							if(D.caseSelect.Y == 13)
								D.changeGround(cursor, D.player);
							else{
								bool built = D.createBuilding(cursor, D.player, D.caseSelect.Y);
								if(built){
									if(D.caseSelect.Y == 5){
										D.getTexte().setDialogue(4);
										D.getTexte().setDialogue(5);
									}
									if(D.caseSelect.Y == 6){
										D.getTexte().setDialogue(6);
										D.getTexte().setDialogue(7);
									}
									if(D.caseSelect.Y == 7){
										D.getTexte().setDialogue(12);
										D.getTexte().setDialogue(13);
									}
								}
							}
						}
					}
					else{
						// Outside placement mode, clicking a cell owned by another camp makes that
						// camp the gift target and opens page 13; camp -1 and the player's own
						// camp are ignored.
						int camp = D.getMap().getCamp(cursor);
						if(camp != -1&&camp != D.player){
							G.getMenu().setPage(13);
							D.caseSelect = new Point(-3, camp);
						}
					}
				}
			}
			//Destruction du batiment
			if(checkMousePress("Right", true)&&D.noDialogue()){
				// A right click first cancels placement mode. Only when nothing is being placed
				// does it demolish, and then only on the player's own cells whose deco value is 5
				// or more.
				if(D.caseSelect.X == -2)
					D.caseSelect = new Point(-1, -1);
				else{
					if(D.getMap().inBorder(cursor)){
						int camp = D.getMap().getCamp(cursor);
						if(camp == D.player){
							int deco = D.getMap().getDeco(cursor);
							if(deco >= 5)
								D.deleteBuilding(cursor, D.player, deco);
						}
					}
				}
			}	
		}
	
		private void checkInterfaceClick(Point cursor){
			Vector2 pos = G.miniMapPos;
			//Minimap
			if(	(cursor.X > pos.X & cursor.Y > pos.Y)&&
				(cursor.X < pos.X + 90 & cursor.Y < pos.Y + 90) ){
				// The pixel offset is turned into cells and then into a view position. With
				// mapSize.X at 180, scale is 0.5, so 45 pixels in gives cell 90, which is then
				// multiplied by caseSize. mapSize.X scales both axes, and the left button is read
				// as held, so dragging keeps moving the view.
				float scale = 90f / G.mapSize.X;
				Vector2 coord = new Vector2((cursor.X - pos.X)/scale, (cursor.Y - pos.Y)/scale);
				if(checkMousePress("Left", false)){
					Point tl = new Point((int)(coord.X * G.caseSize.X), (int)(coord.Y * G.caseSize.Y));
					D.getWindowManager().setPos(tl);
				}
			}
			int bFly = G.getMenu().getBFly();
			//Interface Gauche
			if(G.getMenu().getPage() >= 10){
				if(checkMousePress("Left", true)){
					if(bFly != -1&&G.getMenu().getPage() == 10)
						G.setPause(false);
					if(bFly == 0){
						D.caseSelect = new Point(-1,-1);
						D.getTexte().setDialogue(3);
						G.getMenu().setPage(11);
					}
					else if(bFly == 1){
						D.caseSelect = new Point(-1,-1);
						D.getTexte().setDialogue(10);
						G.getMenu().setPage(12);
					}
					else if(bFly == 2){
						D.caseSelect = new Point(-3,1);
						G.getMenu().setPage(13);
					}
					else if(bFly == 3)	G.setPause(true);
					else if(bFly > 3 && bFly < 11){
						D.caseSelect = new Point(-3,bFly-3);
						D.getTexte().setDialogue(16);
						D.getTexte().setDialogue(17);
						G.getMenu().setPage(13);
					}
				}
			}
			//Interface Pause
			if(G.getMenu().getPage() == 10){
				if(checkMousePress("Left", true)){
					// Button 11 resumes into page 15, and button 12 resets the network and moves
					// to page 14.
					if(G.getMenu().getBFly() == 11){
						G.setPause(false);
						G.getMenu().setPage(15);
					}
					else if(G.getMenu().getBFly() == 12){
						G.getNetwork().reset();
						G.setPause(false);
						G.getMenu().setPage(14);
					}
				}
			}
			//Interface construction
			else if(G.getMenu().getPage() == 11){
				if(checkMousePress("Left", true)){
					if(bFly >= 11 && bFly <= 19){
						int num = bFly - 11;
						// Buttons 11 to 19 are mapped column by column: num%4 adds steps of 3 and
						// num/4 adds 1. So 11 gives 5, 12 gives 8, 15 gives 6 and 19 gives 7.
						int bat = 5 + num%4*3 + num/4;
						Point cost = D.getCost(D.player, bat);
						D.caseSelect = new Point(-2, bat);
					}
				}
			}
			//Interface commerce
			else if(G.getMenu().getPage() == 12){
				if(checkMousePress("Left", true)){
					// Buttons 11 to 13 pass trade index 0 to 2. Buttons 14 to 16 enter placement
					// for ids 7, 10 and 13, the last being the ground-change id.
					if(bFly == 11 || bFly == 12 || bFly == 13)
						D.getTown().changeTrade(D.player, bFly-11);
					if(bFly == 14 || bFly == 15 || bFly == 16){
						int num = bFly-14;
						int enn = 7 + num*3;
						Point cost = D.getCost(D.player, enn);
						D.caseSelect = new Point(-2, enn);
					}
				}
			}
			//Interface cadeaux
			else if(G.getMenu().getPage() == 13){
				if(checkMousePress("Left", true)){
					if(bFly == 11 || bFly == 12 || bFly == 13){
						// The gift goes to the camp that target selection stored in caseSelect.Y,
						// with gift index 0 to 2.
						int cible = D.caseSelect.Y;
						D.getTown().changeGift(D.player, cible, bFly-11);
					}
				}
			}
			if(checkMousePress("Right", true)&&D.noDialogue()){
				if(D.caseSelect.X == -2)
					D.caseSelect = new Point(-1, -1);
			}
		}
		
		/// <summary>
		/// Names not listed match nothing and return false. Pad-style names map to keys: A, B, X
		/// and Y read S, D, F and G, while LB, RB, LT and RT read top-row 1 to 4. The names 1, 2
		/// and 3 accept either the numeric pad or the top row.
		/// </summary>
		private bool checkKeyPress(string s, bool newPress){
			bool p = false;
			if(s.CompareTo("Enter")==0)
				p = checkPress(keyNew.IsKeyDown(Keys.Enter), keyOld.IsKeyDown(Keys.Enter), newPress);
			if(s.CompareTo("Escape")==0)
				p = checkPress(keyNew.IsKeyDown(Keys.Escape), keyOld.IsKeyDown(Keys.Escape), newPress);
			if(s.CompareTo("Left")==0){
				p = checkPress(keyNew.IsKeyDown(Keys.Left), keyOld.IsKeyDown(Keys.Left), newPress);
			}
			if(s.CompareTo("Right")==0){
				p = checkPress(keyNew.IsKeyDown(Keys.Right), keyOld.IsKeyDown(Keys.Right), newPress);
			}
			if(s.CompareTo("Up")==0){
				p = checkPress(keyNew.IsKeyDown(Keys.Up), keyOld.IsKeyDown(Keys.Up), newPress);
			}
			if(s.CompareTo("Down")==0){
				p = checkPress(keyNew.IsKeyDown(Keys.Down), keyOld.IsKeyDown(Keys.Down), newPress);
			}
			if(s.CompareTo("A")==0)
				p = checkPress(keyNew.IsKeyDown(Keys.S), keyOld.IsKeyDown(Keys.S), newPress);
			if(s.CompareTo("B")==0)
				p = checkPress(keyNew.IsKeyDown(Keys.D), keyOld.IsKeyDown(Keys.D), newPress);
			if(s.CompareTo("X")==0)
				p = checkPress(keyNew.IsKeyDown(Keys.F), keyOld.IsKeyDown(Keys.F), newPress);
			if(s.CompareTo("Y")==0)
				p = checkPress(keyNew.IsKeyDown(Keys.G), keyOld.IsKeyDown(Keys.G), newPress);
			if(s.CompareTo("LB")==0)
				p = checkPress(keyNew.IsKeyDown(Keys.D1), keyOld.IsKeyDown(Keys.D1), newPress);
			if(s.CompareTo("RB")==0)
				p = checkPress(keyNew.IsKeyDown(Keys.D2), keyOld.IsKeyDown(Keys.D2), newPress);
			if(s.CompareTo("LT")==0)
				p = checkPress(keyNew.IsKeyDown(Keys.D3), keyOld.IsKeyDown(Keys.D3), newPress);
			if(s.CompareTo("RT")==0)
				p = checkPress(keyNew.IsKeyDown(Keys.D4), keyOld.IsKeyDown(Keys.D4), newPress);
			if(s.CompareTo("1")==0)
				p = checkPress(keyNew.IsKeyDown(Keys.NumPad1), keyOld.IsKeyDown(Keys.NumPad1), newPress)||
				checkPress(keyNew.IsKeyDown(Keys.D1), keyOld.IsKeyDown(Keys.D1), newPress);
			if(s.CompareTo("2")==0)
				p = checkPress(keyNew.IsKeyDown(Keys.NumPad2), keyOld.IsKeyDown(Keys.NumPad2), newPress)||
				checkPress(keyNew.IsKeyDown(Keys.D2), keyOld.IsKeyDown(Keys.D2), newPress);
			if(s.CompareTo("3")==0)
				p = checkPress(keyNew.IsKeyDown(Keys.NumPad3), keyOld.IsKeyDown(Keys.NumPad3), newPress)||
				checkPress(keyNew.IsKeyDown(Keys.D3), keyOld.IsKeyDown(Keys.D3), newPress);			
			return p;
		}	
		
		/// <summary>
		/// This is the key version of the edge test: with newPress, it is true only when the key is
		/// down now and was up on the last frame.
		/// </summary>
		private bool checkPress(bool stateNew, bool stateOld, bool newPress){
			if(newPress){
				if(!stateOld)
					return stateNew;
			}
			else return stateNew;
			return false;
		}
		
		private void setScreenParam(){
			int dist = 4;
			Point dec = new Point();
			// When the cursor is within the outer twentieth of the screen, the view moves 4 units
			// toward that edge; with a width of 800, x below 40 or above 760 scrolls.
			if(mouseNew.X < G.screenSize.Width/20) 	dec.X = -dist;
			if(mouseNew.X > G.screenSize.Width*19/20) 	dec.X = dist;
			if(mouseNew.Y < G.screenSize.Height/20) 	dec.Y = -dist;
			if(mouseNew.Y > G.screenSize.Height*19/20) 	dec.Y = dist;
			D.getWindowManager().movePos(dec);
			// This gives one zoom step per frame, whatever the size of the wheel delta.
			if(mouseNew.ScrollWheelValue > mouseOld.ScrollWheelValue) 	G.updateMasterScale(1);
			if(mouseNew.ScrollWheelValue < mouseOld.ScrollWheelValue) 	G.updateMasterScale(-1);
		}	
		
		private void setScreenParam(Point dec){
			int dist = 4;
			// Keyboard directions of -1, 0 or 1 become the same 4-unit step that edge scrolling
			// uses.
			dec = new Point(dec.X * dist, dec.Y * dist);
			D.getWindowManager().movePos(dec);
		}

		internal void checkMenuPress(){
			Menu menu = G.getMenu();
			int menuPage = menu.getPage();
			// On page 0, the clicked button index becomes the language; the menu then moves to
			// page 1, loads save slot 0 and starts the music.
			if(menu.getPage() == 0){
				if(checkMousePress("Left", true) && menu.getBFly() != -1){
					G.setLangage(menu.getBFly());
					menu.setPage(1);
					G.getSaveManager().charger(0);
					D.getSoundManager().chooseMusic();
				}
			}
			else if(menu.getPage() == 1){
				if(checkMousePress("Left", true)){
					if(menu.getBFly() == 0){
						// When multi is 3, worldType is derived from campaign (0 gives 7, n gives
						// n-1); when multi is 2, setWorld is skipped before page 5.
						G.generateMap = true;
						if(G.multi == 3){
							if(G.campaign == 0)
								G.worldType = 7;
							else
								G.worldType = G.campaign - 1;
							D.setCampaign();
						}
						if(G.multi != 2)
							D.setWorld();
						G.getNetwork().reset();
						menu.setPage(5);
					}
					if(menu.getBFly() == 1)
						menu.setPage(2);
					if(menu.getBFly() == 2)
						menu.setPage(3);
					if(menu.getBFly() == 3)
						menu.setPage(4);
					if(menu.getBFly() == 4)
						G.Exit();
				}
			}
			else if(menu.getPage() == 2){
				if(checkMousePress("Left", true)){
					if(menu.getBFly() == 0)
						menu.setPage(1);
				}
			}
			else if(menu.getPage() == 3){
				// Button 0 cycles the music volume, buttons 1 and 2 set language 0 and 1, and any
				// higher button saves and returns to page 1.
				if(checkMousePress("Left", true) && menu.getBFly() != -1){
					if(menu.getBFly() == 0)
						D.getSoundManager().changeMusicVolume();
					else if(menu.getBFly() < 3)
						G.setLangage(menu.getBFly() - 1);
					else{
						menu.setPage(1);
						G.getSaveManager().sauver();
					}
				}
			}
			else if(menu.getPage() == 4){
				if(checkMousePress("Left", true)){
					if(menu.getBFly() == 0)
						menu.setPage(1);
				}
			}
			else if(menu.getPage() == 5){
				if(checkMousePress("Left", true)){
					if(menu.getBFly() == 0)
						D.setWorld();
					else if(menu.getBFly() == 1){
						// Continuing is allowed for multi 0 or 3, or for multi 2 when humanNb is
						// not 1, and in demo mode only if D.isFree(). Multi 3 skips page 6 and
						// goes straight into play on page 15.
						if((G.multi == 0)||((G.multi == 2 && D.humanNb != 1))||(G.multi == 3)){
							if((!G.demo || D.isFree())){
								G.getMenu().setPage(6);
								G.getNetwork().reset();
								if(G.multi == 3){
									G.inMenu = false;
									G.getNetwork().reset();
									G.getMenu().setPage(15);
								}
							}
						}
					}
					else if(menu.getBFly() == 2){
						G.getNetwork().reset();
						menu.setPage(1);
					}
					else if(menu.getBFly() == 3){
						// Button 3 toggles between multi 0 and 3. Leaving 3 resets world to (0,1)
						// and worldType to 0, and any other multi value also lands on 0.
						if(G.multi == 0){
							G.multi = 3;
							if(G.campaign == 0)
								G.worldType = 7;
							else
								G.worldType = G.campaign - 1;
						}
						else{
							G.multi = 0;
							G.world.X = 0;
							G.world.Y = 1;
							G.worldType = 0;
						}
						if(G.multi == 3)
							D.setCampaign();
						D.setWorld();
					}
					else if(menu.getBFly() == 4){
						// worldType cycles 0 to 7. world.X cycles 0 to 2 and world.Y cycles 0 to
						// 4, but those two only when multi is below 2.
						G.worldType++;
						if(G.worldType == 8)
							G.worldType = 0;
						if(G.multi == 3)
							D.setCampaign();
						D.setWorld();
					}
					else if(menu.getBFly() == 5	&& (G.multi < 2)){
						G.world.X += 1;
						if(G.world.X == 3)
							G.world.X = 0;
						D.setWorld();
					}
					else if(menu.getBFly() == 6	&& (G.multi < 2)){
						G.world.Y += 1;
						if(G.world.Y == 5)
							G.world.Y = 0;
						D.setWorld();
					}
				}
			}
			else if(menu.getPage() == 6){
				if(checkMousePress("Left", true)){
					if(menu.getBFly() == 0){
						// With multi 2, nothing starts from here; with multi 1, a start message is
						// sent before leaving the menu.
						if(G.multi != 2){
							if(G.multi == 1)
								G.getNetwork().sendStart();
							G.inMenu = false;
							G.getMenu().setPage(15);
						}
					}
					else if(menu.getBFly() == 1){
						G.getNetwork().reset();
						menu.setPage(5);
					}
					else if(menu.getBFly() >= 2 &&(G.multi < 2)){
						// Buttons 2 to 17 alternate for town (bFly-2)/2: even offsets change IA
						// and odd offsets change team, so 2 is IA 0, 3 is team 0 and 17 is team 7.
						// Buttons 18 and up change IA for bFly-10, so 18 is 8.
						if(menu.getBFly() < 18){
							if((menu.getBFly() - 2)%2 == 0)
								D.getTown().changeIA((menu.getBFly() - 2)/2);
							else
								D.getTown().changeTeam((menu.getBFly() - 2)/2);
						}
						else
							D.getTown().changeIA(menu.getBFly() - 10);
					}
				}
			}
		}

		internal Point getMousePos(){
			return new Point(mouseNew.X, mouseNew.Y);
		}
	}
}
