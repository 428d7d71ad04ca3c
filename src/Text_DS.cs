/*
 * Text variant whose end dialog is dialog 1, set through the game's current Text object.
 */
using Microsoft.Xna.Framework;

namespace Diplomatie {
	class Text_DS : Text_EX {

		public Text_DS(Game G, Data D): base(G, D) {}

		protected override void setSpeaker() {
			base.setSpeaker();
		}

		public override void setEndDialog() {
			_G.getText().setDialog(1);
		}
	}
}
