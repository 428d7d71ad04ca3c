/*
 * Drives each game through a Driver by clicking screen points and menu buttons by index, then
 * checks menu pages, audio volumes, screen mode, resolution, save files, campaign progress, zoom
 * and network state. Play is the shared path from the main menu into a running game (page 11),
 * which most tests start from. Each Driver sits in a using block so it is disposed before the next
 * one starts. Passing keepSave: true lets a later Driver read what an earlier one saved. One test
 * also launches the built program and drives it with xdotool.
 */
using System;
using System.Diagnostics;
using System.IO;
using DataType;
using Lidgren.Network;
using Microsoft.Xna.Framework;
using Xunit;

namespace Diplomatie.Tests
{
	/// <summary>
	/// The pages and controls of the shared classes (Menu, UI, Storage, Audio, Window), played in
	/// each game and in the bare Game.
	/// </summary>
	public class SharedScreensTests
	{
		/// <summary>
		/// Folder beside the test binary where the options' Back is expected to write Empty.sav.
		/// </summary>
		static readonly string ContentDir = Path.Combine(AppContext.BaseDirectory, "Content");

		/// <summary>From the main menu to page 5 (campaign), then OK to play, dialogues closed.</summary>
		static void Play(Driver d, bool closeDialogues)
		{
			// The first click leaves the welcome page (page 0) for the main menu.
			d.Click(400, 300);
			d.ClickButton(0);
			// Page 5 is reached only in games where the first button leads there, so its OK is
			// pressed only in that case.
			if (d.Menu.getPage() == 5)
				d.ClickButton(0);
			// Callers pass false to keep a dialogue open, so that right-click advancing can be
			// tested or a game's dialogue flow is left untouched.
			if (closeDialogues)
				d.ReadDialogues();
			Assert.Equal(11, d.Menu.getPage());
		}

		[Fact]
		public void OptionsStepVolumesToggleFullScreenChangeResolutionAndBackSaves()
		{
			// The bare Game: its options' sound button plays sound 0, which its Audio must load.
			using (Driver d = new Driver(new Game()))
			{
				d.Click(400, 300);
				d.ClickButton(2);
				Assert.Equal(3, d.Menu.getPage());
				Audio a = d.G.getAudio();
				// Each pass presses buttons 1 and 2 once. The expected values show both volumes
				// dropping by 2 per press and wrapping from 0 to 8.
				foreach (int v in new[] { 4, 2, 0, 8, 6 })
				{
					d.ClickButton(1);
					d.ClickButton(2);
					Assert.Equal(v, a.getMusicVolume());
					Assert.Equal(v, a.getSoundVolume());
				}
				// Button 3 toggles full screen, so the second press returns to windowed mode.
				d.ClickButton(3);
				Assert.True(d.G.isFullScreen());
				Assert.True(d.G.GraphicsDevice.PresentationParameters.IsFullScreen);
				d.ClickButton(3);
				Assert.False(d.G.GraphicsDevice.PresentationParameters.IsFullScreen);
				// Under Xvfb's 800x600 screen no wider 4:3 mode exists, so 640x480 is taken.
				d.ClickButton(4);
				Assert.Equal(new Point(640, 480), d.G.getResolution());
				Assert.Equal(640, d.G.GraphicsDevice.PresentationParameters.BackBufferWidth);
				// Back returns to page 1 and must leave the settings file on disk.
				d.ClickButton(0);
				Assert.Equal(1, d.Menu.getPage());
				Assert.True(File.Exists(Path.Combine(ContentDir, "Empty.sav")));
			}
		}

