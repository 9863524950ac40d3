/// <summary>
/// Exposes the static methods of TapDB to Lua scripts as a Lua class table. Register opens the
/// table with BeginClass, binds each Lua-visible name to one static callback, then seals it with
/// EndClass. When Lua calls one of those names, the callback checks the exact argument count and
/// reads each argument by its 1-based stack position. It then forwards the values to the TapDB
/// method of the same name and returns how many values it pushed back to Lua. Every callback
/// catches exceptions and hands them to toluaL_exception, so a failure surfaces as a Lua error
/// instead of escaping through native code.
/// </summary>
public class TapDBWrap {
    public TapDBWrap() {
    }
    /// <summary>
    /// Every RegFunction call must fall between BeginClass and EndClass so that it lands on the
    /// TapDB table. "New" is bound to the constructor callback and "__tostring" to the shared ToLua
    /// string converter.
    /// </summary>
    public static void Register(LuaInterface.LuaState L) {
        L.BeginClass(typeof(TapDB), typeof(object), null);
        L.RegFunction("onStart", onStart);
        L.RegFunction("onResume", onResume);
        L.RegFunction("onStop", onStop);
        L.RegFunction("setAcrossUser", setAcrossUser);
        L.RegFunction("setUser", setUser);
        L.RegFunction("setLevel", setLevel);
        L.RegFunction("setServer", setServer);
        L.RegFunction("onChargeRequest", onChargeRequest);
        L.RegFunction("onChargeSuccess", onChargeSuccess);
        L.RegFunction("onChargeFail", onChargeFail);
        L.RegFunction("onChargeOnlySuccess", onChargeOnlySuccess);
        L.RegFunction("New", _CreateTapDB);
        L.RegFunction("__tostring", LuaInterface.ToLua.op_ToString);
        L.EndClass();
    }
    /// <summary>
    /// The attribute marks the method as a native-callable delegate target, which ahead-of-time
    /// compiled runtimes need for callbacks invoked from the Lua library.
    /// </summary>
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    private static int _CreateTapDB(System.IntPtr L) {
        try {
            // lua_gettop gives the number of arguments Lua passed. Only a call with none builds a
            // TapDB, pushes it, and returns 1 to report one result.
            int count = LuaInterface.LuaDLL.lua_gettop(L);
            if (count == 0) {
                TapDB obj = new TapDB();
                LuaInterface.ToLua.PushObject(L, obj);
                return 1;
            }
            // Any other count, for example TapDB.New(1), raises a Lua error naming the constructor
            // instead of creating an object.
            return LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to ctor method: TapDB.New");
        } catch (System.Exception e) {
            // The exception is converted into a Lua error, so the Lua caller sees the failure at
            // the call site.
            return LuaInterface.LuaDLL.toluaL_exception(L, e);
        }
    }
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    private static int onStart(System.IntPtr L) {
        try {
            // Exactly four arguments are required: positions 1 to 3 must be strings and position 4
            // a boolean. A wrong count or type raises before TapDB.onStart runs.
            LuaInterface.ToLua.CheckArgsCount(L, 4);
            string arg0 = LuaInterface.ToLua.CheckString(L, 1);
            string arg1 = LuaInterface.ToLua.CheckString(L, 2);
            string arg2 = LuaInterface.ToLua.CheckString(L, 3);
            bool arg3 = LuaInterface.LuaDLL.luaL_checkboolean(L, 4);
            TapDB.onStart(arg0, arg1, arg2, arg3);
            // Returning 0 tells Lua that the call produces no values.
            return 0;
        } catch (System.Exception e) {
            return LuaInterface.LuaDLL.toluaL_exception(L, e);
        }
    }
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    private static int onResume(System.IntPtr L) {
        try {
            // Passing any argument, even nil, fails this zero-count check.
            LuaInterface.ToLua.CheckArgsCount(L, 0);
            TapDB.onResume();
            return 0;
        } catch (System.Exception e) {
            return LuaInterface.LuaDLL.toluaL_exception(L, e);
        }
    }
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    private static int onStop(System.IntPtr L) {
        try {
            LuaInterface.ToLua.CheckArgsCount(L, 0);
            TapDB.onStop();
            return 0;
        } catch (System.Exception e) {
            return LuaInterface.LuaDLL.toluaL_exception(L, e);
        }
    }
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    private static int setAcrossUser(System.IntPtr L) {
        try {
            // Both positions must be strings and are forwarded in the same order.
            LuaInterface.ToLua.CheckArgsCount(L, 2);
            string arg0 = LuaInterface.ToLua.CheckString(L, 1);
            string arg1 = LuaInterface.ToLua.CheckString(L, 2);
            TapDB.setAcrossUser(arg0, arg1);
            return 0;
        } catch (System.Exception e) {
            return LuaInterface.LuaDLL.toluaL_exception(L, e);
        }
    }
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    private static int setUser(System.IntPtr L) {
        try {
            LuaInterface.ToLua.CheckArgsCount(L, 5);
            string arg0 = LuaInterface.ToLua.CheckString(L, 1);
            // The two enum arguments are fetched as objects checked against their enum types, then
            // unboxed by the cast.
            TGTUserType arg1 = (TGTUserType)LuaInterface.ToLua.CheckObject(L, 2, typeof(TGTUserType));
            TGTUserSex arg2 = (TGTUserSex)LuaInterface.ToLua.CheckObject(L, 3, typeof(TGTUserSex));
            // luaL_checknumber returns a double, and the cast truncates toward zero, so 3.7 from
            // Lua arrives as 3.
            int arg3 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 4);
            string arg4 = LuaInterface.ToLua.CheckString(L, 5);
            TapDB.setUser(arg0, arg1, arg2, arg3, arg4);
            return 0;
        } catch (System.Exception e) {
            return LuaInterface.LuaDLL.toluaL_exception(L, e);
        }
    }
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    private static int setLevel(System.IntPtr L) {
        try {
            LuaInterface.ToLua.CheckArgsCount(L, 1);
            // The level is truncated the same way, so passing 10.9 sets level 10.
            int arg0 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 1);
            TapDB.setLevel(arg0);
            return 0;
        } catch (System.Exception e) {
            return LuaInterface.LuaDLL.toluaL_exception(L, e);
        }
    }
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    private static int setServer(System.IntPtr L) {
        try {
            LuaInterface.ToLua.CheckArgsCount(L, 1);
            // The server name must be a Lua string at position 1.
            string arg0 = LuaInterface.ToLua.CheckString(L, 1);
            TapDB.setServer(arg0);
            return 0;
        } catch (System.Exception e) {
            return LuaInterface.LuaDLL.toluaL_exception(L, e);
        }
    }
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    private static int onChargeRequest(System.IntPtr L) {
        try {
            // Six arguments are expected: positions 3 and 5 are numbers cast to int, and the rest
            // are strings.
            LuaInterface.ToLua.CheckArgsCount(L, 6);
            string arg0 = LuaInterface.ToLua.CheckString(L, 1);
            string arg1 = LuaInterface.ToLua.CheckString(L, 2);
            int arg2 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 3);
            string arg3 = LuaInterface.ToLua.CheckString(L, 4);
            int arg4 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 5);
            string arg5 = LuaInterface.ToLua.CheckString(L, 6);
            // The six values reach TapDB in the exact order Lua supplied them.
            TapDB.onChargeRequest(arg0, arg1, arg2, arg3, arg4, arg5);
            return 0;
        } catch (System.Exception e) {
            return LuaInterface.LuaDLL.toluaL_exception(L, e);
        }
    }
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    private static int onChargeSuccess(System.IntPtr L) {
        try {
            // A single string argument is required.
            LuaInterface.ToLua.CheckArgsCount(L, 1);
            string arg0 = LuaInterface.ToLua.CheckString(L, 1);
            TapDB.onChargeSuccess(arg0);
            return 0;
        } catch (System.Exception e) {
            return LuaInterface.LuaDLL.toluaL_exception(L, e);
        }
    }
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    private static int onChargeFail(System.IntPtr L) {
        try {
            // Both arguments must be strings, and a call with only one fails the count check.
            LuaInterface.ToLua.CheckArgsCount(L, 2);
            string arg0 = LuaInterface.ToLua.CheckString(L, 1);
            string arg1 = LuaInterface.ToLua.CheckString(L, 2);
            TapDB.onChargeFail(arg0, arg1);
            return 0;
        } catch (System.Exception e) {
            return LuaInterface.LuaDLL.toluaL_exception(L, e);
        }
    }
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    private static int onChargeOnlySuccess(System.IntPtr L) {
        try {
            // This uses the same six-argument layout and conversions as onChargeRequest, so both
            // read their numbers from positions 3 and 5.
            LuaInterface.ToLua.CheckArgsCount(L, 6);
            string arg0 = LuaInterface.ToLua.CheckString(L, 1);
            string arg1 = LuaInterface.ToLua.CheckString(L, 2);
            int arg2 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 3);
            string arg3 = LuaInterface.ToLua.CheckString(L, 4);
            int arg4 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 5);
            string arg5 = LuaInterface.ToLua.CheckString(L, 6);
            // Because the number arguments were truncated to int, a fractional value such as 6.5
            // at position 3 reaches TapDB as 6.
            TapDB.onChargeOnlySuccess(arg0, arg1, arg2, arg3, arg4, arg5);
            return 0;
        } catch (System.Exception e) {
            return LuaInterface.LuaDLL.toluaL_exception(L, e);
        }
    }
}
