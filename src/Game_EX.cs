using Microsoft.Xna.Framework;

namespace Diplomatie
{
	/// <summary>
	/// Classe de base des jeux étendus.
	/// </summary>
	public class Game_EX : Game
	{
		// Les méthodes
		//=================
		// Constructeur
		public Game_EX() : base()
		{
		}
	}
}
