/*
 * Builds a map's terrain. generate starts from an empty map and applies one fixed recipe per map
 * kind, made of lakes, ground inversions and decoration scatters.
 */
using Microsoft.Xna.Framework;
namespace Diplomatie
{
	class GeneratorK : Generator
	{
		private Map _Map;
		public GeneratorK(Game G, Data D) : base(G, D)
		{
			_Map = D.getMap();
		}		
		/// <summary>
		/// Builds the terrain for the map kind on top of generateEmpty; a kind outside 0 to 6 leaves
		/// the empty map as it is.
		/// </summary>
		protected override void generate()
		{
			Point size = _D.getMap().getSize();
			generateEmpty();
			// Counts scale with the width squared using integer division. An 18-wide map gives
			// 324/300=1, 324/150=2 and 324/75=4.
			int QtySmallRoute    = size.X * size.X/300;
			int QtyMediumRoute   = size.X * size.X/150;
			int QuantityRoute    = size.X * size.X/75;
			int kind= _D.getMapKind();
			if(kind==0){// basic: a lake
				generateLake(2);
				inverseGround();
				generateDeco(3,QtySmallRoute,0);
				generateDeco(2,QtyMediumRoute,0);
				generateDeco(1,QuantityRoute,1);
			}
			if(kind==1){
				inverseGround();
				inverseGround();
				// Raises the counts by half, truncated: 1 stays 1 and 2 becomes 3.
				generateDeco(3,(int)(QtySmallRoute*1.5f),0);
				generateDeco(2,(int)(QtyMediumRoute*1.5f),0);
				generateDeco(1,QuantityRoute,1);
			}
			if(kind==2){
				generateLake(2);
				generateLake(2);
				inverseGround();
				generateDeco(3,QtySmallRoute,0);
				generateDeco(2,QtyMediumRoute,0);
				generateDeco(1,QuantityRoute,1);
			}
			if(kind==3){
				generateLake(1);
				generateDeco(3,QtyMediumRoute,0);
				generateDeco(2,QuantityRoute,1);
				generateDeco(1,QuantityRoute,0);
			}
			if(kind==4){
				generateLake(2);
				generateLake(2);
				generateLake(2);
				inverseGround();
				generateDeco(3,QtySmallRoute,0);
				generateDeco(2,QtyMediumRoute,0);
				generateDeco(1,QuantityRoute,1);
			}
			if(kind==5){
				inverseGround();
				// An 18-wide map gets 324/50=6 forest scatters.
				int qtyForest = size.X * size.X / 50;
				generateDeco(1,qtyForest,0);
			}
			if(kind==6){
				generateLake(3);
				for(int i = 0 ; i < 10 ; i++) inverseGround();
				generateDeco(3,QtySmallRoute,0);
				generateDeco(2,QtyMediumRoute,0);
				generateDeco(1,QuantityRoute,1);
			}
		}
	}
}
