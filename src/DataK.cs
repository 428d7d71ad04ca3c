/*
 * Game rules for one variant: init wires up the map, generator, AI and player objects, and the
 * rest prices, checks and applies buildings on map cases. createBuilding pays the price from
 * getCost, writes the case's deco and calls updateEffect. updateEffect sends each kind to tower
 * influence, gatherer counting, resource counting or terraform. getCursorType runs the same checks
 * early for the hero's selected kind.
 */
using Microsoft.Xna.Framework;
namespace Diplomatie
{
	class DataK : Data
	{
		/// <summary>
		/// Base price of a building. Upgrading kinds add _CostEvolve for each copy the player owns,
		/// and kind 14 costs _CostTerra instead.
		/// </summary>
		private int _CostBuilding = 250;
		private int _CostEvolve   =  50;
		private int _CostTerra = 5000;
		public DataK(Game G) : base(G){}
		
		protected override void init(Game G)
		{
			_G=G;
			setMap(new MapK(_G,this));
			setGenerator(new GeneratorK(_G,this));
			setAI(new AIK(_G,this));
			setPlayer(new PlayerK(_G,this));
		}
		
		public override int getBuildingCost()
		{
			return _CostBuilding;
		}
		/// <summary>
		/// Returns 0 in a menu, with no building chosen (select X not -2) or off the play area.
		/// Otherwise it returns 3 if the hero may not build the selected kind here, 2 if the kind
		/// is valid but unaffordable, and 1 if it can be placed.
		/// </summary>
		internal override int getCursorType()
		{
			//construction : 0=no 1 = yes 2=need ress 3= notvalid
			if(!_G.getMenu().inMenu())
			{
				Point cursor = _G.getUI().getCursor();
				Point casePos =  getCursorCase();
				int hero = getHero();
				int sel =getSelect().Y;
				if(getSelect().X==-2 && _G.inGameArea(cursor)&& getMap().inBorder(casePos))
				{
					Point cost = getCost(hero, sel);
					if(isConstructionOk(hero,new Point(casePos.X,casePos.Y),getSelect().Y))
					{
						if(getPlayer().getResource(hero,cost.Y) >= cost.X)
							return 1;
						else
							return 2;
					}
					else
						return 3;
				}
			}
			return 0;
		}
		protected override void setStartDialog(int num)
		{
			Text T = _G.getText();
			if(num == 0)//Lord wealth
			{
				T.setDialog(00);
				T.setDialog(01);
				T.setDialog(02);
			}
			if(num == 1)//Lord Brave
			{
				T.setDialog(08);
			}
			if(num == 2)//Chief Loyal
			{
				T.setDialog(14);
			}
			if(num == 3)//King Wise
			{
				T.setDialog(27);
				T.setDialog(28);
				T.setDialog(29);
				T.setDialog(30);
			}
			if(num == 4)//Queen Calm
			{
				T.setDialog(33);
				T.setDialog(34);
			}
			if(num == 5)//Lord Peace
			{
				T.setDialog(36);
				T.setDialog(26);
				T.setDialog(37);
				T.setDialog(38);
			}
			if(num == 6)//Queen Beauty
			{
				T.setDialog(41);
				T.setDialog(42);
				T.setDialog(43);
				T.setDialog(44);
			}
			if(num == 7)//Lord Smart
			{
				T.setDialog(50);
				T.setDialog(51);
				T.setDialog(52);				
				T.setDialog(53);
			}
		}
		
