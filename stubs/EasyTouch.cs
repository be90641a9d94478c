// Stand-in for the EasyTouch asset's namespace: the project names it in a using and calls nothing in it.
// A namespace exists for a using only while it holds a type, so it holds this empty one.
namespace HedgehogTeam.EasyTouch
{
    internal static class Namespace { }
}
