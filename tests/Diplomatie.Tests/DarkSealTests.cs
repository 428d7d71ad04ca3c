using Microsoft.Xna.Framework;
using Xunit;

namespace Diplomatie.Tests
{
	/// <summary>
	/// Dark Seal (Game_DS) played with the mouse from the welcome page: the campaign map, units,
	/// cards, the Turn button and victory (issue 4), then the rules those rest on.
	/// </summary>
	public class DarkSealTests
	{
		static Point P(int x, int y) => new Point(x, y);

		/// <summary>Welcome page, then main menu button 0 (campaign), as a player starts.</summary>
		static Driver Start()
		{
			Driver d = new Driver(new Game_DS());
			d.Click(400, 300);
			d.ClickButton(0);
			return d;
		}

		[Fact]
		public void CampaignLoadsItsMapAndLaunchesWithEveryPlayerOnItsCellsWithAUnitAndAHand()
		{
			using (Driver d = Start())
			{
				Map map = d.D.getMap();
				Player pl = d.D.getPlayer();
				Assert.Equal(11, d.Menu.getPage());
				Assert.False(d.Menu.inMenu());
				Assert.Equal(P(12, 12), map.getSize());
				Assert.Equal(0, map.getGround(P(0, 0)));
				Assert.Equal(6, pl.getNb());
				int seals = 0;
				for (int x = 0; x < 12; x++)
					for (int y = 0; y < 12; y++)
					{
						int own = map.getOwner(P(x, y));
						if (own == -1)
							continue;
						Assert.Equal(1, map.getGround(P(x, y)));
						if (own == 25)
							seals++;
						Assert.Equal(own == 25 ? 0 : 1, map.getUnit(P(x, y)).Y);
					}
				Assert.Equal(7, seals);
				// The hand is dealt once the six players hold their cells: 6 + 6 / 2 crops each.
				for (int p = 0; p < 6; p++)
				{
					Assert.Equal(6, pl.getDecoNb(p, 0));
					Assert.Equal(9, pl.getResource(p, 0));
					Assert.NotEqual(-1, pl.getCard(p, 0));
				}
				d.Frames(12);
				Assert.Equal(11, d.Menu.getPage());
			}
		}

		[Fact]
		public void UnitsAreSelectedThenMoveTakeFightAndMergeButNotIntoASeal()
		{
			using (Driver d = Start())
			{
				Map map = d.D.getMap();
				d.ClickCell(3, 4);
				Assert.Equal(P(3, 4), d.D.getSelect());
				d.ClickCell(4, 4);
				Assert.Equal(25, map.getOwner(P(4, 4)));
				Assert.Equal(1, map.getUnit(P(3, 4)).Y);
				Assert.Equal(P(-1, -1), d.D.getSelect());
				// An enemy unit of player 5 on (3,5): 1 against 1 (2 against 2) is lost by both.
				d.D.setPlayer(P(3, 5), 5);
				d.ClickCell(3, 4);
				d.ClickCell(3, 5);
				Assert.Equal(0, map.getUnit(P(3, 4)).Y);
				Assert.Equal(0, map.getUnit(P(3, 5)).Y);
				Assert.Equal(5, map.getOwner(P(3, 5)));
				d.ClickCell(2, 4);
				d.ClickCell(3, 5);
				Assert.Equal(0, map.getOwner(P(3, 5)));
				Assert.Equal(P(1, 1), map.getUnit(P(3, 5)));
				Assert.Equal(1, map.getMoved(P(3, 5)));
				// A moved stack is not selected again; an own stack merges.
				d.ClickCell(3, 5);
				Assert.Equal(P(-1, -1), d.D.getSelect());
				d.ClickCell(2, 2);
				d.ClickCell(2, 3);
				Assert.Equal(2, map.getUnit(P(2, 3)).Y);
				Assert.Equal(0, map.getUnit(P(2, 2)).Y);
			}
		}

