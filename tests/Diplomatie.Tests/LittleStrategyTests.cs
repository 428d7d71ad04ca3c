/*
 * Plays Little Strategy through the Driver, checking map units, ownership, fog, gold, turns and
 * menu pages after each click. Start leaves the welcome page. Versus fakes saved progress and
 * clicks straight into a versus map, and EndTurn drives the turn loop. Some tests set units,
 * owners or ground directly to reach a position quickly, then exercise the rule under test through
 * clicks.
 */
using Microsoft.Xna.Framework;
using Xunit;

namespace Diplomatie.Tests
{
	/// <summary>
	/// Little Strategy (Game_LS) played with the mouse: its two campaigns, a random map, armies,
	/// recruiting, terraforming, turns, victory and defeat.
	/// </summary>
	public class LittleStrategyTests
	{
		/// <summary>Starts the game and leaves the welcome page for the main menu.</summary>
		static Driver Start()
		{
			Driver d = new Driver(new Game_LS());
			d.Click(400, 300);
			return d;
		}

		/// <summary>Plays versus map num (progress as if saved) from the main menu, past its
		/// opening dialogues.</summary>
		static void Versus(Driver d, int num)
		{
			// Button 7 opens campaign 1 on map num, capped at 2, and button 0 plays it.
			d.Menu.setCampaign(1, num);
			d.ClickButton(7);
			d.ClickButton(0);
			d.ReadDialogues();
		}

		static void EndTurn(Driver d)
		{
			// On page 11, button 1 ends the turn, and any dialogues raised by the new turn are
			// then read.
			d.ClickButton(1);
			d.ReadDialogues();
		}

		static int Gold(Driver d)
		{
			// Resource 3 is gold.
			return d.D.getPlayer().getResource(0, 3);
		}

		[Fact]
		public void StoryCampaignPlaysTheMapReachedWithItsFogTreatyAndDialogues()
		{
			using (Driver d = Start())
			{
				// Progress 1 in campaign 0 makes map 1 the map offered.
				d.Menu.setCampaign(0, 1);
				d.ClickButton(0);
				Assert.Equal(5, d.Menu.getPage());
				Assert.Equal(1, d.D.getMapKind());
				d.ClickButton(0);
				Assert.Equal(11, d.Menu.getPage());
				Map m = d.D.getMap();
				// The story map uses fog mode 1 with player 0 allied to player 4. Cells near our
				// start are seen (fog 0), while a far cell stays fogged (fog 1).
				Assert.Equal(1, d.D.getFog());
				Assert.Equal(1, d.D.getPlayer().getTreaty(0, 4));
				Assert.Equal(0, m.getFog(new Point(10, 2)));
				Assert.Equal(0, m.getFog(new Point(3, 2)));
				Assert.Equal(1, m.getFog(new Point(9, 17)));
				Assert.Equal(37, d.G.getText().getActual());
				// A right click advances the dialogue from text 37 to 38.
				d.Click(400, 300, right: true);
				Assert.Equal(38, d.G.getText().getActual());
			}
		}

		[Fact]
		public void VersusCampaignOpensItsThreeMaps()
		{
			using (Driver d = Start())
			{
				Assert.Equal(d.G.getText().getText(115), d.Menu.getButtonText(7));
				// Progress past the last map is capped at map 2.
				d.Menu.setCampaign(1, 3);
				d.ClickButton(7);
				Assert.Equal(5, d.Menu.getPage());
				Assert.Equal(1, d.D.getGameKind());
				Assert.Equal(2, d.D.getMapKind());
				// Buttons 2 to 4 choose maps 0 to 2: 12x12, then 21x21, then map 2 again.
				d.ClickButton(2);
				Assert.Equal(new Point(12, 12), d.D.getMap().getSize());
				d.ClickButton(3);
				Assert.Equal(new Point(21, 21), d.D.getMap().getSize());
				d.ClickButton(4);
				Assert.Equal(2, d.D.getMapKind());
				d.ClickButton(0);
				Assert.Equal(11, d.Menu.getPage());
				// Versus maps use fog mode 2 rather than the story's 1.
				Assert.Equal(2, d.D.getFog());
				Assert.Equal(1, d.D.getPlayer().getTreaty(0, 1));
				Assert.Equal(23, d.G.getText().getActual());
			}
		}

