/*
 * Generator subclass adding nothing; the constructor just forwards Game and Data.
 */
namespace Diplomatie
{
    class Generator_EX : Generator
    {
        public Generator_EX(Game G, Data D) : base(G, D){}
    }
}