		[Fact]
		public void ACardPickedFromTheHandIsCastOnTheClickedTileAndCharged()
		{
			using (Driver d = Start())
			{
				Player pl = d.D.getPlayer();
				pl.setCard(0, 0, 2); // add 3 units, price 3
				d.Click(160, 500);
				Assert.Equal(P(-2, 0), d.D.getSelect());
				d.ClickCell(2, 2);
				Assert.Equal(P(1, 4), d.D.getMap().getUnit(P(2, 2)));
				Assert.Equal(6, pl.getResource(0, 0));
				Assert.Equal(-1, pl.getCard(0, 0));
				Assert.Equal(P(-1, -1), d.D.getSelect());
			}
		}

		[Fact]
		public void TurnPaysIncomeDealsAHandPlaysTheAIAndSpawnsBanditsOnTheEdges()
		{
			using (Driver d = Start())
			{
				Map map = d.D.getMap();
				Player pl = d.D.getPlayer();
				for (int i = 0; i < 20; i++)
					pl.setCard(0, i, -1);
				d.ClickButton(1);
				Assert.Equal(1, d.D.getTurn());
				Assert.Equal(9 + 6 + 6 / 2, pl.getResource(0, 0));
				Assert.NotEqual(-1, pl.getCard(0, 0));
				int aiCrops = 0, aiMoved = 0;
				for (int p = 1; p < 6; p++)
					aiCrops += pl.getResource(p, 0);
				Assert.True(aiCrops < 5 * 18, "the AI players cast no card");
				Assert.True(pl.getDecoNb(24, 0) > 0);
				for (int x = 0; x < 12; x++)
					for (int y = 0; y < 12; y++)
					{
						Point pos = P(x, y);
						int own = map.getOwner(pos);
						if (own > 0 && own < 6)
							aiMoved += map.getMoved(pos);
						if (own != 24)
							continue;
						bool edge = false;
						for (int dir = 0; dir < 6; dir++)
						{
							Point n = map.getNeighbor(pos, dir);
							edge |= n.X == -1 || map.getGround(n) == 0;
						}
						Assert.True(edge, "bandit away from the edge at " + pos);
					}
				Assert.True(aiMoved > 0, "the AI players moved nothing");
				// Each card of cost 6 and of cost 7 is dealt.
				var dealt = new System.Collections.Generic.SortedSet<int>();
				for (int i = 0; i < 300; i++)
				{
					dealt.Add(((Player_DS)pl).getCard(6));
					dealt.Add(((Player_DS)pl).getCard(7));
				}
				Assert.Equal(new[] { 13, 14, 18, 19, 23, 24 }, dealt);
			}
		}

		[Fact]
		public void VictoryAfterMapWidthTurnsWithoutBanditsThenQuitToScoreAndMenu()
		{
			using (Driver d = Start())
			{
				Map map = d.D.getMap();
				for (int i = 0; i < 11; i++)
					d.ClickButton(1);
				for (int x = 0; x < 12; x++)
					for (int y = 0; y < 12; y++)
						if (map.getOwner(P(x, y)) == 24)
						{
							map.addUnit(P(x, y), map.getUnit(P(x, y)).X, -5, false);
							map.setOwner(P(x, y), -1);
						}
				d.Frames(12);
				Assert.Equal(11, d.Menu.getPage()); // turn 11 is below the map width
				d.ClickButton(1);
				d.Frames(12);
				Assert.Equal(0, d.D.getPlayer().getDecoNb(24, 0)); // no spawning from turn 12
				Assert.Equal(1, d.G.getText().getActual());
				Assert.Equal(10, d.Menu.getPage());
				Assert.True(d.Menu.hasWin());
				d.Click(400, 400, right: true);
				Assert.True(d.G.getText().noDialogue());
				Assert.Equal("Quit", d.Menu.getButtonText(2));
				d.QuitThroughScores();
			}
		}

