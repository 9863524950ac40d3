// Replaces tolua's LuaState and LuaFunction on real Lua 5.4 from the KeraLua package.
// Class model: BeginClass makes a table named after the type in the current module; it is also the
// metatable of every instance pushed of that type. Functions are found in it, RegVar getters and setters
// serve fields, and a miss goes on to the base type's table. A Lua error is never raised natively while a
// C# callback is on the stack: a callback returns an error marker and the message, and the small Lua
// function that wraps it raises the error.
using System;
using System.Collections.Generic;
using KeraLua;

namespace LuaInterface
{
    public class LuaState : IDisposable
    {
        const string Helpers = @"
local log = ...
-- As in tolua, print goes to the program's log.
function print(...)
  local t = table.pack(...)
  for i = 1, t.n do t[i] = tostring(t[i]) end
  log(table.concat(t, '\t'))
end
local mark = {}
local function check(...)
  if (...) == mark then error(select(2, ...), 2) end
  return ...
end
local function lookup(c, obj, k)
  while c do
    local v = rawget(c, k)
    if v ~= nil then return v end
    local get = rawget(c, '.get')[k]
    if get then return get(obj) end
    c = rawget(c, '.base')
  end
end
local function assign(c, obj, k, v)
  local t = c
  while t do
    local set = rawget(t, '.set')[k]
    if set then return set(obj, v) end
    t = rawget(t, '.base')
  end
  if obj ~= c then error('field or property ' .. tostring(k) .. ' does not exist', 2) end
  rawset(c, k, v)
end
return {
  mark = mark,
  objects = setmetatable({}, {__mode = 'v'}),
  wrap = function(f) return function(...) return check(f(...)) end end,
  class = function(module, name, base)
    local c = {['.get'] = {}, ['.set'] = {}, ['.base'] = base}
    c.__index = function(obj, k) return lookup(c, obj, k) end
    c.__newindex = function(obj, k, v) assign(c, obj, k, v) end
    module[name] = setmetatable(c, {
      __index = function(_, k) return lookup(c, c, k) end,
      __newindex = function(_, k, v) assign(c, c, k, v) end })
    return c
  end,
}";

        static readonly Dictionary<IntPtr, LuaState> s_States = new Dictionary<IntPtr, LuaState>();

        internal readonly Lua m_Lua = new Lua();
        readonly List<KeraLua.LuaFunction> m_Functions = new List<KeraLua.LuaFunction>();
        readonly Dictionary<Type, int> m_Classes = new Dictionary<Type, int>();
        readonly Dictionary<object, int> m_ObjectIds = new Dictionary<object, int>(ReferenceEqualityComparer.Instance);
        readonly List<object> m_Objects = new List<object>();
        int m_Class;

        public LuaState()
        {
            s_States[m_Lua.Handle] = this;
            m_Lua.LoadString(Helpers, "tolua");
            m_Lua.PushCFunction(s_Print);
            m_Lua.Call(1, 1);
            m_Lua.SetField((int)LuaRegistry.Index, "tolua");
        }

        static readonly KeraLua.LuaFunction s_Print = L =>
        {
            UnityEngine.Debug.Log(Lua.FromIntPtr(L).ToString(1, false));
            return 0;
        };

        internal static LuaState Get(IntPtr L)
        {
            return s_States[Lua.FromIntPtr(L).MainThread.Handle];
        }

        public void Dispose()
        {
            s_States.Remove(m_Lua.Handle);
            m_Lua.Dispose();
        }

        // null names the globals.
        public void BeginModule(string name)
        {
            if (name == null)
            {
                m_Lua.PushGlobalTable();
                return;
            }
            m_Lua.PushString(name);
            if (m_Lua.RawGet(-2) != LuaType.Table)
            {
                m_Lua.Pop(1);
                m_Lua.NewTable();
                m_Lua.PushString(name);
                m_Lua.PushCopy(-2);
                m_Lua.RawSet(-4);
            }
        }

        public void EndModule()
        {
            m_Lua.Pop(1);
        }

        public void BeginClass(Type t, Type baseType, string name = null)
        {
            PushHelper(m_Lua, "class");
            m_Lua.PushCopy(-2);
            m_Lua.PushString(name ?? t.Name);
            int baseRef;
            if (baseType != null && m_Classes.TryGetValue(baseType, out baseRef))
                m_Lua.RawGetInteger((int)LuaRegistry.Index, baseRef);
            else
                m_Lua.PushNil();
            m_Lua.Call(3, 1);
            m_Class = m_Classes[t] = m_Lua.Ref(LuaRegistry.Index);
        }

        public void EndClass()
        {
            m_Class = 0;
        }

        public void RegFunction(string name, LuaCSFunction func)
        {
            m_Lua.RawGetInteger((int)LuaRegistry.Index, m_Class);
            m_Lua.PushString(name);
            PushWrapped(func);
            m_Lua.RawSet(-3);
            m_Lua.Pop(1);
        }

        public void RegVar(string name, LuaCSFunction get, LuaCSFunction set)
        {
            m_Lua.RawGetInteger((int)LuaRegistry.Index, m_Class);
            SetAccessor(".get", name, get);
            SetAccessor(".set", name, set);
            m_Lua.Pop(1);
        }

