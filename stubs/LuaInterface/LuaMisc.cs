// Replaces tolua's LuaInterface (not served by any registry): its small types, as far as this project calls
// them. The Lua work itself is handed to the KeraLua package.
using System;
using UnityEngine;

namespace LuaInterface
{
    public delegate int LuaCSFunction(IntPtr L);

    [AttributeUsage(AttributeTargets.Method)]
    public sealed class MonoPInvokeCallbackAttribute : Attribute
    {
        public MonoPInvokeCallbackAttribute(Type type)
        {
        }
    }

    // Bytes that go to Lua as a string of those raw bytes.
    public class LuaByteBuffer
    {
        public byte[] buffer;

        public LuaByteBuffer(byte[] buf)
        {
            buffer = buf;
        }
    }

    public class LuaException : Exception
    {
        public LuaException(string message) : base(message)
        {
        }
    }

    public static class Debugger
    {
        public static void Log(string str, params object[] args)
        {
            Debug.Log(Format(str, args));
        }

        public static void LogWarning(string str, params object[] args)
        {
            Debug.Log("[Warning] " + Format(str, args));
        }

        public static void LogError(string str, params object[] args)
        {
            Debug.LogError(Format(str, args));
        }

        static string Format(string str, object[] args)
        {
            return args.Length == 0 ? str : string.Format(str, args);
        }
    }
}
