/*
 * Keeps its own references to game and data, separate from the private ones in Network.
 */
using Lidgren.Network;
using Microsoft.Xna.Framework;


namespace Diplomatie
{
	class Network_LS : Network_EX
	{
		// Les attributs
		//=================
		private Game _G;
		private Data _D;

		// Les méthodes
		//=================
		// Constructeur
		public Network_LS(Game G, Data D)
			: base(G, D)
		{
			_G = G;
			_D = D;
		}
	}
}
