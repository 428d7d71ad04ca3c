/*
 * Window subclass adding nothing; the constructor just forwards Game and Data.
 */
namespace Diplomatie
{
    class Window_EX : Window
    {
        public Window_EX(Game G, Data D) : base(G, D) { }
    }
}
