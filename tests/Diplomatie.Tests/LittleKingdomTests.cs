/*
 * Drives Little Kingdom (Game_LK) through a Driver that clicks menus, buttons and map cells, and
 * checks the game through Driver.D (map, players, selection, cursor), Driver.Menu (pages,
 * progress) and Driver.G (window, texts). Most tests start from StartCampaign, which leaves play
 * on campaign map 0 with its dialogues read. Small static helpers then give resources, search the
 * map for a suitable cell, build, open treaties, let frames run and quit. Each test owns its
 * Driver through using, so no game state is shared between tests.
 */
using System;
using Microsoft.Xna.Framework;
using Xunit;

namespace Diplomatie.Tests
{
	public class LittleKingdomTests
	{
		[Fact]
		public void StartsOnWelcomePageThenMainMenuIsLabelled()
		{
			// Page 0 is the welcome page, and a click at the window's centre leaves it for page 1,
			// the main menu.
			using (Driver d = new Driver(new Game_LK()))
			{
				Assert.Equal("Little Kingdom", d.G.Window.Title);
				Assert.Equal(0, d.Menu.getPage());
				d.Click(400, 300);
				Assert.Equal(1, d.Menu.getPage());
				// The main menu shows seven buttons whose labels come from the game's Text table,
				// so button 1 shows entry 1 and button 6 shows entry 21.
				Assert.Equal(7, d.Menu.getButtonNb());
				Text t = d.G.getText();
				Assert.Equal(t.getText(1), d.Menu.getButtonText(1));
				Assert.Equal(t.getText(21), d.Menu.getButtonText(6));
			}
		}

		// Map 0: we are player 0 (start (5,2)), player 1 (14,2) is our ally, player 2 (10,12) is not.

		/// <summary>Welcome page, main menu button 0 (campaign), Confirm, then reads the dialogues.</summary>
		static Driver StartCampaign()
		{
			Driver d = new Driver(new Game_LK());
			d.Click(400, 300);
			// The first ClickButton(0) opens the campaign page 5 and the second confirms map 0,
			// the only map reached while no progress is saved.
			d.ClickButton(0);
			d.ClickButton(0);
			d.ReadDialogues();
			return d;
		}

		/// <summary>Gives player 0 plenty of the four resources, through Player.addResource.</summary>
		static void Rich(Driver d)
		{
			// Resources are indexed 0 to 3, and the tests read 0 as food and 1 as wood. 100000 of
			// each is far above any price met here, since a hut costs 300.
			for (int r = 0; r < 4; r++)
				d.D.getPlayer().addResource(0, r, 100000);
		}

		/// <summary>The first cell, row by row, that matches.</summary>
		static Point Find(Driver d, Func<Point, bool> match)
		{
			Map m = d.D.getMap();
			for (int y = 1; y < m.getSize().Y - 1; y++)
				for (int x = 1; x < m.getSize().X - 1; x++)
					if (match(new Point(x, y)))
						return new Point(x, y);
			throw new InvalidOperationException("no such cell");
		}

		static Point FreeLand(Driver d, int owner)
		{
			Map m = d.D.getMap();
			// Ground 1 is land (the reclaim test treats 0 as water), and deco -1 marks an empty
			// cell that can take a build.
			return Find(d, p => m.getOwner(p) == owner && m.getGround(p) == 1 && m.getDeco(p) == -1);
		}

		/// <summary>Picks build bar button (page 11) and clicks cell c.</summary>
		static void Build(Driver d, int button, Point c)
		{
			// Arming the build and clicking the cell can each raise dialogues, so both are read. A
			// refused build leaves the deco unchanged, and callers then check the cursor type
			// instead.
			d.ClickButton(button);
			d.ReadDialogues();
			d.ClickCell(c.X, c.Y);
			d.ReadDialogues();
		}

		/// <summary>Clicks another player's start tile c (page 13), then treaty page button.</summary>
		static void Treaty(Driver d, Point c, int button)
		{
			// Only a click on another player's tile opens treaty page 13, so the assert fails here
			// if the click reached any other page.
			d.ClickCell(c.X, c.Y);
			d.ReadDialogues();
			Assert.Equal(13, d.Menu.getPage());
			d.ClickButton(button);
		}

