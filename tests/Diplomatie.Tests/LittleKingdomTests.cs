using Xunit;

namespace Diplomatie.Tests
{
	public class LittleKingdomTests
	{
		[Fact]
		public void StartsOnWelcomePageThenMainMenuIsLabelled()
		{
			using (Driver d = new Driver(new Game_LK()))
			{
				Assert.Equal("Little Kingdom", d.G.Window.Title);
				Assert.Equal(0, d.Menu.getPage());
				d.Click(400, 300);
				Assert.Equal(1, d.Menu.getPage());
				Assert.Equal(7, d.Menu.getButtonNb());
				Text t = d.G.getText();
				Assert.Equal(t.getText(1), d.Menu.getButtonText(1));
				Assert.Equal(t.getText(21), d.Menu.getButtonText(6));
			}
		}
	}
}