		[Fact]
		public void UnitRulesMergeUpToFiveStrengthIsCountTimesOnePlusKindSealsOpenOnlyToBandits()
		{
			using (Driver d = Start())
			{
				Map map = d.D.getMap();
				// 5 of kind 1 (10) beat 2 of kind 3 (8): (10 - 8) / 2 = 1 survivor.
				map.addUnit(P(3, 4), 1, 4, false);
				map.setOwner(P(3, 5), 5);
				map.addUnit(P(3, 5), 3, 2, false);
				Assert.True(map.move(P(3, 4), P(3, 5)));
				Assert.Equal(0, map.getOwner(P(3, 5)));
				Assert.Equal(P(1, 1), map.getUnit(P(3, 5)));
				Assert.Equal(0, map.getUnit(P(3, 4)).Y);
				// Merging stops at 5.
				map.addUnit(P(2, 4), 1, 4, false);
				Assert.True(map.move(P(2, 4), P(3, 5)));
				Assert.Equal(5, map.getUnit(P(3, 5)).Y);
				Assert.Equal(1, map.getUnit(P(2, 4)).Y);
				// 1 of kind 1 (2) against 3 of kind 0 (3): lost, the defenders lose 2.
				map.setOwner(P(2, 5), 5);
				map.addUnit(P(2, 5), 0, 3, false);
				Assert.True(map.move(P(2, 4), P(2, 5)));
				Assert.Equal(P(0, 1), map.getUnit(P(2, 5)));
				Assert.Equal(5, map.getOwner(P(2, 5)));
				Assert.Equal(0, map.getUnit(P(2, 4)).Y);
				// Not a neighbour; below one defender's worth (1 + kind 3 = 4) there is no attack.
				Assert.False(map.move(P(1, 4), P(3, 6)));
				map.setOwner(P(1, 5), 5);
				map.addUnit(P(1, 5), 3, 1, false);
				Assert.False(map.move(P(1, 4), P(1, 5)));
				Assert.Equal(1, map.getUnit(P(1, 4)).Y);
				// Seals are closed to players below 24 and open to the bandits (24).
				Assert.False(map.move(P(5, 3), P(5, 4)));
				d.D.setPlayer(P(5, 3), 24);
				Assert.True(map.move(P(5, 3), P(5, 4)));
				Assert.Equal(24, map.getOwner(P(5, 4)));
			}
		}

		[Fact]
		public void CardFamiliesChargeTheirPriceAndARefusedCardIsKeptUncharged()
		{
			using (Driver d = Start())
			{
				Map map = d.D.getMap();
				Player pl = d.D.getPlayer();
				pl.setResource(0, 0, 30);
				System.Func<int, int, int, int> cast = (spell, x, y) =>
				{
					int before = pl.getResource(0, 0);
					pl.setCard(0, 0, spell);
					d.D.useCard(0, 0, P(x, y));
					Assert.Equal(before == pl.getResource(0, 0), pl.getCard(0, 0) == spell);
					return before - pl.getResource(0, 0);
				};
				Assert.Equal(2, cast(1, 2, 2)); // add 2
				Assert.Equal(3, map.getUnit(P(2, 2)).Y);
				Assert.Equal(0, cast(1, 3, 6)); // not on an enemy tile
				Assert.Equal(3, cast(7, 3, 6)); // remove 3
				Assert.Equal(0, map.getUnit(P(3, 6)).Y);
				Assert.Equal(2, cast(20, 3, 6)); // claim an empty enemy tile
				Assert.Equal(0, map.getOwner(P(3, 6)));
				Assert.Equal(0, cast(20, 4, 4)); // not a seal
				Assert.Equal(5, cast(12, 0, 4)); // claim and add 3
				Assert.Equal(P(1, 3), map.getUnit(P(0, 4)));
				Assert.Equal(0, map.getOwner(P(0, 4)));
				Assert.Equal(3, cast(15, 2, 6)); // remove 1, then claim
				Assert.Equal(0, map.getOwner(P(2, 6)));
				Assert.Equal(0, cast(21, 2, 2)); // swap only below 3 units
				Assert.Equal(5, cast(22, 2, 2));
				Assert.Equal(30 - 2 - 3 - 2 - 5 - 3 - 5, pl.getResource(0, 0));
			}
		}
	}
}
