/*
 * Text component whose speaker setup only defers to the base.
 */
namespace Diplomatie{
    class TextS: Text{
	public TextS(Game G, Data D): base(G, D){}
	protected override void setSpeaker(){
	    base.setSpeaker();
	}
    }
}
