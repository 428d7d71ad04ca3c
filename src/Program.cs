/*
 * Chooses the game class from jeu, then initialises and runs it, and disposes of it on exit.
 */
namespace Diplomatie
{
    static class Program
    {
        /// <summary>
        /// Point d'entrée principal de l'application.
        /// </summary>
        static void Main(string[] args)
        {
			// Fixed at 1, so only the first case runs; 2 and 3 select the other games.
			int jeu = 1;
			Game game;
			switch(jeu){
			case 1:
				game = new Game_LK();
				break;
			case 2:
				game = new Game_DS();
				break;
			case 3:
				game = new Game_LS();
				break;
			default:
				game = new Game();
				break;
			}
            using (game)
            {
                game.FirstInit();
                game.Run();
            }
        }
    }
}
