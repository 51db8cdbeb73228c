/*
 * Callback delegates: void handlers of one value, a parameterless producer, and a converter taking
 * T2 and returning T1.
 */
namespace Kernel
{
    public delegate void FUNC_VOID_STRING(string value);
    public delegate void FUNC_VOID_BOOLEAN(bool value);
    public delegate void FUNC_VOID_GENERIC<T>(T value);
    public delegate T FUNC_GENERIC_VOID<T>();
    public delegate T1 FUNC__GENERIC1___GENERIC2<T1, T2>(T2 value);
}
