using System;
using System.Diagnostics;
using System.IO;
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

		/// <summary>Starts the game; unless keepSave, the saves beside the test program go first.</summary>
		internal Driver(Game game, bool keepSave = false)
		{
			if (!keepSave)
				foreach (string f in Directory.GetFiles(Path.Combine(AppContext.BaseDirectory, "Content"), "*.sav"))
					File.Delete(f);
			// A disposed Game closes MonoGame's OpenAL controller but leaves SoundEffect marked as
			// initialised, so the next game's sounds would find none: mark it not initialised.
			FieldInfo sound = typeof(Microsoft.Xna.Framework.Audio.SoundEffect).GetField("_systemState", BindingFlags.Static | BindingFlags.NonPublic);
			sound.SetValue(null, Enum.ToObject(sound.FieldType, 0));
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
			try
			{
				Frames(1);
			}
			finally
			{
				Button("mouseup", button); // a throwing frame must not leave the button down
			}
			Frames(1);
		}

		/// <summary>
		/// Turns the real mouse wheel one step (X buttons 4 and 5) and runs two frames. The X server
		/// sends the wheel only to a window under the pointer, so the window is shown first, as
		/// Game.Run does and RunOneFrame does not.
		/// </summary>
		internal void Wheel(bool up)
		{
			Type sdlWindow = typeof(Microsoft.Xna.Framework.Game).Assembly.GetType("Sdl+Window");
			((Delegate)sdlWindow.GetField("Show").GetValue(null)).DynamicInvoke(G.Window.Handle);
			Frames(1);
			Button("click", up ? 4 : 5);
			Frames(2);
		}

		/// <summary>Quit on the pause page: the score page 9, then a click to the main menu.</summary>
		internal void QuitThroughScores()
		{
			ClickButton(2);
			Assert.Equal(9, Menu.getPage());
			Click(400, 300);
			Assert.Equal(1, Menu.getPage());
			Assert.True(Menu.inMenu());
		}

		/// <summary>Clicks the middle of button num of the current page, at the game's resolution.</summary>
		internal void ClickButton(int num)
		{
			Vector2 pos = Menu.getButtonPos(num) + Menu.getButtonSize(num) / 2;
			Click((int)(pos.X * G.getScale()), (int)(pos.Y * G.getScale()));
		}

		/// <summary>
		/// The screen point of map cell (x, y) as Graphic.drawMap draws it (even rows half a case
		/// right) and Data.getCaseFromPos reads it (a sixth of a case down); a cell out of view is
		/// first centred by a click on the minimap, as a player would.
		/// </summary>
		internal Point ShowCell(int x, int y)
		{
			for (int pass = 0; ; pass++)
			{
				Vector2 cs = D.getCaseSize(), start = G.getWindow().getStart();
				Rectangle area = G.getGameArea();
				Point p = new Point((int)(area.X + (x + 0.5f) * cs.X + (y % 2 == 0 ? cs.X / 2 : 0) - start.X),
					(int)(area.Y + (y + 0.5f) * cs.Y + cs.Y / 6 - start.Y));
				if (pass > 0 || (G.inGameArea(p) && p.X > 8 && p.X < 792 && p.Y < 460))
					return p;
				float scale = 120f / D.getMap().getSize().X;
				Vector2 mini = G.getMiniMapPos();
				Click((int)(mini.X + (x + 0.5f) * scale), (int)(mini.Y + (y + 0.5f) * scale));
			}
		}

		/// <summary>Clicks map cell (x, y), see ShowCell.</summary>
		internal void ClickCell(int x, int y, bool right = false)
		{
			Point p = ShowCell(x, y);
			Click(p.X, p.Y, right);
		}

		/// <summary>Moves the mouse over map cell (x, y) for one frame, see ShowCell.</summary>
		internal void HoverCell(int x, int y)
		{
			Point p = ShowCell(x, y);
			Mouse.SetPosition(p.X, p.Y);
			Frames(1);
		}

		/// <summary>Right-clicks through the open dialogues, as a player reads them.</summary>
		internal void ReadDialogues()
		{
			for (int i = 0; i < 20 && !G.getText().noDialogue(); i++)
				Click(400, 300, right: true);
		}

		public void Dispose()
		{
			G.Dispose();
		}
	}
}
