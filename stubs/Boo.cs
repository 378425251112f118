// Stand-in for the Boo runtime that UnityScript-converted scripts call (not Boo's code).
namespace Boo.Lang.Runtime
{
    public static class RuntimeServices
    {
        public static string op_Addition(string lhs, string rhs)
        {
            return lhs + rhs;
        }
    }
}
