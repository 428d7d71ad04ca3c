/*
 * Adds no behaviour of its own; it passes game and data to Network.
 */
using Lidgren.Network;
using Microsoft.Xna.Framework;


namespace Diplomatie
{
	class Network_EX : Network
	{
		// Les méthodes
		//=================
		// Constructeur
		public Network_EX(Game G, Data D) : base(G, D)
		{

		}
	}
}