		/// <summary>Lets up to n times 10 frames run, reading dialogues, until the game ends.</summary>
		static void Settle(Driver d, int n)
		{
			// The loop stops once inGame turns false, when a win or loss page replaces play. n
			// bounds the wait rather than fixing it: Settle(d, 5) runs at most 50 frames.
			for (int i = 0; i < n && d.Menu.inGame(); i++)
			{
				d.ReadDialogues();
				d.Frames(10);
			}
		}

		/// <summary>Pause button, Quit (page 9, which shuts the host down), a click: main menu.</summary>
		static void Quit(Driver d)
		{
			d.ReadDialogues();
			// Page 10 is the end page reached after a win or loss, and there the pause button is
			// skipped.
			if (d.Menu.getPage() != 10)
				d.ClickButton(0);
			d.QuitThroughScores();
		}

		[Fact]
		public void CampaignListsReachedMapsAndConfirmStartsMapZero()
		{
			using (Driver d = new Driver(new Game_LK()))
			{
				d.Click(400, 300);
				d.ClickButton(0);
				// Button 0 of the main menu opens page 5, the campaign list, with map 0
				// preselected.
				Assert.Equal(5, d.Menu.getPage());
				Assert.Equal(0, d.D.getMapKind());
				d.ClickButton(3); // map 1 is not reached yet
				Assert.Equal(0, d.D.getMapKind());
				// Button 0 on page 5 confirms the map. Page 11 is the in-game build bar, and
				// inMenu reads false from here on.
				d.ClickButton(0);
				Assert.Equal(11, d.Menu.getPage());
				Assert.False(d.Menu.inMenu());
				Map m = d.D.getMap();
				// Each start tile carries deco 4 (the hut), owned by the player whose index it has
				// in this array.
				Point[] starts = { new Point(5, 2), new Point(14, 2), new Point(10, 12) };
				for (int p = 0; p < 3; p++)
				{
					Assert.Equal(4, m.getDeco(starts[p]));
					Assert.Equal(p, m.getOwner(starts[p]));
				}
				// Treaty level 1 is the alliance the map sets up between players 0 and 1. The
				// treaty test shows 0 as no treaty and 2 as fusion.
				Assert.Equal(1, d.D.getPlayer().getTreaty(0, 1));
				// Text 5 is map 0's first dialogue, still shown because nothing has read it.
				Assert.Equal(5, d.G.getText().getActual());
			}
		}

		[Fact]
		public void RandomMapIsSetUpOnPagesFiveAndSixThenLaunched()
		{
			using (Driver d = new Driver(new Game_LK()))
			{
				d.Click(400, 300);
				// Main menu button 5 opens page 5 with game kind 3, the random map setup.
				d.ClickButton(5);
				Assert.Equal(5, d.Menu.getPage());
				Assert.Equal(3, d.D.getGameKind());
				// Button 10 steps the player count from 3 to 4. After the size change on button
				// 11, the count reads 3 again.
				d.ClickButton(10);
				Assert.Equal(4, d.D.getPlayer().getNb());
				d.ClickButton(11);
				Assert.Equal(new Point(24, 24), d.D.getMap().getSize());
				Assert.Equal(3, d.D.getPlayer().getNb());
				d.ClickButton(7); // kind 5 lays only forests (deco 1)
				Assert.Equal(5, d.D.getMapKind());
				Map m = d.D.getMap();
				// The bare Find asserts that at least one forest exists, and Assert.Throws asserts
				// that no deco 2 or 3 was laid.
				Find(d, p => m.getDeco(p) == 1);
				Assert.Throws<InvalidOperationException>(() => Find(d, p => m.getDeco(p) == 2 || m.getDeco(p) == 3));
				// Button 0 moves from page 5 to setup page 6, and button 0 there launches the
				// game.
				d.ClickButton(0);
				Assert.Equal(6, d.Menu.getPage());
				d.ClickButton(0);
				Assert.Equal(11, d.Menu.getPage());
				Assert.False(d.Menu.inMenu());
				for (int p = 0; p < 3; p++)
					Assert.Equal(1, d.D.getPlayer().getDecoNb(p, 4));
				Quit(d);
			}
		}

