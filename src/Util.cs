/// <summary>
/// Helpers for C# code that calls into Lua.
/// </summary>
public static class Util
{
    /// <summary>
    /// Calls module.func in Lua and gives its results; null when there is no such function.
    /// </summary>
    public static object[] CallMethod(string module, string func, params object[] args)
    {
        LuaManager luaMgr = AppFacade.Instance.GetManager<LuaManager>("LuaManager");
        if (luaMgr == null)
        {
            return null;
        }
        return luaMgr.CallFunction(module + "." + func, args);
    }
}