		[Fact]
		public void RandomMapIsSetUpServedAndLaunched()
		{
			using (Driver d = Start())
			{
				d.ClickButton(5);
				Assert.Equal(5, d.Menu.getPage());
				Assert.Equal(3, d.D.getGameKind());
				Assert.Equal(new Point(21, 21), d.D.getMap().getSize());
				// Each click of button 11 adds 7 cells per side, so 21 becomes 28, and three
				// clicks reach 42. Button 10 steps the player count, which reads 6 here.
				d.ClickButton(11);
				d.ClickButton(10);
				d.ClickButton(3);
				Assert.Equal(new Point(28, 28), d.D.getMap().getSize());
				Assert.Equal(6, d.D.getPlayer().getNb());
				Assert.Equal(1, d.D.getMapKind());
				for (int p = 0; p < 6; p++)
					Assert.True(d.D.getPlayer().isAlive(p));
				d.ClickButton(0);
				Assert.Equal(6, d.Menu.getPage());
				d.ClickButton(0);
				Assert.Equal(11, d.Menu.getPage());
				Assert.False(d.Menu.inMenu());
				// Pause, Quit: the score page, then the main menu (and the server is closed).
				d.ClickButton(0);
				d.ClickButton(2);
				Assert.Equal(9, d.Menu.getPage());
				d.Click(400, 300);
				Assert.Equal(1, d.Menu.getPage());
			}
		}

		[Fact]
		public void ArmiesMoveToANeighbourAtOnceAndFollowAFartherOrderTurnByTurn()
		{
			using (Driver d = Start())
			{
				Versus(d, 0);
				Map m = d.D.getMap();
				// Clicking our town selects it, and clicking a neighbour moves the army there at
				// once, emptying the town.
				d.ClickCell(3, 7);
				Assert.Equal(new Point(3, 7), d.D.getSelect());
				d.ClickCell(4, 7);
				Assert.Equal(new Point(0, 1), m.getUnit(new Point(4, 7)));
				Assert.Equal(0, m.getUnit(new Point(3, 7)).Y);
				Assert.Equal(new Point(-1, -1), d.D.getSelect());
				// Clicking the moved army keeps page 11, and a far click then stores an aim
				// instead of moving.
				d.ClickCell(4, 7);
				Assert.Equal(11, d.Menu.getPage());
				d.ClickCell(7, 7);
				Assert.Equal(new Point(7, 7), m.getAim(new Point(4, 7)));
				EndTurn(d);
				// Each EndTurn moves the army one cell toward its aim, and the aim travels with
				// it.
				Assert.Equal(1, m.getUnit(new Point(5, 7)).Y);
				Assert.Equal(new Point(7, 7), m.getAim(new Point(5, 7)));
				EndTurn(d);
				Assert.Equal(1, m.getUnit(new Point(6, 7)).Y);
				// Each cell entered becomes ours.
				Assert.Equal(0, m.getOwner(new Point(6, 7)));
				// A step it cannot take (a guard of kind 2 on the target) ends the order on its case.
				Assert.Equal(-1, m.getOwner(new Point(7, 7)));
				m.addUnit(new Point(7, 7), 2, 1, false);
				EndTurn(d);
				Assert.Equal(1, m.getUnit(new Point(6, 7)).Y);
				// An aim of (-1,-1) means no order is left.
				Assert.Equal(new Point(-1, -1), m.getAim(new Point(6, 7)));
			}
		}