		/// <summary>
		/// Players are reset and unteamed first. Each setPlayer then places a player index with its
		/// first building, and setTeam groups players. A num with no branch leaves only the reset.
		/// </summary>
		internal override void setCampaign(int num)
		{
			getPlayer().reset();
			getPlayer().setNoTeam();
			if(num == 0)
			{
				setAILevel(0);
				setPlayer(new Point(5,2),0);
				setPlayer(new Point(14,2),1);
				setPlayer(new Point(10,12),2);
				getPlayer().setTeam(0,0);	// basic campaign : easy and training
				getPlayer().setTeam(1,0);
			}
			if(num == 1)// Siedge tutorial
			{
				setPlayer(new Point(2,9),0);
				getPlayer().addResource(0,0,250);
				createBuilding(0,new Point(0,9),6);
				setPlayer(new Point(14,14),2);
				setPlayer(new Point(14,3),5);
				setAILevel(0);
			}
			if(num == 2)// End game
			{
				setPlayer(new Point(14,14),0);
				setPlayer(new Point(14,2),4);
				setPlayer(new Point(2,14),2);
				setPlayer(new Point(6,6),5 );
				setAILevel(0);
				getPlayer().setTeam(2,2);
				getPlayer().setTeam(4,2);
			}
			if(num == 3)// Medium level 
			{
				
				setPlayer(new Point(10,3),0);
				setPlayer(new Point(20,20),1);
				setPlayer(new Point(20,3),2);
				setPlayer(new Point(10,20),5);
				setPlayer(new Point(3,12),25);
				setAILevel(1);
				getPlayer().setTeam(0,0);
				getPlayer().setTeam(1,0);
			}
			if(num == 4)// Tutorial
			{
				setPlayer(new Point(2,14),0);
				setPlayer(new Point(14,2),2);
				setPlayer(new Point(16,14),5);
				// Each grant pays the base 250 of the building that follows: kind 8 costs resource
				// 1 and kind 5 costs resource 0.
				getPlayer().addResource(5,1,250);
				createBuilding(5,new Point(15,14),8);
				getPlayer().addResource(5,0,250);
				createBuilding(5,new Point(13,14),5);
				setAILevel(1);
			}
			if(num == 5)
			{
				setPlayer(new Point(12,12),0);
				setPlayer(new Point(3,3),2);
				setPlayer(new Point(20,20),4);
				setPlayer(new Point(3,20),5);
				setPlayer(new Point(20,3),24);
				setAILevel(1);
				getPlayer().setTeam(2,1);
				getPlayer().setTeam(4,1);
				getPlayer().setTeam(5,2);
				getPlayer().setTeam(24,2);
			}
			if(num == 6)
			{
				
				setPlayer(new Point(3,11),0);
				setPlayer(new Point(7,2),1);
				setPlayer(new Point(7,20),2);
				setPlayer(new Point(16,2),5);
				setPlayer(new Point(16,20),24);
				setPlayer(new Point(21,11),25);
				setAILevel(2);
			}
			if(num == 7)
			{
				setPlayer(new Point(05,05),0);
				setPlayer(new Point(18,05),5);
				setPlayer(new Point(30,05),4);
				setPlayer(new Point(05,18),1);
				setPlayer(new Point(30,18),2);
				setPlayer(new Point(05,30),3);
				setPlayer(new Point(18,30),24);
				setPlayer(new Point(30,30),25);
				setAILevel(2);
				getPlayer().setTeam(0,0);
				getPlayer().setTeam(1,1);
				getPlayer().setTeam(2,2);
				getPlayer().setTeam(3,1);
				getPlayer().setTeam(4,2);
				getPlayer().setTeam(5,2);
				getPlayer().setTeam(24,1);
				getPlayer().setTeam(25,3);
			}
		}
		/// <summary>
		/// After the base placement, a kind-4 building goes on the start case, and one random
		/// neighbour becomes ground 1 with deco 1.
		/// </summary>
		public override void setPlayer(Point pos,int player)
		{
			base.setPlayer(pos,player);
			createBuilding(player,pos,4);
			int dir= getRandom().Next(getMap().getDirNb());
			Point neigh = getMap().getNeighbor(pos,dir);
			getMap().setGround (neigh,1);
			getMap().setDeco  (neigh,1);
		}

		public override string getName(int num)
		{
			if(num==00)
				return("Lord Wealth");
			if(num==01)
				return("Lord Brave");
			if(num==02)
				return("Chief Loyal");
			if(num==03)
				return("King Wise");
			if(num==04)
				return("Queen Calm");
			if(num==05)
				return("Lord Peace");
			if(num==06)
				return("Queen Beauty");
			if(num==07)
				return("Lord Smart");
			return "No name";
		}

		/// <summary>
		/// Needs treaty 2 between the case owner and player, enough resources, and a different deco
		/// already on the case. It also needs ground 1, which kind 14 skips. The new effect is
		/// added before the old deco's effect is removed. isConstructionOk is not consulted here.
		/// </summary>
		public override bool createBuilding(int player,Point pos, int kind)
		{
			int ground= getMap().getGround(pos);
			int deco  = getMap().getDeco(pos);
			int owner = getMap().getOwner(pos);
			if(getPlayer().getTreaty(owner,player)==2)
			{
				Point Cost = getCost(player, kind);
				bool enoughRess = getPlayer().hasEnoughRessource(player, Cost);
				if(enoughRess && deco!=kind)
				{
					if(kind == 14 || ground==1)
					{
						getPlayer().useResource(player, Cost.Y, Cost.X);		
						updateEffect(pos,player,kind,true);
						if(kind!=14)getMap().setDeco  (pos,kind);
						
						if(deco>0)updateEffect(pos,player,deco, false);
						return true;
					}
				}
			}
			return false;
		}

		public override void deleteBuilding(Point pos,int player,int type)
		{
			getMap().setDeco(pos,-1);
			updateEffect(pos,player,type,false);
		}

		/// <summary>
		/// Adding acts only on a case the player owns, while removing always acts. Multiples of 4
		/// are towers of level build/4-1 (8 gives 1), and kinds one above are gatherers of level
		/// build/4 (9 gives 2).
		/// </summary>
		public override void updateEffect(Point pos,int player,int build,bool add)
		{
			if((add && getMap().getOwner(pos) == player) || !add)
			{
				if(build ==  1 || build ==  2 || build ==  3)
				{
					updateResourceEffect(pos,player,add,build);
					return;
				}
				if(build ==  14)
				{
					terraform(player,pos);
					return;
				}
				getPlayer().addDeco(player,add,build);
				if(build%4 == 0)
				{
					updateTowerEffect(pos,player,add,build/4 -1);
				}
				else if(build%4 == 1)
				{
					updateGathererEffect(pos,player,add,build/4);
				}
			}
		}
		/// <summary>
		/// Adds or subtracts one unit of influence with 2+level as the third argument (a kind-12
		/// tower passes 4), then recomputes owners.
		/// </summary>
		public void updateTowerEffect(Point pos,int player,bool add,int level)
		{
			if(add)
			{
				getMap().setInfluence(pos,player,2+level,1);

			}
			else
			{
				getMap().setInfluence(pos,player,2+level,-1);
			}
			getMap().updateOwner();
		}
		
