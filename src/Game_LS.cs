using Microsoft.Xna.Framework;

namespace Diplomatie
{
	/// <summary>
	/// Ceci est la classe principale du jeu Little Strategy.
	/// </summary>
	public class Game_LS : Game_EX
	{
		// Les attributs
		//=================
		private Data _D;

		// Les méthodes
		//=================
		// Constructeur
		public Game_LS() : base()
		{
			setName("Little Strategy", "LS");
		}
		// Création des données
		protected override void init()
		{
			// _D is created first because every subsystem below receives it in its constructor, so
			// it must exist before them.
			_D = new Data_LS(this);
			setData(_D);
			setUI(new UI_LS(this, _D));
			setMenu(new Menu_LS(this, _D));
			setStorage(new Storage_LS(this, _D));
			setGraphic(new Graphic_LS(this, _D));
			setWindow(new Window_LS(this, _D));
			setAudio(new Audio_LS(this, _D));
			setNetwork(new Network_LS(this, _D));
			setText(new Text_LS(this, _D));
		}
	}
}
