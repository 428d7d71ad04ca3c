/*
 * Overrides saveData and loadData only to call the base versions, so behaviour matches Storage.
 */
namespace Diplomatie
{
    class Storage_LS : Storage_EX
    {
        public Storage_LS(Game G, Data D) : base(G, D) { }
        public override void saveData()
        {
            base.saveData();
        }
        public override void loadData()
        {
            base.loadData();
        }
    }
}
