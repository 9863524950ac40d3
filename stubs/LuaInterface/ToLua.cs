// Replaces tolua's ToLua and LuaDLL on real Lua 5.4 from the KeraLua package. The check functions test in
// C# and throw; the error functions push the error marker and the message for the Lua wrapper to raise, so
// no native Lua error crosses a C# frame.
using System;
using System.Linq;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;
using KeraLua;
using UnityEngine;

namespace LuaInterface
{
    public static class ToLua
    {
        static readonly ConditionalWeakTable<Delegate, LuaFunction> s_Delegates = new ConditionalWeakTable<Delegate, LuaFunction>();

        static Lua Of(IntPtr L)
        {
            return Lua.FromIntPtr(L);
        }

        public static void CheckArgsCount(IntPtr L, int count)
        {
            int top = Of(L).GetTop();
            if (top != count)
                throw new LuaException(string.Format("no overload for method takes '{0}' arguments", top));
        }

        static LuaException ArgError(IntPtr L, int pos, string expected)
        {
            return new LuaException(string.Format("bad argument #{0} ({1} expected, got {2})", pos, expected, Of(L).TypeName(pos)));
        }

        // nil gives null; a Lua number gives a double, and a userdata the C# object it stands for.
        public static object ToObject(IntPtr L, int stackPos)
        {
            Lua lua = Of(L);
            switch (lua.Type(stackPos))
            {
                case LuaType.Number: return lua.ToNumber(stackPos);
                case LuaType.String: return lua.ToString(stackPos, false);
                case LuaType.Boolean: return lua.ToBoolean(stackPos);
                case LuaType.UserData: return LuaState.Get(L).ToObject(lua, stackPos);
                case LuaType.Function: return CheckLuaFunction(L, stackPos);
                default: return null;
            }
        }

        public static object CheckObject<T>(IntPtr L, int stackPos)
        {
            return CheckObject(L, stackPos, typeof(T));
        }

        // For an enum type a Lua number is taken too, since no enum wraps exist.
        public static object CheckObject(IntPtr L, int stackPos, Type type)
        {
            Lua lua = Of(L);
            if (type.IsEnum && lua.Type(stackPos) == LuaType.Number)
                return Enum.ToObject(type, (long)lua.ToNumber(stackPos));
            object obj = ToObject(L, stackPos);
            if (lua.IsNil(stackPos) || type.IsInstanceOfType(obj))
                return obj;
            throw ArgError(L, stackPos, type.Name);
        }

        public static string CheckString(IntPtr L, int stackPos)
        {
            Lua lua = Of(L);
            if (lua.IsNil(stackPos))
                return null;
            if (!lua.IsStringOrNumber(stackPos))
                throw ArgError(L, stackPos, "string");
            return lua.ToString(stackPos, false);
        }

        public static byte[] CheckByteBuffer(IntPtr L, int stackPos)
        {
            Lua lua = Of(L);
            if (lua.IsNil(stackPos))
                return null;
            if (lua.Type(stackPos) != LuaType.String)
                throw ArgError(L, stackPos, "string");
            return lua.ToBuffer(stackPos, false);
        }

        public static LuaFunction CheckLuaFunction(IntPtr L, int stackPos)
        {
            Lua lua = Of(L);
            if (lua.IsNil(stackPos))
                return null;
            if (lua.Type(stackPos) != LuaType.Function)
                throw ArgError(L, stackPos, "function");
            lua.PushCopy(stackPos);
            return new LuaFunction(LuaState.Get(L), lua.Ref(LuaRegistry.Index));
        }

        // A Lua function as a delegate of type T: it calls the function and converts its first result.
        public static object CheckDelegate<T>(IntPtr L, int stackPos)
        {
            LuaFunction func = CheckLuaFunction(L, stackPos);
            if (func == null)
                return null;
            var invoke = typeof(T).GetMethod("Invoke");
            var parameters = invoke.GetParameters().Select(p => Expression.Parameter(p.ParameterType, p.Name)).ToArray();
            Expression body = Expression.Call(Expression.Constant(func), typeof(LuaFunction).GetMethod("Call"),
                Expression.NewArrayInit(typeof(object), parameters.Select(p => Expression.Convert(p, typeof(object)))));
            if (invoke.ReturnType != typeof(void))
                body = Expression.Convert(Expression.Call(typeof(ToLua).GetMethod("FirstResult", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static), body, Expression.Constant(invoke.ReturnType)), invoke.ReturnType);
            Delegate d = Expression.Lambda(typeof(T), body, parameters).Compile();
            s_Delegates.Add(d, func);
            return d;
        }

        static object FirstResult(object[] results, Type type)
        {
            object first = results.Length > 0 ? results[0] : null;
            return first == null || type.IsInstanceOfType(first) ? first : Convert.ChangeType(first, type);
        }