		/// <summary>
		/// Counts one deco of kind level for each neighbour holding that deco. A level-1 gatherer
		/// with two deco-1 neighbours changes the count by 2.
		/// </summary>
		private void updateGathererEffect(Point pos,int player,bool add,int level)
		{
			for(int i = 0 ; i < getMap().getDirNb() ; i++)
			{
				Point neigh =  getMap().getNeighbor(pos,i);
				if((neigh.X!=-1)&&(getMap().getDeco(neigh)== level))
				{
					getPlayer().addDeco(player,add,level);
				}
			}
		}
		
		/// <summary>
		/// When resource level appears or goes, each neighbouring gatherer (deco 1+4*level, e.g. 9)
		/// credits or debits its owner. Unowned cases are skipped.
		/// </summary>
		private void updateResourceEffect(Point pos,int player,bool add, int level)
		{
			for(int i = 0 ; i < getMap().getDirNb() ; i++)
			{
				Point neigh =  getMap().getNeighbor(pos,i);
				if((neigh.X!=-1)&&(getMap().getDeco(neigh)== 1+4*level))
				{
					int owner =getMap().getOwner(neigh);
					if(owner!=-1)
						getPlayer().addDeco(owner,add,level);
				}
			}
		}
		
		/// <summary>
		/// Gatherers 5, 9 and 13 need a nearby resource 1, 2 or 3. Terraform needs an empty case,
		/// and everything else needs ground other than 0.
		/// </summary>
		public override bool isConstructionOk(int player,Point pos,int build)
		{
			if(getMap().getOwner(pos) != player) return false;
			if(build==5  && getMap().getNearResource(pos,1)==0)return false;
			if(build==9  && getMap().getNearResource(pos,2)==0)return false;
			if(build==13 && getMap().getNearResource(pos,3)==0)return false;
			if(build!=14 && getMap().getGround(pos)==0)return false;// not on water
			if(build==14 && getMap().getDeco(pos)!=-1)return false;
			return true;
		}
		
		/// <summary>
		/// X is the amount and Y is the resource type. With two kind-8 buildings a player pays
		/// 250+2*50=350 of resource 1.
		/// </summary>
		public override Point getCost(int player, int type)
		{
			//size, type
			Point Cost = new Point(_CostBuilding,0);
			switch (type)
			{
				case 4:
				case 6:
				case 8:
				case 10:
				case 12:
				case 16:
					Cost.X = _CostBuilding + _CostEvolve * getPlayer().getDecoNb(player,type);
					break;
			}
			if(type==8) Cost.Y=1;
			if(type==12) Cost.Y=2;
			if(type==16) Cost.Y=3;
			if(type==09 || type==17)Cost.Y=1;
			if(type==10 || type==13)Cost.Y=2;
			if(type==14)Cost.X=_CostTerra;
			return Cost;
		}
	
		/// <summary>
		/// Moves num2's influence onto num at every case, leaving num2 at zero.
		/// </summary>
		public override void fuse(int num,int num2)// fusion num2 inside num
		{
			Point size = getMap().getSize();
			for( int i = 0 ; i < size.X ; i++)
				for( int j = 0; j < size.Y ; j++)
				{
					Point pos = new Point(i,j);
					int val = getMap().getInfluence(pos,num2);
					getMap().addInfluence(pos,num,val);
					getMap().addInfluence(pos,num2,-val);
				}
			getMap().updateOwner();
		}
		
	    /// <summary>
	    /// 10 to the power ress: 2 gives 100, and 0 or less gives 1.
	    /// </summary>
	    internal override int getResourceScale(int ress)
		{
			int res=1;
			for(int i=0;i<ress;i++)
				res*=10;
			return res;
		}
	    
	    /// <summary>
	    /// True when no other living player has treaty 0 with the hero, which includes the case of
	    /// no others.
	    /// </summary>
	    protected override bool checkVictory()
		{
			bool result =true;
			for(int i = 0 ; i < getPlayer().getNb() ; i++)
				if(getHero()!=i)
					if(getPlayer().isAlive(i))
						if(getPlayer().getTreaty(getHero(),i)==0)
							result =false;
			return result;
		}
	    protected override bool checkDefeat()
		{
			if(!getPlayer().isAlive(getHero()))return true;
			else return false;
		}
		
		internal override void setDefaultMap()
		{
			getMap().setSize(new Point(18,18));
			getPlayer().setNb(3);
		}
	}
}