		[Fact]
		public void BuildBarBuildsEachTypeOnOwnLand()
		{
			using (Driver d = StartCampaign())
			{
				Rich(d);
				Map m = d.D.getMap();
				// Castle first, so our land reaches the resources the gatherers need.
				foreach (int button in new[] { 13, 1, 5, 9, 2, 6, 10, 3, 7, 14 })
				{
					// Bar button b arms building type b + 3: button 1 gives 4 (hut), button 13
					// gives 16 and button 14 gives 17 (farm).
					int type = button + 3;
					// Types 5, 9 and 13 (buttons 2, 6 and 10) give type % 4 == 1 and need resource
					// type / 4 nearby: 5 needs resource 1, 9 needs 2 and 13 needs 3. Type 17 also
					// gives 1 but is excluded, so it only needs free land.
					Point c = type % 4 == 1 && type < 17
						? Find(d, p => m.getOwner(p) == 0 && m.getGround(p) == 1 && m.getDeco(p) == -1 && m.getNearResource(p, type / 4) > 0)
						: FreeLand(d, 0);
					d.ClickButton(button);
					d.ReadDialogues();
					// An armed build shows as the selection (-2, type).
					Assert.Equal(new Point(-2, type), d.D.getSelect());
					d.HoverCell(c.X, c.Y);
					// Cursor type 1 means the build would be accepted. The refusal test shows 2
					// for too dear and 3 for a forbidden cell.
					Assert.Equal(1, d.D.getCursorType());
					d.ClickCell(c.X, c.Y);
					Assert.Equal(type, m.getDeco(c));
					d.ReadDialogues();
				}
				Point water = Find(d, p => m.getOwner(p) == 0 && m.getGround(p) == 0);
				int food = d.D.getPlayer().getResource(0, 0);
				Build(d, 11, water);
				Assert.Equal(1, m.getGround(water));
				// The 100-food range leaves room for income credited between the two reads around
				// the 5000-food reclaim.
				Assert.InRange(food - d.D.getPlayer().getResource(0, 0), 4900, 5000);
			}
		}

		[Fact]
		public void RightClickDestroysOwnBuilding()
		{
			using (Driver d = StartCampaign())
			{
				Rich(d);
				Point c = FreeLand(d, 0);
				Build(d, 1, c);
				// Two huts now stand: the start hut plus the new one.
				Assert.Equal(2, d.D.getPlayer().getDecoNb(0, 4));
				d.Click(400, 300, right: true); // drops the armed build first
				int food = d.D.getPlayer().getResource(0, 0);
				d.ClickCell(c.X, c.Y, right: true);
				Assert.Equal(-1, d.D.getMap().getDeco(c));
				Assert.Equal(1, d.D.getPlayer().getDecoNb(0, 4));
				// Food may rise through income or a refund, but destroying must never cost food.
				Assert.True(d.D.getPlayer().getResource(0, 0) >= food);
			}
		}

		[Fact]
		public void TradePageCyclesTradesThatSellEachTurn()
		{
			using (Driver d = StartCampaign())
			{
				// A click on any cell of ours opens page 12, the trade page.
				Point c = Find(d, p => d.D.getMap().getOwner(p) == 0);
				d.ClickCell(c.X, c.Y);
				Assert.Equal(12, d.Menu.getPage());
				Player P = d.D.getPlayer();
				// Button 1 cycles trade 0 through the levels 0, 1, 10, 100 and back to 0. The list
				// ends on 1, so that trade stays on during the turn loop.
				foreach (int level in new[] { 1, 10, 100, 0, 1 })
				{
					d.ClickButton(1);
					Assert.Equal(level, P.getTrade(0, 0));
				}
				P.addResource(0, 0, 1000);
				int wood = P.getResource(0, 1), turn = d.D.getTurn();
				// Each Settle(d, 1) runs 10 frames, and up to 30 of them wait for the turn to
				// change.
				for (int i = 0; i < 30 && d.D.getTurn() == turn; i++)
					Settle(d, 1);
				Assert.True(d.D.getTurn() > turn);
				Assert.Equal(d.D.getTurn() - turn, P.getResource(0, 1) - wood); // 100 food for 1 wood a turn
			}
		}

