/*
 * Storage variant that adds nothing to the base Storage behaviour.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;    

namespace Diplomatie{
	class StorageK : Storage{
	    public StorageK(Game G, Data D) : base(G, D){ }
	}
}
