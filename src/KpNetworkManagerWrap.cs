using System;
using LuaInterface;

/// <summary>
/// Lua binding for KpNetworkManager. Every callback returns the number of values it leaves on the
/// Lua stack. Any C# exception is turned into a Lua error, so none escapes into the native Lua
/// runtime.
/// </summary>
public class KpNetworkManagerWrap
{
	public static void Register(LuaState L)
	{
		// Members not registered here are looked up through the Manager base class table.
		L.BeginClass(typeof(KpNetworkManager), typeof(Manager), null);
		L.RegFunction("Init", new LuaCSFunction(KpNetworkManagerWrap.Init));
		L.RegFunction("ReInit", new LuaCSFunction(KpNetworkManagerWrap.ReInit));
		L.RegFunction("ParseHostAndPort", new LuaCSFunction(KpNetworkManagerWrap.ParseHostAndPort));
		L.RegFunction("InitNet", new LuaCSFunction(KpNetworkManagerWrap.InitNet));
		L.RegFunction("RegisterPush", new LuaCSFunction(KpNetworkManagerWrap.RegisterPush));
		L.RegFunction("UpdateCommonData", new LuaCSFunction(KpNetworkManagerWrap.UpdateCommonData));
		L.RegFunction("ClearCommonData", new LuaCSFunction(KpNetworkManagerWrap.ClearCommonData));
		L.RegFunction("SendLuaMessage", new LuaCSFunction(KpNetworkManagerWrap.SendLuaMessage));
		L.RegFunction("SendHeartBeat", new LuaCSFunction(KpNetworkManagerWrap.SendHeartBeat));
		L.RegFunction("ReworkSendMessage", new LuaCSFunction(KpNetworkManagerWrap.ReworkSendMessage));
		L.RegFunction("Open", new LuaCSFunction(KpNetworkManagerWrap.Open));
		L.RegFunction("Close", new LuaCSFunction(KpNetworkManagerWrap.Close));
		L.RegFunction("IsSocketOnLine", new LuaCSFunction(KpNetworkManagerWrap.IsSocketOnLine));
		L.RegFunction("IsNetSending", new LuaCSFunction(KpNetworkManagerWrap.IsNetSending));
		L.RegFunction("__eq", new LuaCSFunction(KpNetworkManagerWrap.op_Equality));
		L.RegFunction("__tostring", new LuaCSFunction(ToLua.op_ToString));
		L.RegVar("ProtoBufferTemp", new LuaCSFunction(KpNetworkManagerWrap.get_ProtoBufferTemp), new LuaCSFunction(KpNetworkManagerWrap.set_ProtoBufferTemp));
		L.RegVar("HandleError", new LuaCSFunction(KpNetworkManagerWrap.get_HandleError), new LuaCSFunction(KpNetworkManagerWrap.set_HandleError));
		L.EndClass();
	}

