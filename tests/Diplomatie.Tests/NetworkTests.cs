using System;
using System.Diagnostics;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Microsoft.Xna.Framework;
using Xunit;

namespace Diplomatie.Tests
{
	/// <summary>
	/// LAN play of Little Kingdom between two games in this process, each in its own window, over
	/// the Lidgren.Network stand-in on 127.0.0.1 and port 14242 as the game uses it. Each side
	/// clicks its own menus; messages are pumped with Network.update, as Game.Update does.
	/// </summary>
	public class NetworkTests
	{
		/// <summary>A host and a client game, both on the main menu.</summary>
		sealed class Lan : IDisposable
		{
			internal readonly Driver Host = new Driver(new Game_LK());
			internal readonly Driver Client = new Driver(new Game_LK());
			internal Game Third; // a third game, built but not run

			internal Lan()
			{
				Host.Click(400, 300);
				Client.Click(400, 300);
			}

			/// <summary>Host: Serve, and OK to page 6 if asked; client: Connect, until on page 6.</summary>
			internal void Join(bool hostOnPage6)
			{
				Host.ClickButton(5);
				if (hostOnPage6)
				{
					Host.ClickButton(0);
				}
				Client.ClickButton(6);
				Pump(() => Client.Menu.getPage() == 6 && Client.G.getNetwork().getUs() != -1
					&& Host.G.getNetwork().getPlayerNb() == 2 && Client.D.getAILevel() == Host.D.getAILevel()
					&& SameMap(Host.D, Client.D));
			}

			internal void Pump(Func<bool> done)
			{
				NetworkTests.Pump(done, this);
			}

			// Both networks are shut first (sockets freed for the next test), and both contents
			// unloaded before either game is disposed: the first Dispose ends MonoGame's shared
			// song streamer, which the other content's songs still need.
			public void Dispose()
			{
				Host.G.getNetwork().reset(true);
				Client.G.getNetwork().reset(true);
				Third?.getNetwork().reset(true);
				Host.G.Content.Unload();
				Client.G.Content.Unload();
				Client.Dispose();
				Host.Dispose();
				Third?.Dispose();
			}
		}

		/// <summary>Runs both networks' update until done, for at most 5 seconds.</summary>
		static void Pump(Func<bool> done, Lan lan, Game other = null)
		{
			Stopwatch watch = Stopwatch.StartNew();
			while (!done() && watch.ElapsedMilliseconds < 5000)
			{
				lan.Host.G.getNetwork().update();
				lan.Client.G.getNetwork().update();
				other?.getNetwork().update();
				Thread.Sleep(5);
			}
			Assert.True(done());
		}

		static bool SameMap(Data a, Data b)
		{
			Point size = a.getMap().getSize();
			if (size != b.getMap().getSize() || a.getPlayer().getNb() != b.getPlayer().getNb())
			{
				return false;
			}
			for (int x = 0; x < size.X; x++)
			{
				for (int y = 0; y < size.Y; y++)
				{
					Point p = new Point(x, y);
					if (a.getMap().getGround(p) != b.getMap().getGround(p) || a.getMap().getDeco(p) != b.getMap().getDeco(p)
						|| a.getMap().getOwner(p) != b.getMap().getOwner(p))
					{
						return false;
					}
				}
			}
			return true;
		}

		/// <summary>
		/// A land tile of owner with no building, in view once the view is centred on it; returns
		/// its point on the screen (the inverse of Data.getCaseFromPos).
		/// </summary>
		static Point Aim(Driver d, int owner, out Point cell)
		{
			Point size = d.D.getMap().getSize();
			Vector2 cs = d.D.getCaseSize();
			for (int y = 2; y < size.Y - 2; y++)
			{
				for (int x = 2; x < size.X - 2; x++)
				{
					cell = new Point(x, y);
					if (d.D.getMap().getOwner(cell) == owner && d.D.getMap().getGround(cell) != 0 && d.D.getMap().getDeco(cell) == -1)
					{
						Vector2 pixel = new Vector2(x * cs.X + (y % 2 == 1 ? 0 : cs.X / 2) + cs.X / 2, y * cs.Y + cs.Y / 6 + cs.Y / 2);
						d.G.getWindow().setPos(pixel);
						Vector2 start = d.G.getWindow().getStart();
						Rectangle area = d.G.getGameArea();
						return new Point((int)(pixel.X - start.X + area.X), (int)(pixel.Y - start.Y + area.Y));
					}
				}
			}
			throw new InvalidOperationException("no free land of player " + owner);
		}