        void SetAccessor(string table, string name, LuaCSFunction func)
        {
            if (func == null)
                return;
            m_Lua.GetField(-1, table);
            m_Lua.PushString(name);
            PushWrapped(func);
            m_Lua.RawSet(-3);
            m_Lua.Pop(1);
        }

        void PushWrapped(LuaCSFunction func)
        {
            PushHelper(m_Lua, "wrap");
            var native = new KeraLua.LuaFunction(func);
            m_Functions.Add(native);
            m_Lua.PushCFunction(native);
            m_Lua.Call(1, 1);
        }

        internal static void PushHelper(Lua lua, string name)
        {
            lua.GetField((int)LuaRegistry.Index, "tolua");
            lua.GetField(-1, name);
            lua.Remove(-2);
        }

        public void DoFile(string fileName)
        {
            int top = m_Lua.GetTop();
            // The name goes straight to Lua's own file loader, so the file is found relative to
            // the working directory, while tolua reads it through its LuaFileUtils search paths.
            CheckLoad(m_Lua.LoadFile(fileName), top);
            PCall(0, top);
        }

        public object[] DoString(string chunk)
        {
            int top = m_Lua.GetTop();
            CheckLoad(m_Lua.LoadString(chunk, "chunk"), top);
            return PCall(0, top);
        }

        void CheckLoad(LuaStatus status, int top)
        {
            if (status != LuaStatus.OK)
                Throw(top);
        }

        void Throw(int top)
        {
            string message = m_Lua.ToString(-1, false);
            m_Lua.SetTop(top);
            throw new LuaException(message);
        }

        // Calls the function below nargs arguments and gives its results; a Lua error becomes a LuaException.
        internal object[] PCall(int nargs, int top)
        {
            if (m_Lua.PCall(nargs, -1, 0) != LuaStatus.OK)
                Throw(top);
            var results = new object[m_Lua.GetTop() - top];
            for (int i = 0; i < results.Length; i++)
                results[i] = ToLua.ToObject(m_Lua.Handle, top + 1 + i);
            m_Lua.SetTop(top);
            return results;
        }

        // A dotted name looked up from the globals; null where there is no such function.
        public LuaFunction GetFunction(string name)
        {
            int top = m_Lua.GetTop();
            m_Lua.PushGlobalTable();
            foreach (string part in name.Split('.'))
            {
                if (m_Lua.Type(-1) != LuaType.Table)
                {
                    m_Lua.SetTop(top);
                    return null;
                }
                m_Lua.PushString(part);
                m_Lua.RawGet(-2);
                m_Lua.Remove(-2);
            }
            LuaFunction func = m_Lua.Type(-1) == LuaType.Function ? new LuaFunction(this, m_Lua.Ref(LuaRegistry.Index)) : null;
            m_Lua.SetTop(top);
            return func;
        }

        internal void PushObject(Lua lua, object o)
        {
            int id;
            if (!m_ObjectIds.TryGetValue(o, out id))
            {
                // Each object pushed keeps its id and stays in m_Objects for the state's whole
                // life, even after Lua drops its userdata, while tolua's translator removes an
                // object once Lua collects its userdata.
                id = m_Objects.Count;
                m_Objects.Add(o);
                m_ObjectIds[o] = id;
            }
            // One userdata per object while Lua holds it, so == and table keys see one value.
            PushHelper(lua, "objects");
            if (lua.RawGetInteger(-1, id) == LuaType.UserData)
            {
                lua.Remove(-2);
                return;
            }
            lua.Pop(1);
            IntPtr block = lua.NewUserData(sizeof(int));
            System.Runtime.InteropServices.Marshal.WriteInt32(block, id);
            for (Type t = o.GetType(); t != null; t = t.BaseType)
            {
                int classRef;
                if (m_Classes.TryGetValue(t, out classRef))
                {
                    lua.RawGetInteger((int)LuaRegistry.Index, classRef);
                    lua.SetMetaTable(-2);
                    break;
                }
            }
            lua.PushCopy(-1);
            lua.RawSetInteger(-3, id);
            lua.Remove(-2);
        }

        internal object ToObject(Lua lua, int index)
        {
            return m_Objects[System.Runtime.InteropServices.Marshal.ReadInt32(lua.ToUserData(index))];
        }
    }

    public class LuaFunction
    {
        readonly LuaState m_State;
        /// <summary>
        /// This registry reference is never released here, while tolua's LuaFunction frees its
        /// reference when it is disposed.
        /// </summary>
        readonly int m_Ref;

        internal LuaFunction(LuaState state, int reference)
        {
            m_State = state;
            m_Ref = reference;
        }

        internal void Push(Lua lua)
        {
            lua.RawGetInteger((int)LuaRegistry.Index, m_Ref);
        }

        public object[] Call(params object[] args)
        {
            Lua lua = m_State.m_Lua;
            int top = lua.GetTop();
            Push(lua);
            foreach (object arg in args)
                ToLua.Push(lua.Handle, arg);
            return m_State.PCall(args.Length, top);
        }
    }
}
