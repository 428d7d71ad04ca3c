/*
 * Turns the mouse into game and menu actions, once per frame. checkControl takes a new snapshot at
 * the start and moves it to the old slot at the end, so every check in a frame compares the same
 * pair of states and can tell a fresh press from a held one. Clicks go to the zoom slider and
 * minimap, dialogue advance, edge scrolling and wheel zoom, then to the handler of the current
 * menu page.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Diplomatie {
	class UI {
		protected Game _G;
		protected Data _D;
		
		/// <summary>
		/// Both snapshots start as the same state, so the first frame sees no press edge.
		/// </summary>
		public MouseState _MouseOld;
		public MouseState _MouseNew;


		public UI(Game G, Data D) {
			_G = G;
			_D = D;
			_MouseOld = Mouse.GetState();
			_MouseNew = Mouse.GetState();
		}

		/// <summary>
		/// "A", "X" and "B" name the left, middle and right buttons, and any other name gives
		/// false.
		/// </summary>
		public bool check(string s, bool press, bool newAction) {
			if(checkMouse(s, press, newAction)) {return true;}
			return false;
		}

		internal Point getCursor() {
			// Maps window pixels to unscaled screen units, so at scale 2 a mouse at (400, 300)
			// becomes (200, 150).
			return new Point((int)(_MouseNew.X / _G.getScale()), (int)(_MouseNew.Y / _G.getScale()));
		}
		
		private void setNewState() {
			_MouseNew = Mouse.GetState();
		}

		private void setOldState() {
			_MouseOld = _MouseNew;
		}

		public virtual void checkGamePress() {
			Point XY = getCursor();

			if(!_G.inGameArea(XY)) {
				checkInterfacePress();
			}
		}

		protected virtual void checkInterfacePress() {
			Point XY = getCursor();
			Vector2 Size = _D.getCaseSize();
			Vector2 miniMap = _G.getMiniMapPos();
			// The slider strip is x 641..659 below the minimap top. It reacts while the button is
			// held, not only on a fresh press. zoom = 10^((594 - y) / 100 - 0.65), so y = 529
			// gives 1 and y = 594 gives about 0.224.
			if(XY.X > 640 & XY.Y > miniMap.Y & XY.X < 660 & check("A", true, false)) {
				float zoom = ((-XY.Y + 594) / 100f - 0.65f);
				zoom = (float)Math.Pow(10, zoom);
				_G.setZoom(zoom);
			}
			if(XY.X > miniMap.X & XY.Y > miniMap.Y & XY.X < miniMap.X + 120 & XY.Y < miniMap.Y + 120) {
				// The minimap is a 120-unit square, and the map width sets the scale for both
				// axes. On a map 60 tiles wide the scale is 2, so a click 30 units in lands on
				// tile 15, which is then multiplied by the tile size to give a world position.
				float scale = 120f / _D.getMap().getSize().X;
				Vector2 newXY = new Vector2((XY.X - miniMap.X) / scale, (XY.Y - miniMap.Y) / scale);
				if(check("A", true, false)) {
					Vector2 pos = new Vector2(newXY.X * Size.X, newXY.Y * Size.Y);
					_G.getWindow().setPos(pos);
					_D.rebuildMiniMap();
				}
			}
			// A fresh right click with no dialogue open drops any selection and returns to page
			// 11.
			if(check("B", true, true)) {
				if(_G.getText().noDialogue()) {
					if(_D.getSelect().X != -1) {
						_D.setSelect(new Point(-1, -1));
						_G.getMenu().setPage(11);
					}
				}
			}
		}

		/// <summary>
		/// Game input and dialogue advance run only outside the menu, and page buttons run on every
		/// frame. setOldState has to come last, or the next frame would lose its press edges.
		/// </summary>
		internal void checkControl() {
			setNewState();
			if(!_G.getMenu().inMenu()) {
				checkGamePress();
				checkWindow();
				if(!_G.getText().noDialogue()) {
					if(check("B", true, true)) {
						_G.getText().checkDialogue();
					}
				}
			}
			checkPagePress();
			setOldState();
		}

		public bool checkMouse(string s, bool press, bool newAction) {
			if(s.CompareTo("A") == 0) {
				bool New = _MouseNew.LeftButton == ButtonState.Pressed;
				bool Old = _MouseOld.LeftButton == ButtonState.Pressed;
				return check(press, newAction, New, Old);
			}
			if(s.CompareTo("X") == 0) {
				bool New = _MouseNew.MiddleButton == ButtonState.Pressed;
				bool Old = _MouseOld.MiddleButton == ButtonState.Pressed;
				return check(press, newAction, New, Old);
			}
			if(s.CompareTo("B") == 0) {
				bool New = _MouseNew.RightButton == ButtonState.Pressed;
				bool Old = _MouseOld.RightButton == ButtonState.Pressed;
				return check(press, newAction, New, Old);
			}
			return false;
		}

		/// <summary>
		/// With newAction, the state must equal press and differ from last frame, so press true
		/// means just pressed and press false means just released. Without newAction, only the
		/// current state is compared.
		/// </summary>
		private bool check(bool press, bool newAction, bool New, bool Old) {
			if(newAction) {
				if(press == New & New == !Old) {
					return true;
				}
			} else {
				if(press == New) {
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// The view scrolls 4 units per frame when the cursor is within the margins (x &lt; 8 or
		/// &gt; 792, y &lt; 6 or &gt; 594), and it moves by (0, 0) otherwise. Each wheel step up
		/// multiplies zoom by 1.1 and each step down by 0.9, so up then down gives 0.99, not 1.
		/// </summary>
		public void checkWindow() {
			int speed = 4;
			Point P = new Point();
			Point XY = getCursor();
			if(XY.X < 8) {
				P.X = -speed;
			}
			if(XY.X > 792) {
				P.X = speed;
			}
			if(XY.Y < 6) {
				P.Y = -speed;
			}
			if(XY.Y > 594) {
				P.Y = speed;
			}
			_G.getWindow().movePos(P);
			if(_MouseNew.ScrollWheelValue > _MouseOld.ScrollWheelValue) {
				_G.setZoom(_G.getZoom() * 1.1f);
			}
			if(_MouseNew.ScrollWheelValue < _MouseOld.ScrollWheelValue) {
				_G.setZoom(_G.getZoom() * 0.9f);
			}
		}
	
		internal virtual void checkPagePress() {
			Menu Me = _G.getMenu();
			// checkButton runs first so getButton reflects this frame's cursor.
			Me.checkButton();
			int page = Me.getPage();
			int button = Me.getButton();

			// Outside the menu, button 0 toggles pause. Any page other than 10 pauses, and page 3
			// saves first. Page 10 resumes only while a game is running.
			if(!_G.getMenu().inMenu() & button == 0) {
				if(check("A", true, true)) {
					if(page != 10) {
						_G.getMenu().setPause(true);
						if(page == 3) {
							_G.getStorage().save();
						}
					} else {
						if(_G.getMenu().inGame()) {
							_G.getMenu().setPause(false);
						}
					}
				}
			} else {
				switch(page) {
					case 0: {
						if(check("A", true, true)) {
							Me.setPage(1);
							Me.init();
							_G.getAudio().chooseMusic();
						}
					} break;

					case 1: {
						if(check("A", true, true)) {
							if(button == 0) {
								_G.getNetwork().reset(true);
								_D.resetWorld(0);
							}
							if(button == 1) {Me.setPage(2);}
							if(button == 2) {Me.setPage(3);}
							if(button == 3) {Me.setPage(4);}
							if(button == 4) {_G.Exit();}
							if(button == 5) {
								_G.getNetwork().setServer();
								_D.resetWorld(3);
							}
							if(button == 6) {_G.getNetwork().setClient();}
						}
					} break;

					case 2: {
						if(check("A", true, true)) {
							if(button == 0) {Me.setPage(1);}
						}
					} break;

					case 3: {
						if(check("A", true, true) & button != -1) {
							if(button == 0) {
								_G.getStorage().save();
								Me.setPage(1);
							}
							if(button == 1) {_G.getAudio().changeMusicVolume();}
							if(button == 2) {
								_G.getAudio().changeSoundVolume();
								_G.getAudio().playSound(0);
							}
							if(button == 3) {_G.changeFullScreen();}
							if(button == 4) {_G.changeResolution(false);}
						}
					} break;

					case 4: {
						if(check("A", true, true)) {
							if(button == 0) {Me.setPage(1);}
						}
					} break;

					// Buttons from 2 up choose world button - 2 for game kinds below 3, but only
					// up to the campaign progress, so progress 2 unlocks buttons 2..4. For kind 3,
					// buttons 2..9 pick map kind 0..7, 10 changes the player count and 11 resets
					// to 3 players and changes the map size. After any of these the world is
					// rebuilt with -1.
					case 5: {
						if(check("A", true, true) & button != -1) {
							if(button == 0) {
								if(_D.isPlayable()) {
									Me.setPage(6);
									// Launch ONLY if solo
									if(_D.getGameKind() < 3) {_D.launchGame();}
								}
							} else {
								if(button == 1) {
									_G.getNetwork().reset(true);
									Me.setPage(1);
									_G.getNetwork().setUs(0);
								} else {
									if(_D.getGameKind() < 3) {
										if(_G.getMenu().getCampaign(_D.getGameKind()) >= button - 2) {
											_D.setWorld(button - 2);
										}
									} else {
										if(_D.getGameKind() == 3) {
											if(button > 1 & button < 10) {
												_D.setMapKind(button - 2);
											} else {
												if(button == 10) {_D.changePlayerNb();}
												if(button == 11) {
													_D.getPlayer().setNb(3);
													_D.getMap().changeSize();
												}
											}
										//#### Reload World for new map size
											_D.setWorld(-1);
										}
									}
								}
							}
						}
					} break;

					case 6: {
						if(check("A", true, true)) {
							// A client can only leave or claim a seat. Launch, back, AI and the
							// teams 0..5 (buttons 3..8) belong to the host.
							if(button == 1 & _G.getNetwork().isClient()) {
								_G.getNetwork().reset(true);
								Me.setPage(1);
								_G.getNetwork().setUs(0);
							} else {
								if(!_G.getNetwork().isClient()) {
									if(button >= 0) {
										if(button == 0) {_D.launchGame();}
										if(button == 1) {Me.setPage(5);}
										if(button == 2) {_D.changeAI();}
										if(button >= 3 & button < 9) {_D.getPlayer().changeTeam(button - 3);}
									}
								}
							}
							// Seat buttons start at 9, so with 4 players, buttons 9..12 claim
							// seats 0..3 if they are free.
							if(button >= 9 & button < _D.getPlayer().getNb() + 9) {
								if(_G.getNetwork().isPlayerFree(button - 9)) {
									_G.getNetwork().setUs(button- 9);
								}
							}
						}
					} break;

					case (int)EMenu.score: {
						// Any fresh left or right click ends the game from the score page.
						if(check("A", true, true) | check("B", true, true)) {
							_D.setEndGame();
						}
					} break;

					case 10: {
						if(check("A", true, true)) {
							if(button == 1 & _G.getMenu().inGame()) {_G.getMenu().setPause(false);}
							if(button == 2) {
								_G.getNetwork().reset(true);
								Me.setPage((int)EMenu.score);
								_D.rebuildMiniMap();
							}
							if(button == 3) {Me.setPage(2);}
							if(button == 4) {Me.setPage(3);}
						}
					} break;
				}
			}
		}
	}
}