		[Fact]
		public void HostServesRandomMapAndSendsItsChangesToTheClient()
		{
			using (Lan lan = new Lan())
			{
				lan.Join(false);
				Assert.True(lan.Host.G.getNetwork().isServer());
				Assert.Equal(5, lan.Host.Menu.getPage());

				lan.Host.ClickButton(9); // Open land
				lan.Host.ClickButton(10); // 3 players -> 4
				Assert.Equal(4, lan.Host.D.getPlayer().getNb());
				lan.Pump(() => SameMap(lan.Host.D, lan.Client.D));
			}
		}

		[Fact]
		public void ClientFindsTheHostAndGetsItsNumberTheMapAndTheParameters()
		{
			using (Lan lan = new Lan())
			{
				lan.Host.ClickButton(5);
				lan.Host.ClickButton(0);
				lan.Host.ClickButton(2); // AI level 1, before anyone joins
				lan.Client.ClickButton(6);
				lan.Pump(() => lan.Client.Menu.getPage() == 6 && lan.Client.D.getAILevel() == 1);
				Network client = lan.Client.G.getNetwork();
				Assert.True(client.isClient());
				Assert.Equal(1, client.getUs());
				Assert.False(client.isPlayerFree(0));
				Assert.True(client.isPlayerFree(2));
				Assert.Equal(2, lan.Host.G.getNetwork().getPlayerNb());
				Assert.True(SameMap(lan.Host.D, lan.Client.D));
			}
		}

		[Fact]
		public void SetupPageAISlotsAndLaunchReachBothGames()
		{
			using (Lan lan = new Lan())
			{
				lan.Join(true);
				Network host = lan.Host.G.getNetwork(), client = lan.Client.G.getNetwork();
				lan.Host.ClickButton(2); // AI level 1
				lan.Host.ClickButton(3); // team of slot 0: 0
				lan.Pump(() => lan.Client.D.getAILevel() == 1 && lan.Client.D.getPlayer().getTeam(0) == 0);

				lan.Client.ClickButton(9 + 2); // the client takes free slot 2
				Assert.Equal(2, client.getUs());
				lan.Pump(() => !host.isPlayerFree(2) && host.isPlayerFree(1));
				lan.Host.ClickButton(9 + 1); // the host takes free slot 1
				Assert.Equal(1, host.getUs());
				lan.Pump(() => !client.isPlayerFree(1) && client.isPlayerFree(0));

				lan.Host.ClickButton(0); // Launch
				Assert.False(lan.Host.Menu.inMenu());
				lan.Pump(() => !lan.Client.Menu.inMenu());
				Assert.Equal(11, lan.Client.Menu.getPage());
			}
		}

		[Fact]
		public void BuildAndTreatyMadeOnOneSideAreAppliedOnTheOtherWithTheResources()
		{
			using (Lan lan = new Lan())
			{
				lan.Join(true);
				lan.Host.ClickButton(0); // Launch
				lan.Pump(() => lan.Client.Menu.getPage() == 11);
				Data host = lan.Host.D, client = lan.Client.D;
				Assert.True(host.getPlayer().getResource(1, 0) < 300); // the host alone could not pay a hut of player 1
				client.getPlayer().setResource(1, 0, 5000);
				client.getPlayer().setResource(1, 3, 777);

				// The client (player 1) builds a hut (page 11, button 1) on a free tile of its own.
				Point cell;
				Point target = Aim(lan.Client, 1, out cell);
				lan.Client.ClickButton(1);
				lan.Client.Click(target.X, target.Y);
				Assert.Equal(4, client.getMap().getDeco(cell));
				lan.Pump(() => host.getMap().getDeco(cell) == 4);
				Assert.Equal(777, host.getPlayer().getResource(1, 3));
				Assert.InRange(host.getPlayer().getResource(1, 0), 4000, client.getPlayer().getResource(1, 0));

				// The host (player 0) allies with player 1: a tile of player 1, then Alliance.
				for (int i = 0; i < 4; i++)
				{
					host.getPlayer().setResource(0, i, 50000);
				}
				target = Aim(lan.Host, 1, out cell);
				lan.Host.Click(target.X, target.Y);
				Assert.Equal(13, lan.Host.Menu.getPage());
				lan.Host.ClickButton(2);
				Assert.Equal(1, host.getPlayer().getTreaty(0, 1));
				lan.Pump(() => client.getPlayer().getTreaty(0, 1) == 1);
				Assert.InRange(client.getPlayer().getResource(0, 0), 25000, host.getPlayer().getResource(0, 0));
			}
		}

