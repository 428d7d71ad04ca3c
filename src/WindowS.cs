/*
 * Window component that adds nothing to the base Window.
 */
namespace Diplomatie{
    class WindowS: Window{
	public WindowS(Game G, Data D): base(G, D){}
    }
}