		[Fact]
		public void TreatyPageEndsBuysAndFusesAndTogglesInfluence()
		{
			using (Driver d = StartCampaign())
			{
				Player P = d.D.getPlayer();
				// Button 17 switches the display to 1, and the treaty page's button 4 switches it
				// back to 0.
				d.ClickButton(17);
				Assert.Equal(1, d.D.getDisplay());
				Point start1 = new Point(14, 2);
				Treaty(d, start1, 4);
				Assert.Equal(0, d.D.getDisplay());
				// Treaty button 1 ends the alliance, which sets the treaty to 0.
				d.ClickButton(1);
				Assert.Equal(0, P.getTreaty(0, 1));
				Rich(d);
				// The price is read before buying, while the treaty is still 0.
				int food = P.getResource(0, 0), price = P.getTreatyPrice(0, 1, 1, 0);
				Assert.True(price > 0);
				d.ClickButton(2);
				Assert.Equal(1, P.getTreaty(0, 1));
				Assert.InRange(food - P.getResource(0, 0), price - 100, price); // less a turn's income
				// Button 3 fuses: player 1's start tile passes to player 0, and player 1 is no
				// longer alive.
				d.ClickButton(3);
				Assert.Equal(2, P.getTreaty(0, 1));
				Assert.Equal(0, d.D.getMap().getOwner(start1));
				Assert.False(P.isAlive(1));
				Settle(d, 3);
				Assert.True(d.Menu.inGame()); // player 2 still stands
			}
		}

		[Fact]
		public void TurnsPayIncomeAndAIPlayersTradeAndBuild()
		{
			using (Driver d = new Driver(new Game_LK()))
			{
				d.Click(400, 300);
				// This sequence is Serve, OK to page 6, AI level 1 on button 2, then Launch.
				d.ClickButton(5);
				d.ClickButton(0);
				d.ClickButton(2); // AI level 1
				Assert.Equal(1, d.D.getAILevel());
				d.ClickButton(0);
				Player P = d.D.getPlayer();
				// Extra food lets AI player 1 afford a build.
				P.addResource(1, 0, 50000);
				int food = P.getResource(0, 0), turn = d.D.getTurn();
				// Counts player 1's buildings of types 4, 6 and 17 together.
				int built = P.getDecoNb(1, 4) + P.getDecoNb(1, 6) + P.getDecoNb(1, 17);
				// Each AI step tries one random tile of the map, so a build can take a while.
				for (int i = 0; i < 150 && (P.getDecoNb(1, 4) + P.getDecoNb(1, 6) + P.getDecoNb(1, 17) == built || d.D.getTurn() == turn); i++)
					d.Frames(10);
				Assert.True(d.D.getTurn() > turn);
				// Player 0 builds nothing, so its food must grow by at least one per turn elapsed.
				Assert.True(P.getResource(0, 0) >= food + d.D.getTurn() - turn);
				Assert.True(P.getTrade(1, 0) > 0);
				Assert.True(P.getDecoNb(1, 4) + P.getDecoNb(1, 6) + P.getDecoNb(1, 17) > built);
				Quit(d);
			}
		}

		[Fact]
		public void TreatyWithTheLastRivalWinsAndQuitGoesThroughScores()
		{
			using (Driver d = StartCampaign())
			{
				Rich(d);
				// Treaty button 2 allies with player 2, the last rival left. Up to 50 frames then
				// let the game declare the win.
				Treaty(d, new Point(10, 12), 2);
				Settle(d, 5);
				Assert.True(d.Menu.hasWin());
				Assert.Equal(10, d.Menu.getPage());
				// Text 1 follows a win, while the defeat test expects text 2.
				Assert.Equal(1, d.G.getText().getActual());
				// Campaign progress rises from 0 to 1, so map 1 is now reached.
				Assert.Equal(1, d.Menu.getCampaign(0));
				Quit(d);
				// Back on the main menu, button 0 opens the campaign list on map 1, the newly
				// reached map.
				d.ClickButton(0);
				Assert.Equal(1, d.D.getMapKind());
			}
		}

