using System;
using System.IO;
using LuaInterface;

/// <summary>
/// Owns the Lua state: binds the wraps, runs Lua/Game.lua and calls Lua functions for Util.
/// </summary>
public class LuaManager : Manager
{
    private LuaState lua;

    void Awake()
    {
        lua = new LuaState();
        LuaBinder.Bind(lua);
        lua.DoFile(Path.Combine(AppContext.BaseDirectory, "Lua", "Game.lua"));
    }

    /// <summary>
    /// Calls the Lua function of that dotted name; null when there is no such function.
    /// </summary>
    public object[] CallFunction(string funcName, params object[] args)
    {
        LuaFunction func = lua.GetFunction(funcName);
        if (func == null)
        {
            return null;
        }
        return func.Call(args);
    }
}
