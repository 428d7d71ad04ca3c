/*
 * Storage for this game that only passes game and data on to Storage_EX.
 */
using Microsoft.Xna.Framework;
using System.Xml.Serialization;

namespace Diplomatie
{
	class Storage_LK : Storage_EX
	{
		// Constructeur
		public Storage_LK(Game G, Data D) : base(G, D)
		{
		}
	}
}