		[Fact]
		public void SettingsAndCampaignProgressAreLoadedByARestartedGame()
		{
			using (Driver d = new Driver(new Game_LK()))
			{
				Play(d, true);
				// Lord Wealth wins once every other lord has a treaty with him.
				Player p = d.D.getPlayer();
				// Player 0 gets 100000 of each of resources 0 to 3 before every other lord is
				// given treaty 1 with him.
				for (int i = 0; i < 4; i++)
					p.addResource(0, i, 100000);
				for (int o = 1; o < p.getNb(); o++)
					p.setTreaty(0, o, 1);
				d.Frames(10);
				Assert.True(d.Menu.hasWin());
			}
			// keepSave: true keeps the save from the winning run so the campaign count of 1 is
			// read back.
			using (Driver d = new Driver(new Game_LK(), keepSave: true))
			{
				Assert.Equal(1, d.Menu.getCampaign(0));
				d.Click(400, 300);
				// Options are opened and each setting is pressed once: volumes to 4, full screen
				// on, then resolution. Back then saves.
				d.ClickButton(2);
				d.ClickButton(1);
				d.ClickButton(2);
				d.ClickButton(3);
				d.ClickButton(4);
				d.ClickButton(0);
			}
			using (Driver d = new Driver(new Game_LK(), keepSave: true))
			{
				Assert.Equal(4, d.G.getAudio().getMusicVolume());
				Assert.Equal(4, d.G.getAudio().getSoundVolume());
				Assert.True(d.G.isFullScreen());
				Assert.Equal(new Point(640, 480), d.G.getResolution());
				Assert.Equal(1, d.Menu.getCampaign(0));
			}
		}

		[Fact]
		public void HelpAndCreditsComeBackAndQuitEndsTheProgramWithCodeZero()
		{
			using (Driver d = new Driver(new Game_LS()))
			{
				d.Click(400, 300);
				d.ClickButton(1);
				Assert.Equal(2, d.Menu.getPage());
				d.ClickButton(0);
				d.ClickButton(3);
				Assert.Equal(4, d.Menu.getPage());
				d.ClickButton(0);
				Assert.Equal(1, d.Menu.getPage());
			}
			// The built program as Program starts it (Little Kingdom): welcome page, then Quit.
			using (Process game = Process.Start(new ProcessStartInfo(Path.Combine(AppContext.BaseDirectory, "Diplomatie")) { UseShellExecute = false }))
			{
				// Waits for the window titled Little Kingdom and clicks the centre to leave the
				// welcome page. It then clicks (739, 42), where the test expects Quit.
				using (Process x = Process.Start("xdotool", "search --sync --name ^Little.Kingdom$ sleep 2 mousemove 400 300 sleep 0.5 mousedown 1 sleep 0.3 mouseup 1 sleep 1 mousemove 739 42 sleep 0.5 mousedown 1 sleep 0.3 mouseup 1"))
					x.WaitForExit(20000);
				// If the game has not exited within 10 s, it is killed before the assert so it
				// does not outlive the test.
				bool ended = game.WaitForExit(10000);
				if (!ended)
					game.Kill();
				Assert.True(ended);
				Assert.Equal(0, game.ExitCode);
			}
		}

		[Fact]
		public void PauseOpensHelpAndOptionsThatComeBackResumeOnlyResumesAndQuitShowsTheScore()
		{
			using (Driver d = new Driver(new Game_LK()))
			{
				Play(d, true);
				d.ClickButton(0);
				Assert.Equal(10, d.Menu.getPage());
				d.ClickButton(3);
				Assert.Equal(2, d.Menu.getPage());
				d.ClickButton(0);
				Assert.Equal(10, d.Menu.getPage());
				d.ClickButton(4);
				Assert.Equal(3, d.Menu.getPage());
				d.ClickButton(0);
				Assert.Equal(10, d.Menu.getPage());
				d.ClickButton(1);
				Assert.Equal(11, d.Menu.getPage());
				Assert.False(d.Menu.inPause());
				// Resume did not also press page 11's first build button.
				Assert.Equal(-1, d.D.getSelect().X);
				d.ClickButton(0);
				d.QuitThroughScores();
			}
		}

		[Fact]
		public void ResumeDoesNotEndTheTurnInDarkSealAndLittleStrategy()
		{
			// Factories build a fresh game inside the loop, so each Driver gets its own instance.
			foreach (Func<Game> game in new Func<Game>[] { () => new Game_DS(), () => new Game_LS() })
				using (Driver d = new Driver(game()))
				{
					Play(d, false);
					d.ClickButton(0);
					d.ClickButton(1);
					Assert.Equal(11, d.Menu.getPage());
					Assert.Equal(0, d.D.getTurn());
				}
		}

