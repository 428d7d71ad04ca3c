using System;
using System.Diagnostics;
using System.Reflection;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Xunit;

// The games share one SDL window and one save folder: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Diplomatie.Tests
{
	/// <summary>
	/// Starts a game as Program does (constructor, FirstInit) in a real window (under Xvfb in CI)
	/// and plays it frame by frame with the real mouse, which UI.checkControl reads.
	/// </summary>
	internal sealed class Driver : IDisposable
	{
		static readonly FieldInfo PlatformField = typeof(Microsoft.Xna.Framework.Game).GetField("Platform", BindingFlags.Instance | BindingFlags.NonPublic);
		static readonly FieldInfo DataField = typeof(Game).GetField("_D", BindingFlags.Instance | BindingFlags.NonPublic);

		internal readonly Game G;

		internal Driver(Game game)
		{
			G = game;
			G.FirstInit();
			G.RunOneFrame();
		}

		internal Data D => (Data)DataField.GetValue(G);
		internal Menu Menu => G.getMenu();

		/// <summary>Runs n frames, each after the window's events, as Game.Run does.</summary>
		internal void Frames(int n)
		{
			object platform = PlatformField.GetValue(G);
			MethodInfo events = platform.GetType().GetMethod("SdlRunLoop", BindingFlags.Instance | BindingFlags.NonPublic);
			for (int i = 0; i < n; i++)
			{
				events.Invoke(platform, null);
				G.RunOneFrame();
			}
		}

		/// <summary>Presses or releases a real mouse button (xdotool, through the X server).</summary>
		static void Button(string action, int button)
		{
			using (Process p = Process.Start(new ProcessStartInfo("xdotool", action + " " + button) { UseShellExecute = false }))
				p.WaitForExit();
		}

		/// <summary>Moves the mouse to (x, y) and clicks, one frame with the button down.</summary>
		internal void Click(int x, int y, bool right = false)
		{
			int button = right ? 3 : 1;
			Mouse.SetPosition(x, y);
			Frames(1);
			Button("mousedown", button);
			Frames(1);
			Button("mouseup", button);
			Frames(1);
		}

		/// <summary>Clicks the middle of button num of the current page.</summary>
		internal void ClickButton(int num)
		{
			Vector2 pos = Menu.getButtonPos(num), size = Menu.getButtonSize(num);
			Click((int)(pos.X + size.X / 2), (int)(pos.Y + size.Y / 2));
		}

		/// <summary>Centres the view on map case (x, y), as a click on the minimap does, then clicks
		/// the middle of the case where Graphic.drawMap draws it (even rows half a case right).</summary>
		internal void ClickCase(int x, int y)
		{
			Vector2 c = D.getCaseSize();
			G.getWindow().setPos(new Vector2(x * c.X, y * c.Y));
			Vector2 s = G.getWindow().getStart();
			Rectangle a = G.getGameArea();
			float bonus = y % 2 == 0 ? c.X / 2 : 0;
			Click((int)(a.X + x * c.X - s.X + bonus + c.X / 2), (int)(a.Y + y * c.Y - s.Y + c.Y / 2));
		}

		public void Dispose()
		{
			G.Dispose();
		}
	}
}
