// Stand-in for Boo's runtime (Boo.Lang.Runtime), which UnityScript-compiled code calls for "+".
namespace Boo.Lang.Runtime
{
    public static class RuntimeServices
    {
        // Boo's "+" with a string operand joins both operands as text.
        public static string op_Addition(string lhs, object rhs) => lhs + rhs;
    }
}
