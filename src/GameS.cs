/*
 * Sets the game name at construction. In init it builds one data object and hands that same
 * instance to each UI, menu, storage, graphic, window, audio and text component as it registers
 * them.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Content;
namespace Diplomatie{
    /// <summary>
    /// This is the main type for your game
    /// </summary>
    public class GameS: Game{
	public GameS():base(){
	    setName("Dark Seal");
	}
	protected override void init(){
	    Data lData = new DataS(this);
	    setData(lData);
	    setUI(new UIS(this, lData));
	    setMenu(new MenuS(this, lData));
	    setStorage(new StorageS(this, lData));
	    setGraphic(new GraphicS(this, lData));
	    setWindow(new WindowS(this, lData));
	    setAudio(new AudioS(this, lData));
	    setText(new TextS(this, lData));
	}
    }
}