		[Fact]
		public void PathSearchOnTheLargestMapStopsWhenItsListIsFull()
		{
			using (Driver d = Start())
			{
				d.ClickButton(5);
				for (int i = 0; i < 3; i++)
					d.ClickButton(11);
				Map m = d.D.getMap();
				Assert.Equal(new Point(42, 42), m.getSize());
				// Free land everywhere but round the target, which no path reaches: the search
				// lists cases until its list is full.
				Point from = new Point(1, 1), to = new Point(30, 10);
				// Every cell becomes land, is emptied with -9 (as the garrison test also does) and
				// is left unowned.
				for (int x = 0; x < 42; x++)
					for (int y = 0; y < 42; y++)
					{
						Point p = new Point(x, y);
						m.setGround(p, 1);
						m.addUnit(p, m.getUnit(p).X, -9, false);
						m.setOwner(p, -1);
					}
				m.setOwner(from, 0);
				m.addUnit(from, 0, 1, false);
				// Water on every neighbour of the target makes it unreachable.
				for (int dir = 0; dir < m.getDirNb(); dir++)
					m.setGround(m.getNeighbor(to, dir), 0);
				d.D.getAI().setPath(from, to);
				// A result of -1 means no path was found.
				Assert.Equal(-1, d.D.getAI().getPath(to));
				// The random setup served a network game, so reset closes it and frees the port.
				d.G.getNetwork().reset(true);
			}
		}

		[Fact]
		public void RecruitInOurTownAtItsPrice()
		{
			using (Driver d = Start())
			{
				Versus(d, 0);
				d.ClickCell(3, 7);
				// A click on our own town opens page 12, and button 2 recruits: size 1 becomes 2
				// and gold 20 becomes 10, so a recruit costs 10.
				Assert.Equal(12, d.Menu.getPage());
				d.ClickButton(2);
				Assert.Equal(new Point(0, 2), d.D.getMap().getUnit(new Point(3, 7)));
				Assert.Equal(10, Gold(d));
			}
		}

		[Fact]
		public void TerraformTurnsWaterOnOurBorderToLand()
		{
			using (Driver d = Start())
			{
				Versus(d, 2);
				// Turns are ended, up to 10, until the 50 gold that terraforming costs is reached.
				for (int i = 0; i < 10 && Gold(d) < 50; i++)
					EndTurn(d);
				int gold = Gold(d);
				Map m = d.D.getMap();
				// Water on our border opens page 13, and button 2 there turns it to land.
				d.ClickCell(4, 2);
				Assert.Equal(13, d.Menu.getPage());
				d.ClickButton(2);
				Assert.Equal(1, m.getGround(new Point(4, 2)));
				Assert.Equal(gold - 50, Gold(d));
			}
		}

		[Fact]
		public void EndTurnPaysRefreshesFogRunsTheAIAndRaisesTurnThreeDialogues()
		{
			using (Driver d = Start())
			{
				Versus(d, 1);
				Map m = d.D.getMap();
				Player pl = d.D.getPlayer();
				Point far = new Point(9, 5);
				// Moving our army from (10,3) to (9,4) brings (9,5) into view.
				d.ClickCell(10, 3);
				d.ClickCell(9, 4);
				Assert.Equal(0, m.getFog(far));
				int[] expected = new int[6];
				// For each AI player, this is the gold it would hold after income had it spent
				// nothing: gold plus one per building of types 0 and 2. Any AI below that figure
				// has spent.
				for (int p = 1; p < 6; p++)
					expected[p] = pl.getResource(p, 3) + pl.getDecoNb(p, 0) + pl.getDecoNb(p, 2);
				EndTurn(d);
				Assert.Equal(1, d.D.getTurn());
				Assert.Equal(25, Gold(d));
				bool spent = false;
				for (int p = 1; p < 6; p++)
					spent |= pl.getResource(p, 3) < expected[p];
				Assert.True(spent);
				// Back home: the case beyond is no longer seen from the next turn on.
				d.ClickCell(9, 4);
				d.ClickCell(10, 3);
				// The cell stays seen until the turn ends, because fog is refreshed at EndTurn.
				Assert.Equal(0, m.getFog(far));
				EndTurn(d);
				Assert.Equal(1, m.getFog(far));
				// Button 1 ends turn 2 without reading the dialogues, and turn 3 raises text 19.
				d.ClickButton(1);
				Assert.Equal(3, d.D.getTurn());
				Assert.Equal(19, d.G.getText().getActual());
			}
		}

