/*
 * Storage subclass adding nothing; the constructor just forwards Game and Data.
 */
namespace Diplomatie
{
    class Storage_EX : Storage
    {
        public Storage_EX(Game G, Data D) : base(G, D) { }
    }
}
