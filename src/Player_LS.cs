/*
 * Player rules where a player counts as alive while getDecoNb(num, 0) is nonzero. Score and each
 * update's gain of resource 3 both equal the combined counts of kinds 0 and 2. A newly added
 * player with none of resource 3 gets 20.
 */
namespace Diplomatie
{
	class Player_LS : Player_EX
	{
		public Player_LS(Game G, Data D) : base(G, D)
		{

		}

		public override void reset()
		{
			base.reset();
			newTurn();
		}

		internal override bool isAlive(int num)
		{
			if (getDecoNb(num, 0) == 0)
			{
				return false;
			}

			return true;
		}

		override protected void updateResource(int num)
		{
			int wood = getDecoNb(num, 0) + getDecoNb(num, 2);
			addResource(num, 3, wood);
		}

		override internal void add(int num)
		{
			base.add(num);
			if (getResource(num, 3) == 0)
			{
				addResource(num, 3, 20);
			}
		}

		public override int getScore(int num)
		{
			return getDecoNb(num, 0) + getDecoNb(num, 2);
		}









	}
}