		// The rules the jobs rest on.

		[Fact]
		public void BuildIsRefusedWhereNotAllowedOrNotAffordable()
		{
			using (Driver d = StartCampaign())
			{
				Map m = d.D.getMap();
				Player P = d.D.getPlayer();
				Point own = FreeLand(d, 0), enemy = FreeLand(d, 2), start = new Point(5, 2);
				d.ClickButton(1); // hut: 300 with one owned, we hold 125
				d.ReadDialogues();
				d.HoverCell(own.X, own.Y);
				// Cursor 2 marks a build that is too dear, and the click leaves the cell empty.
				Assert.Equal(2, d.D.getCursorType());
				d.ClickCell(own.X, own.Y);
				Assert.Equal(-1, m.getDeco(own));
				Rich(d);
				// Even when rich, a tile of player 2 gives cursor 3 and no build.
				d.ClickCell(enemy.X, enemy.Y);
				Assert.Equal(3, d.D.getCursorType());
				Assert.Equal(-1, m.getDeco(enemy));
				d.ClickCell(start.X, start.Y); // a hut already
				Assert.Equal(3, d.D.getCursorType());
				int food = P.getResource(0, 0);
				// A second hut costs 300 food, and once it stands, a third costs 350.
				Assert.Equal(new Point(0, 300), d.D.getPrice(0, own, 0, 4));
				d.ClickCell(own.X, own.Y);
				Assert.Equal(4, m.getDeco(own));
				// The 50-food range allows for income arriving between the two reads.
				Assert.InRange(food - P.getResource(0, 0), 250, 300);
				Assert.Equal(new Point(0, 350), d.D.getPrice(0, own, 0, 4));
				Point bare = Find(d, p => m.getOwner(p) == 0 && m.getDeco(p) == -1 && m.getGround(p) == 1 && m.getNearResource(p, 3) == 0);
				Build(d, 10, bare); // a mine needs ore beside it
				Assert.Equal(3, d.D.getCursorType());
				Assert.Equal(-1, m.getDeco(bare));
				Build(d, 11, bare); // reclaiming needs water
				Assert.Equal(3, d.D.getCursorType());
				Assert.Equal(-1, m.getDeco(bare));
			}
		}

		[Fact]
		public void FarmCountsOnlyItselfNotTheHutsBesideIt()
		{
			using (Driver d = StartCampaign())
			{
				Rich(d);
				Map m = d.D.getMap();
				// The farm (type 17, button 14) needs resource 4 beside it.
				Point c = Find(d, p => m.getOwner(p) == 0 && m.getGround(p) == 1 && m.getDeco(p) == -1 && m.getNearResource(p, 4) > 0);
				Build(d, 14, c);
				Assert.Equal(17, m.getDeco(c));
				Assert.Equal(1, d.D.getPlayer().getDecoNb(0, 17));
				// The count of type 4 stays 1, the start hut, because the farm does not count the
				// huts around it.
				Assert.Equal(1, d.D.getPlayer().getDecoNb(0, 4));
			}
		}

		[Fact]
		public void TreatyIsPaidInFullOrNotAtAll()
		{
			using (Driver d = StartCampaign())
			{
				Player P = d.D.getPlayer();
				P.addResource(2, 1, 1000);
				// Player 2 is given wood first so that it can pay for the tower.
				Assert.True(d.D.interact(2, FreeLand(d, 2), 0, 8, false)); // player 2 raises a tower
				P.addResource(0, 0, 100000);
				// With the tower standing, the price of allying with player 2 is in wood, which
				// player 0 lacks despite its food.
				Assert.True(P.getTreatyPrice(0, 2, 1, 1) > 0); // wood, which we lack
				int food = P.getResource(0, 0);
				Treaty(d, new Point(10, 12), 2);
				Assert.Equal(0, P.getTreaty(0, 2));
				// The refused treaty takes no food.
				Assert.True(P.getResource(0, 0) >= food);
			}
		}

