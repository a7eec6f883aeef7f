// Stand-in of the MiniJSON library, which MainController imports and nothing calls.
namespace MiniJSON
{
	public static class Json
	{
	}
}
