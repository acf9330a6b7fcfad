// Stand-in for the namespace `Stores`, named by `using Stores;` in cs_forkTank.cs and
// cs_ItemManager.cs. No type of it is used; a compiled namespace needs one type, so this holds an
// internal placeholder.
namespace Stores
{
	internal static class Placeholder
	{
	}
}