		[Fact]
		public void TakingTheLastHostileTownWinsAndQuitReturnsToTheMainMenu()
		{
			using (Driver d = Start())
			{
				Versus(d, 0);
				Map m = d.D.getMap();
				// As after the march: our troop beside the bandit town, whose garrison is gone.
				m.setOwner(new Point(9, 8), 0);
				m.addUnit(new Point(9, 8), 0, 2, false);
				m.addUnit(new Point(10, 8), 0, -9, false);
				// Select, then attack: text 9 appears before the capture.
				d.ClickCell(9, 8);
				d.ClickCell(10, 8);
				Assert.Equal(9, d.G.getText().getActual());
				// A right click reads the dialogue, and 10 frames let the game notice the win.
				d.Click(400, 300, right: true);
				d.Frames(10);
				Assert.Equal(0, m.getOwner(new Point(10, 8)));
				Assert.Equal(10, d.Menu.getPage());
				Assert.True(d.Menu.hasWin());
				Assert.Equal(14, d.G.getText().getActual());
				// Progress in campaign 1 goes from 0 to 1.
				Assert.Equal(1, d.Menu.getCampaign(1));
				d.ReadDialogues();
				d.QuitThroughScores();
			}
		}

		[Fact]
		public void LosingOurLastTownIsADefeatThatKeepsTheProgress()
		{
			using (Driver d = Start())
			{
				Versus(d, 0);
				Map m = d.D.getMap();
				// Our town is emptied and handed to player 2, so the next frames detect the loss
				// with no click.
				m.addUnit(new Point(3, 7), 0, -9, false);
				m.setOwner(new Point(3, 7), 2);
				d.Frames(10);
				Assert.Equal(10, d.Menu.getPage());
				Assert.True(d.Menu.hasLost());
				Assert.Equal(2, d.G.getText().getActual());
				// Progress in campaign 1 stays at its value from before the defeat, 0.
				Assert.Equal(0, d.Menu.getCampaign(1));
			}
		}

		[Fact]
		public void RecruitRulesRefuseWithoutThrowing()
		{
			using (Driver d = Start())
			{
				Versus(d, 0);
				Map m = d.D.getMap();
				// A free town has no price: refused, where reading its price used to throw.
				d.ClickCell(6, 3);
				Assert.Equal(12, d.Menu.getPage());
				d.ClickButton(2);
				// The free town keeps its 5 units, and the starting 20 gold is untouched.
				Assert.Equal(new Point(0, 5), m.getUnit(new Point(6, 3)));
				Assert.Equal(20, Gold(d));
				// A right click leaves page 12.
				d.Click(400, 300, right: true);
				// A size-1 town trains only the first rank, and only while the gold lasts.
				d.ClickCell(3, 7);
				// Button 3 (second rank) is refused at size 1, and gold is unchanged.
				d.ClickButton(3);
				Assert.Equal(20, Gold(d));
				// Three recruits at 10 each: two pass (20 gold to 0, size 1 to 3), and the third
				// is refused for lack of gold.
				d.ClickButton(2);
				d.ClickButton(2);
				d.ClickButton(2);
				Assert.Equal(new Point(0, 3), m.getUnit(new Point(3, 7)));
				Assert.Equal(0, Gold(d));
			}
		}

		[Fact]
		public void TerraformIsRefusedOffOurBorderOrWithoutGold()
		{
			using (Driver d = Start())
			{
				Versus(d, 2);
				Map m = d.D.getMap();
				// Gold starts below 50, so this terraform is refused.
				d.ClickCell(4, 2);
				d.ClickButton(2);
				Assert.Equal(0, m.getGround(new Point(4, 2)));
				d.D.getPlayer().setResource(0, 3, 100);
				d.Click(400, 300, right: true);
				// (7,4) is off our border: the page still opens, but the terraform is refused even
				// with 100 gold.
				d.ClickCell(7, 4);
				Assert.Equal(13, d.Menu.getPage());
				d.ClickButton(2);
				Assert.Equal(0, m.getGround(new Point(7, 4)));
				Assert.Equal(100, Gold(d));
			}
		}

		[Fact]
		public void ClosingThePauseMenuDoesNotEndTheTurn()
		{
			using (Driver d = Start())
			{
				Versus(d, 0);
				// Pause opens page 10, and its button 1 returns to page 11 with the turn still at
				// 0.
				d.ClickButton(0);
				Assert.Equal(10, d.Menu.getPage());
				d.ClickButton(1);
				Assert.Equal(11, d.Menu.getPage());
				Assert.Equal(0, d.D.getTurn());
			}
		}
	}
}