		[Fact]
		public void ClientBackFreesItsSlotAndHostQuitLeavesTheClientOnItsOwn()
		{
			using (Lan lan = new Lan())
			{
				lan.Join(true);
				Network host = lan.Host.G.getNetwork(), client = lan.Client.G.getNetwork();
				lan.Client.ClickButton(1); // Back
				Assert.Equal(1, lan.Client.Menu.getPage());
				Assert.False(client.isClient());
				lan.Pump(() => host.getPlayerNb() == 1 && host.isPlayerFree(1));

				lan.Client.ClickButton(6);
				lan.Pump(() => lan.Client.Menu.getPage() == 6 && client.getUs() == 1);
				lan.Host.ClickButton(1); // page 6 -> 5
				lan.Host.ClickButton(1); // page 5 -> main menu: the server quits
				Assert.False(host.isServer());
				lan.Pump(() => !client.isClient());
				Assert.False(client.isPlaying(0));
				Assert.Equal(1, client.getPlayerNb());

				// Left on page 6 with no network, AI level and team only change locally.
				Assert.Equal(6, lan.Client.Menu.getPage());
				lan.Client.ClickButton(2);
				lan.Client.ClickButton(3);
				Assert.Equal(1, lan.Client.D.getAILevel());
				Assert.Equal(0, lan.Client.D.getPlayer().getTeam(0));
			}
		}

		[Fact]
		public void JoinIsDeniedWhenEveryPlayerSlotIsTaken()
		{
			using (Lan lan = new Lan())
			{
				lan.Host.ClickButton(5);
				for (int i = 0; i < 4; i++)
				{
					lan.Host.ClickButton(10); // 3 -> 4 -> 5 -> 6 -> 2 players
				}
				Assert.Equal(2, lan.Host.D.getPlayer().getNb());
				lan.Client.ClickButton(6);
				lan.Pump(() => lan.Client.Menu.getPage() == 6 && lan.Host.G.getNetwork().getPlayerNb() == 2);

				// A third game, built as Program builds it, connects as its Connect button does.
				Game third = lan.Third = new Game_LK();
				third.getNetwork().setClient();
				Pump(() => third.getMenu().getPage() == 1 && !third.getNetwork().isClient(), lan, third);
				Assert.Equal(0, third.getNetwork().getUs());
				Assert.Equal(2, lan.Host.G.getNetwork().getPlayerNb());
				Assert.True(lan.Client.G.getNetwork().isClient());
			}
		}

		[Fact]
		public void ConnectWithNoHostThenCampaignBackAndPlay()
		{
			// A silent socket on the port: no host answers, whatever else runs on this machine.
			using (UdpClient silent = new UdpClient(new IPEndPoint(IPAddress.Loopback, 14242)))
			using (Driver d = new Driver(new Game_LK()))
			{
				Network net = d.G.getNetwork();
				d.Click(400, 300);
				d.ClickButton(6); // Connect: nobody answers
				d.Frames(10);
				Assert.Equal(1, d.Menu.getPage());
				d.ClickButton(0); // Campaign
				Assert.Equal(5, d.Menu.getPage());
				d.ClickButton(1); // Back
				Assert.Equal(1, d.Menu.getPage());
				Assert.Equal(0, net.getUs());

				d.ClickButton(6);
				d.Frames(10);
				d.ClickButton(0); // Campaign, then OK: played alone, as player 0
				Assert.False(net.isClient());
				d.ClickButton(0);
				d.Frames(2);
				Assert.Equal(11, d.Menu.getPage());
				Assert.Equal(0, net.getUs());
			}
		}
	}
}
