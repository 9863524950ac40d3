using LuaInterface;

/// <summary>
/// Registers every wrap with the Lua state, in the globals.
/// </summary>
public static class LuaBinder
{
    public static void Bind(LuaState L)
    {
        L.BeginModule(null);
        ClawDragHelperWrap.Register(L);
        KpNetworkManagerWrap.Register(L);
        LinkImageTextWrap.Register(L);
        TapDBWrap.Register(L);
        L.EndModule();
    }
}