	/// <summary>
	/// The attribute lets the native Lua runtime call this static method under AOT compilation. The
	/// same holds for every callback below.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int Init(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 1);
			KpNetworkManager kpNetworkManager = (KpNetworkManager)ToLua.CheckObject<KpNetworkManager>(L, 1);
			kpNetworkManager.Init();
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int ReInit(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 1);
			KpNetworkManager kpNetworkManager = (KpNetworkManager)ToLua.CheckObject<KpNetworkManager>(L, 1);
			kpNetworkManager.ReInit();
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int ParseHostAndPort(IntPtr L)
	{
		int result;
		try
		{
			// Lua callers must pass four values, but only the manager and the URL are read. Host
			// and port are pushed as two results, so the Lua call yields (host, port) instead of
			// using out parameters.
			ToLua.CheckArgsCount(L, 4);
			KpNetworkManager kpNetworkManager = (KpNetworkManager)ToLua.CheckObject<KpNetworkManager>(L, 1);
			string url = ToLua.CheckString(L, 2);
			string text;
			int num;
			kpNetworkManager.ParseHostAndPort(url, out text, out num);
			LuaDLL.lua_pushstring(L, text);
			LuaDLL.lua_pushinteger(L, num);
			result = 2;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int InitNet(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 2);
			KpNetworkManager kpNetworkManager = (KpNetworkManager)ToLua.CheckObject<KpNetworkManager>(L, 1);
			string url = ToLua.CheckString(L, 2);
			kpNetworkManager.InitNet(url);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int RegisterPush(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 2);
			KpNetworkManager kpNetworkManager = (KpNetworkManager)ToLua.CheckObject<KpNetworkManager>(L, 1);
			LuaFunction func = ToLua.CheckLuaFunction(L, 2);
			kpNetworkManager.RegisterPush(func);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int UpdateCommonData(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 1);
			KpNetworkManager kpNetworkManager = (KpNetworkManager)ToLua.CheckObject<KpNetworkManager>(L, 1);
			kpNetworkManager.UpdateCommonData();
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int ClearCommonData(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 1);
			KpNetworkManager kpNetworkManager = (KpNetworkManager)ToLua.CheckObject<KpNetworkManager>(L, 1);
			kpNetworkManager.ClearCommonData();
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int SendLuaMessage(IntPtr L)
	{
		int result;
		try
		{
			// The overload is chosen by argument count alone. Four means (manager, name, callback,
			// bytes). Five inserts a timeout in seconds as the third argument, which shifts the
			// callback and bytes back by one. Any other count raises a Lua error.
			int num = LuaDLL.lua_gettop(L);
			if (num == 4)
			{
				KpNetworkManager kpNetworkManager = (KpNetworkManager)ToLua.CheckObject<KpNetworkManager>(L, 1);
				string byName = ToLua.CheckString(L, 2);
				LuaFunction onResp = ToLua.CheckLuaFunction(L, 3);
				byte[] arg = ToLua.CheckByteBuffer(L, 4);
				kpNetworkManager.SendLuaMessage(byName, onResp, arg);
				result = 0;
			}
			else if (num == 5)
			{
				KpNetworkManager kpNetworkManager2 = (KpNetworkManager)ToLua.CheckObject<KpNetworkManager>(L, 1);
				string byName2 = ToLua.CheckString(L, 2);
				// Any Lua number is accepted; no range is checked here.
				double timeoutSeconds = LuaDLL.luaL_checknumber(L, 3);
				LuaFunction onResp = ToLua.CheckLuaFunction(L, 4);
				byte[] arg = ToLua.CheckByteBuffer(L, 5);
				kpNetworkManager2.SendLuaMessage(byName2, timeoutSeconds, onResp, arg);
				result = 0;
			}
			else
			{
				result = LuaDLL.luaL_throw(L, "invalid arguments to method: KpNetworkManager.SendLuaMessage");
			}
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int SendHeartBeat(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 1);
			KpNetworkManager kpNetworkManager = (KpNetworkManager)ToLua.CheckObject<KpNetworkManager>(L, 1);
			kpNetworkManager.SendHeartBeat();
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int ReworkSendMessage(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 1);
			KpNetworkManager kpNetworkManager = (KpNetworkManager)ToLua.CheckObject<KpNetworkManager>(L, 1);
			kpNetworkManager.ReworkSendMessage();
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e);
		}
		return result;
	}
    
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int Open(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 1);
			KpNetworkManager kpNetworkManager = (KpNetworkManager)ToLua.CheckObject<KpNetworkManager>(L, 1);
			kpNetworkManager.Open();
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e);
		}
		return result;
	}
    
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int Close(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 1);
			KpNetworkManager kpNetworkManager = (KpNetworkManager)ToLua.CheckObject<KpNetworkManager>(L, 1);
			kpNetworkManager.Close();
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e);
		}
		return result;
	}
    
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int IsSocketOnLine(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 1);
			KpNetworkManager kpNetworkManager = (KpNetworkManager)ToLua.CheckObject<KpNetworkManager>(L, 1);
			bool b = kpNetworkManager.IsSocketOnLine();
			LuaDLL.lua_pushboolean(L, b);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e);
		}
		return result;
	}
    
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int IsNetSending(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 1);
			KpNetworkManager kpNetworkManager = (KpNetworkManager)ToLua.CheckObject<KpNetworkManager>(L, 1);
			bool b = kpNetworkManager.IsNetSending();
			LuaDLL.lua_pushboolean(L, b);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e);
		}
		return result;
	}

	/// <summary>
	/// This uses UnityEngine.Object equality, so a destroyed object compares equal to nil.
	/// Arguments are read without type checks, and a non-Unity value fails the cast and becomes a
	/// Lua error.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int op_Equality(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 2);
			UnityEngine.Object obj = (UnityEngine.Object)ToLua.ToObject(L, 1);
			UnityEngine.Object obj2 = (UnityEngine.Object)ToLua.ToObject(L, 2);
			bool b = obj == obj2;
			LuaDLL.lua_pushboolean(L, b);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_ProtoBufferTemp(IntPtr L)
	{
		int result;
		try
		{
			// The field is static, so no instance argument is read.
			ToLua.Push(L, KpNetworkManager.ProtoBufferTemp);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e);
		}
		return result;
	}
    
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_HandleError(IntPtr L)
	{
		// obj is declared outside the try so the error path can pass it along with the nil-index
		// message. A nil manager gets through the cast and fails at the property access.
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			KpNetworkManager kpNetworkManager = (KpNetworkManager)obj;
			IHandleNetError handleError = kpNetworkManager.HandleError;
			ToLua.PushObject(L, handleError);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index HandleError on a nil value");
		}
		return result;
	}
    
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_ProtoBufferTemp(IntPtr L)
	{
		int result;
		try
		{
			// The value sits at index 2. Index 1 is the indexed object and is ignored because the
			// field is static. The bytes are wrapped in a new LuaByteBuffer before being stored.
			LuaByteBuffer luaByteBuffer = new LuaByteBuffer(ToLua.CheckByteBuffer(L, 2));
			KpNetworkManager.ProtoBufferTemp = luaByteBuffer;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e);
		}
		return result;
	}
    
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_HandleError(IntPtr L)
	{
		// As in the getter, obj is kept outside the try for the nil-index error report.
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			KpNetworkManager kpNetworkManager = (KpNetworkManager)obj;
			// CheckObject rejects any value that is not an IHandleNetError before the field is
			// changed.
			IHandleNetError handleError = (IHandleNetError)ToLua.CheckObject<IHandleNetError>(L, 2);
			kpNetworkManager.HandleError = handleError;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index HandleError on a nil value");
		}
		return result;
	}
}