		[Fact]
		public void MapViewScrollsZoomsFollowsTheMinimapAndRightClickAdvancesDialogue()
		{
			using (Driver d = new Driver(new Game_LK()))
			{
				Play(d, false);
				Text t = d.G.getText();
				int first = t.getActual();
				// A right click moves the dialogue to another text index.
				d.Click(400, 300, right: true);
				Assert.NotEqual(first, t.getActual());
				Window w = d.G.getWindow();
				Vector2 start = w.getStart();
				// A cursor at the right edge (x 799) scrolls the view right over 5 frames.
				Microsoft.Xna.Framework.Input.Mouse.SetPosition(799, 300);
				d.Frames(5);
				Assert.True(w.getStart().X > start.X);
				Microsoft.Xna.Framework.Input.Mouse.SetPosition(400, 300);
				float zoom = d.G.getZoom();
				d.Wheel(true);
				// One wheel step up multiplies the zoom by 1.1, compared to 3 decimals.
				Assert.Equal(zoom * 1.1f, d.G.getZoom(), 3);
				d.Wheel(false);
				Assert.True(d.G.getZoom() < zoom);
				// The slider beside the minimap: y 500 gives 10^((594-500)/100 - 0.65).
				d.Click(650, 500);
				// Clicking at y 500 gives (594 - 500) / 100 - 0.65 = 0.29, so the zoom is 10^0.29
				// ≈ 1.95.
				Assert.Equal(Math.Pow(10, 0.29), d.G.getZoom(), 2);
				start = w.getStart();
				Vector2 mini = d.G.getMiniMapPos();
				// A click 110 px right of and below the minimap origin moves the view down and
				// right.
				d.Click((int)mini.X + 110, (int)mini.Y + 110);
				Assert.True(w.getStart().X > start.X && w.getStart().Y > start.Y);
			}
		}

		[Fact]
		public void BareGameShowsMap00DSLosesAtOnceAndServeAndConnectReachTheirPages()
		{
			using (Driver d = new Driver(new Game()))
			{
				Assert.Equal("Empty", d.G.Window.Title);
				Assert.Equal(0, d.Menu.getPage());
				d.Click(400, 300);
				d.ClickButton(0);
				Assert.Equal(5, d.Menu.getPage());
				OMap map = d.G.Content.Load<OMap>("Map/00_DS");
				Assert.Equal(new Point(map.x, map.y), d.D.getMap().getSize());
				d.ClickButton(0);
				d.Frames(10);
				Assert.True(d.Menu.hasLost());
				Assert.Equal(10, d.Menu.getPage());
				// After the loss, the text index is expected to be 2.
				Assert.Equal(2, d.G.getText().getActual());
				d.ClickButton(2);
				d.Click(400, 300);
				Assert.Equal(1, d.Menu.getPage());

				Network n = d.G.getNetwork();
				d.ClickButton(5);
				Assert.True(n.isServer());
				Assert.Equal(5, d.Menu.getPage());
				d.ClickButton(1);
				Assert.False(n.isServer());
				// A server of this game on this machine answers Connect's discovery.
				NetServer server = new NetServer(new NetPeerConfiguration("Empty") { Port = 14242 });
				server.Start();
				d.ClickButton(6);
				Assert.True(n.isClient());
				// Pumps up to 60 frames and answers each discovery request until the client leaves
				// page 1.
				for (int i = 0; i < 60 && d.Menu.getPage() == 1; i++)
				{
					d.Frames(1);
					NetIncomingMessage msg;
					while ((msg = server.ReadMessage()) != null)
						if (msg.MessageType == NetIncomingMessageType.DiscoveryRequest)
							server.SendDiscoveryResponse(server.CreateMessage(), msg.SenderEndPoint);
				}
				// The server is shut down before the assert, so the port is released whether or
				// not the page check passes.
				server.Shutdown("bye");
				Assert.Equal(6, d.Menu.getPage());
			}
		}
	}
}
