// Stand-ins for Unity's art assets (Sprite, Font): placeholders that carry only their name.
namespace UnityEngine
{
	public class Sprite : Object
	{
	}

	public class Font : Object
	{
	}
}
