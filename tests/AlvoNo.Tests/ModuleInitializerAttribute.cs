namespace System.Runtime.CompilerServices
{
    // .NET Framework 4.8 lacks the attribute; the compiler only needs one of this name.
    [AttributeUsage(AttributeTargets.Method, Inherited = false)]
    internal sealed class ModuleInitializerAttribute : Attribute
    {
    }
}
