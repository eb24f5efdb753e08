// Stand-ins for Unity's art assets (Texture2D, Sprite, Font): placeholders that carry only their name.
namespace UnityEngine
{
	public class Texture2D : Object
	{
	}

	public class Sprite : Object
	{
	}

	public class Font : Object
	{
	}
}
