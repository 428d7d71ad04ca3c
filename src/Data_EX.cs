/*
 * Supplies concrete rules on top of Data: it stores the fog value and a unit cap that starts at 9,
 * resets and reapplies fog before launch, and applies the four actions directly to the map.
 * interact follows the base flow but also refreshes ownership after a build or destroy. Build and
 * destroy report building effects through updateEffect, which is an empty virtual in the shown
 * code.
 */
namespace Diplomatie{
	using Microsoft.Xna.Framework;
			internal class Data_EX:Data{

			private int _Fog;
			private	int _UnitMax=9;

			public Data_EX(Game G):base(G){
			}

			public override int getMaxUnit(){
				return _UnitMax;
			}

			public override void setUnitMax(int val){
				_UnitMax = val;
			}

			public override int getFog(){
				return _Fog;
			}

			public override void setFog(int val){
				_Fog = val;
			}

			internal override void launchGame() {

				// Fog is reset and applied before the base launch opens play.
				getMap().resetFog();
				getMap().setFog();
				base.launchGame();
			}


			public override bool interact(int player, Point pos, int action, int kind,bool forced) {

					bool done = false;
					Point price = getPrice(player, pos, action, kind);
					if (price.X != -1 && getPlayer().getResource(player, price.X) >= price.Y) {

							if (isPosOk(player, pos, action, kind) || forced) {
									if (action == 0) {
										done=build(player, pos, kind);
									}
									if (action == 1) {
										done = recruit(player, pos, kind);
									}
									if (action == 2) {
										done = terraform(pos, 1);
									}
									if (action == 3) {
										done = destroy(pos);
									}
									if (done) {
										// Ownership is refreshed before the action is sent and
										// charged, and only for builds and destroys.
										if(action ==0 || action ==3)
											getMap().updateOwner();
										if(_G.getNetwork().isServer() || _G.getNetwork().getUs()==player)
										_G.getNetwork().sendInteract(player, pos, action, kind);
										getPlayer().useResource(player, price.X, price.Y);
										_G.getText().setInteractDialog(player, pos, action, kind);
									}
							}
					}
					return done;
			}

			/// <summary>
			/// Only a positive deco counts as something to destroy, so destroying 0 or -1 fails and
			/// nothing is charged.
			/// </summary>
			public override bool destroy(Point pos){
					int deco = getMap().getDeco(pos);
					if (deco > 0) {
						int oldOwner = getMap().getOwner(pos);
						getMap().setDeco(pos, -1);
						updateEffect(pos, oldOwner, deco,false);
return true;
					}
							return false;
				}

			/// <summary>
			/// Always succeeds. The new building's effect is added before the replaced one's is
			/// removed, and both are credited to the cell's previous owner rather than the acting
			/// player.
			/// </summary>
			public override bool build(int player, Point pos, int kind){
					int deco=getMap().getDeco(pos);
				int oldOwner = getMap().getOwner(pos);
				getMap().setDeco(pos, kind);
				updateEffect(pos, oldOwner, kind,true);
				if(deco>0)
				updateEffect(pos, oldOwner, deco,false);
									return true;
				}

			public override bool recruit(int player, Point pos, int kind){
					getMap().addUnit(pos,kind,1,false);
						return true;

				}

			/// <summary>
			/// Fails when the ground already matches, so no charge is made.
			/// </summary>
			public override bool terraform(Point pos, int ground){
					if(getMap().getGround(pos)!=ground){
						getMap().setGround(pos, ground);
						return true;}
						return false;
					}
						}
					}