        public static Vector2 ToVector2(IntPtr L, int stackPos)
        {
            Lua lua = Of(L);
            if (lua.Type(stackPos) != LuaType.Table)
                throw ArgError(L, stackPos, "Vector2");
            lua.PushString("x");
            lua.RawGet(stackPos);
            lua.PushString("y");
            lua.RawGet(stackPos);
            var v = new Vector2((float)lua.ToNumber(-2), (float)lua.ToNumber(-1));
            lua.Pop(2);
            return v;
        }

        public static void Push(IntPtr L, object o)
        {
            Lua lua = Of(L);
            LuaFunction func;
            // In the chain below, doubles and floats reach Lua 5.4 as floats, and other
            // IConvertible values, enums and chars among them, reach it as integers. tolua runs on
            // Lua 5.1 or LuaJIT, whose numbers are all floats.
            if (o == null)
                lua.PushNil();
            else if (o is string)
                lua.PushString((string)o);
            else if (o is bool)
                lua.PushBoolean((bool)o);
            else if (o is LuaByteBuffer)
                lua.PushBuffer(((LuaByteBuffer)o).buffer);
            else if (o is LuaFunction)
                ((LuaFunction)o).Push(lua);
            else if (o is Delegate && s_Delegates.TryGetValue((Delegate)o, out func))
                func.Push(lua);
            else if (o is Vector2)
            {
                var v = (Vector2)o;
                // Lua gets a plain table with x and y and no metatable, so no Vector2 methods or
                // operators work on it, while tolua builds the value through its Lua-side Vector2
                // class.
                lua.NewTable();
                lua.PushNumber(v.x);
                lua.SetField(-2, "x");
                lua.PushNumber(v.y);
                lua.SetField(-2, "y");
            }
            else if (o is double || o is float)
                lua.PushNumber(Convert.ToDouble(o));
            else if (o is IConvertible)
                lua.PushInteger(Convert.ToInt64(o));
            else
                PushObject(L, o);
        }

        // A C# object as userdata whose metatable is its nearest registered type's; null pushes nil.
        public static void PushObject(IntPtr L, object o)
        {
            if (o == null)
                Of(L).PushNil();
            else
                LuaState.Get(L).PushObject(Of(L), o);
        }

        public static void PushSealed<T>(IntPtr L, T o)
        {
            PushObject(L, o);
        }

        public static int op_ToString(IntPtr L)
        {
            try
            {
                object obj = ToObject(L, 1);
                Of(L).PushString(obj != null ? obj.ToString() : "null");
                return 1;
            }
            catch (Exception e)
            {
                return LuaDLL.toluaL_exception(L, e);
            }
        }
    }

    public static class LuaDLL
    {
        public static int lua_gettop(IntPtr L)
        {
            return Lua.FromIntPtr(L).GetTop();
        }

        public static void lua_pushboolean(IntPtr L, bool value)
        {
            Lua.FromIntPtr(L).PushBoolean(value);
        }

        public static void lua_pushnumber(IntPtr L, double number)
        {
            Lua.FromIntPtr(L).PushNumber(number);
        }

        public static void lua_pushinteger(IntPtr L, long n)
        {
            Lua.FromIntPtr(L).PushInteger(n);
        }

        public static void lua_pushstring(IntPtr L, string str)
        {
            Lua.FromIntPtr(L).PushString(str);
        }

        public static double luaL_checknumber(IntPtr L, int stackPos)
        {
            Lua lua = Lua.FromIntPtr(L);
            if (!lua.IsNumber(stackPos))
                throw new LuaException(string.Format("bad argument #{0} (number expected, got {1})", stackPos, lua.TypeName(stackPos)));
            return lua.ToNumber(stackPos);
        }

        public static bool luaL_checkboolean(IntPtr L, int stackPos)
        {
            Lua lua = Lua.FromIntPtr(L);
            if (lua.Type(stackPos) != LuaType.Boolean)
                throw new LuaException(string.Format("bad argument #{0} (boolean expected, got {1})", stackPos, lua.TypeName(stackPos)));
            return lua.ToBoolean(stackPos);
        }

        // Leaves the error marker and the message for the Lua wrapper, which raises the error.
        public static int luaL_throw(IntPtr L, string message)
        {
            LuaState.PushHelper(Lua.FromIntPtr(L), "mark");
            Lua.FromIntPtr(L).PushString(message);
            return 2;
        }

        public static int toluaL_exception(IntPtr L, Exception e)
        {
            return luaL_throw(L, e.Message);
        }

        public static int toluaL_exception(IntPtr L, Exception e, object obj, string msg)
        {
            return luaL_throw(L, obj == null ? msg : e.Message);
        }
    }
}