		[Fact]
		public void FallenRivalNoLongerStandsBetweenUsAndVictory()
		{
			using (Driver d = StartCampaign())
			{
				Player P = d.D.getPlayer();
				for (int r = 0; r < 4; r++)
					P.addResource(1, r, 100000);
				P.setTreaty(1, 2, 2); // our ally fuses player 2
				// Player 1's fusion leaves our own treaty with player 2 at 0, yet the win must
				// still come because player 2 is gone.
				Assert.Equal(0, P.getTreaty(0, 2));
				Settle(d, 5);
				Assert.True(d.Menu.hasWin());
			}
		}

		[Fact]
		public void LosingTheLastTowerIsDefeatWithoutProgress()
		{
			using (Driver d = StartCampaign())
			{
				d.ClickCell(5, 2, right: true);
				// After the right-click, getDecoNb(0, 0) reads 0. Within 50 frames the game must
				// then report the loss.
				Assert.Equal(0, d.D.getPlayer().getDecoNb(0, 0));
				Settle(d, 5);
				Assert.True(d.Menu.hasLost());
				Assert.Equal(10, d.Menu.getPage());
				Assert.Equal(2, d.G.getText().getActual());
				// Defeat leaves campaign progress at 0.
				Assert.Equal(0, d.Menu.getCampaign(0));
				Quit(d);
			}
		}

		[Fact]
		public void EachCampaignMapStartsWithItsPlayersBuildingsAndDialogues()
		{
			// Each row lists a map's start huts as triples (owner, x, y). For example, map 0 has
			// owner 0 at (5,2), 1 at (14,2) and 2 at (10,12).
			int[][] starts = {
				new[] { 0, 5, 2, 1, 14, 2, 2, 10, 12 },
				new[] { 0, 2, 9, 2, 14, 14, 5, 14, 3 },
				new[] { 0, 14, 14, 4, 14, 2, 2, 2, 14, 5, 6, 6 },
				new[] { 0, 10, 3, 1, 20, 20, 2, 20, 3, 5, 10, 20, 25, 3, 12 },
				new[] { 0, 2, 14, 2, 14, 2, 5, 16, 14 },
				new[] { 0, 12, 12, 2, 3, 3, 4, 20, 20, 5, 3, 20, 24, 20, 3 },
				new[] { 0, 3, 11, 1, 7, 2, 2, 7, 20, 5, 16, 2, 24, 16, 20, 25, 21, 11 },
				new[] { 0, 5, 5, 5, 18, 5, 4, 30, 5, 1, 5, 18, 2, 30, 18, 3, 5, 30, 24, 18, 30, 25, 30, 30 } };
			// The text shown first when each map is selected.
			int[] dialogues = { 5, 13, 19, 32, 38, 41, 46, 55 };
			using (Driver d = new Driver(new Game_LK()))
			{
				// Progress 7 unlocks all eight maps, and page 5's buttons 2 to 9 select maps 0 to
				// 7.
				d.Menu.setCampaign(0, 7);
				d.Click(400, 300);
				d.ClickButton(0);
				Map m = d.D.getMap();
				for (int k = 0; k < 8; k++)
				{
					d.ClickButton(2 + k);
					Assert.Equal(k, d.D.getMapKind());
					for (int i = 0; i < starts[k].Length; i += 3)
					{
						Point c = new Point(starts[k][i + 1], starts[k][i + 2]);
						Assert.Equal(4, m.getDeco(c));
						Assert.Equal(starts[k][i], m.getOwner(c));
					}
					Assert.Equal(dialogues[k], d.G.getText().getActual());
				}
				// Buttons 3 and 6 reselect maps 1 and 4 to check decorations other than huts.
				d.ClickButton(3);
				Assert.Equal(6, m.getDeco(new Point(0, 9)));
				d.ClickButton(6);
				Assert.Equal(8, m.getDeco(new Point(15, 14)));
				Assert.Equal(5, m.getDeco(new Point(13, 14)));
			}
		}
	}
}
