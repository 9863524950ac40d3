/*
 * Exposes KpNetworkManager to Lua through tolua. Register declares the class with Manager as its
 * base and binds each Lua-visible name to one static callback. Each callback reads its arguments
 * from the Lua stack, checks their count and types, forwards to the matching KpNetworkManager
 * member, pushes any results and returns how many it pushed. Exceptions thrown inside a callback
 * are caught and turned into Lua errors. ProtoBufferTemp is one static value shared across
 * instances, while HandleError is read and written per instance.
 */
using System;
using LuaInterface;

public class KpNetworkManagerWrap
{
	/// <summary>
	/// All RegFunction and RegVar calls attach to the class opened by BeginClass until EndClass
	/// closes it, so new bindings must go between those two calls.
	/// </summary>
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(KpNetworkManager), typeof(Manager), null);
		L.RegFunction("Init", Init);
		L.RegFunction("ReInit", ReInit);
		L.RegFunction("ParseHostAndPort", ParseHostAndPort);
		L.RegFunction("InitNet", InitNet);
		L.RegFunction("RegisterPush", RegisterPush);
		L.RegFunction("UpdateCommonData", UpdateCommonData);
		L.RegFunction("ClearCommonData", ClearCommonData);
		L.RegFunction("SendLuaMessage", SendLuaMessage);
		L.RegFunction("SendHeartBeat", SendHeartBeat);
		L.RegFunction("ReworkSendMessage", ReworkSendMessage);
		L.RegFunction("Open", Open);
		L.RegFunction("Close", Close);
		L.RegFunction("IsSocketOnLine", IsSocketOnLine);
		L.RegFunction("IsNetSending", IsNetSending);
		// Binding __eq makes Lua's == on two wrapped managers use Unity's object equality in
		// op_Equality rather than plain userdata identity.
		L.RegFunction("__eq", op_Equality);
		L.RegFunction("__tostring", ToLua.op_ToString);
		// Each RegVar pairs a getter with a setter, so Lua reads of and assignments to these names
		// run the get_ and set_ callbacks below.
		L.RegVar("ProtoBufferTemp", get_ProtoBufferTemp, set_ProtoBufferTemp);
		L.RegVar("HandleError", get_HandleError, set_HandleError);
		L.EndClass();
	}

	/// <summary>
	/// The attribute marks the static method as callable from native Lua code, which ahead-of-time
	/// compiled builds need for callbacks handed over as function pointers.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int Init(IntPtr L)
	{
		try
		{
			// Slot 1 holds the instance under colon syntax, so a count of one means obj:Init()
			// with nothing else; any other count raises a Lua error.
			ToLua.CheckArgsCount(L, 1);
			KpNetworkManager kpNetworkManager = (KpNetworkManager)ToLua.CheckObject<KpNetworkManager>(L, 1);
			kpNetworkManager.Init();
			return 0;
		}
		catch (Exception e)
		{
			// Turns the managed exception into a Lua error so it does not unwind through native
			// Lua frames.
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int ReInit(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			KpNetworkManager kpNetworkManager = (KpNetworkManager)ToLua.CheckObject<KpNetworkManager>(L, 1);
			kpNetworkManager.ReInit();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int ParseHostAndPort(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 4);
			KpNetworkManager kpNetworkManager = (KpNetworkManager)ToLua.CheckObject<KpNetworkManager>(L, 1);
			string url = ToLua.CheckString(L, 2);
			string host;
			int port;
			// The two out parameters become two Lua results, so Lua writes local h, p =
			// obj:ParseHostAndPort(url) and the return value 2 matches the two pushes.
			kpNetworkManager.ParseHostAndPort(url, out host, out port);
			LuaDLL.lua_pushstring(L, host);
			LuaDLL.lua_pushinteger(L, port);
			return 2;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int InitNet(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			KpNetworkManager kpNetworkManager = (KpNetworkManager)ToLua.CheckObject<KpNetworkManager>(L, 1);
			string url = ToLua.CheckString(L, 2);
			kpNetworkManager.InitNet(url);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int RegisterPush(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			KpNetworkManager kpNetworkManager = (KpNetworkManager)ToLua.CheckObject<KpNetworkManager>(L, 1);
			// Slot 2 must be a Lua function; it is wrapped as a LuaFunction so the manager can
			// invoke it later.
			LuaFunction func = ToLua.CheckLuaFunction(L, 2);
			kpNetworkManager.RegisterPush(func);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int UpdateCommonData(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			KpNetworkManager kpNetworkManager = (KpNetworkManager)ToLua.CheckObject<KpNetworkManager>(L, 1);
			kpNetworkManager.UpdateCommonData();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int ClearCommonData(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			KpNetworkManager kpNetworkManager = (KpNetworkManager)ToLua.CheckObject<KpNetworkManager>(L, 1);
			kpNetworkManager.ClearCommonData();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int SendLuaMessage(IntPtr L)
	{
		try
		{
			// Overloads are chosen by the raw stack size, self included: obj:SendLuaMessage(name,
			// cb, bytes) gives 4 and calls the overload without a timeout, while
			// obj:SendLuaMessage(name, 3.5, cb, bytes) gives 5 and passes 3.5 as timeoutSeconds.
			int count = LuaDLL.lua_gettop(L);
			if (count == 4)
			{
				KpNetworkManager kpNetworkManager = (KpNetworkManager)ToLua.CheckObject<KpNetworkManager>(L, 1);
				string name = ToLua.CheckString(L, 2);
				LuaFunction onResp = ToLua.CheckLuaFunction(L, 3);
				byte[] arg = ToLua.CheckByteBuffer(L, 4);
				kpNetworkManager.SendLuaMessage(name, onResp, arg);
				return 0;
			}
			else if (count == 5)
			{
				KpNetworkManager kpNetworkManager = (KpNetworkManager)ToLua.CheckObject<KpNetworkManager>(L, 1);
				string name = ToLua.CheckString(L, 2);
				double timeoutSeconds = LuaDLL.luaL_checknumber(L, 3);
				LuaFunction onResp = ToLua.CheckLuaFunction(L, 4);
				byte[] arg = ToLua.CheckByteBuffer(L, 5);
				kpNetworkManager.SendLuaMessage(name, timeoutSeconds, onResp, arg);
				return 0;
			}
			else
			{
				// Counts other than 4 or 5 raise a Lua error naming the method instead of picking
				// an overload.
				return LuaDLL.luaL_throw(L, "invalid arguments to method: KpNetworkManager.SendLuaMessage");
			}
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int SendHeartBeat(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			KpNetworkManager kpNetworkManager = (KpNetworkManager)ToLua.CheckObject<KpNetworkManager>(L, 1);
			kpNetworkManager.SendHeartBeat();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int ReworkSendMessage(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			KpNetworkManager kpNetworkManager = (KpNetworkManager)ToLua.CheckObject<KpNetworkManager>(L, 1);
			kpNetworkManager.ReworkSendMessage();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
    
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int Open(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			KpNetworkManager kpNetworkManager = (KpNetworkManager)ToLua.CheckObject<KpNetworkManager>(L, 1);
			kpNetworkManager.Open();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
    
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int Close(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			KpNetworkManager kpNetworkManager = (KpNetworkManager)ToLua.CheckObject<KpNetworkManager>(L, 1);
			kpNetworkManager.Close();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
    
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int IsSocketOnLine(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			KpNetworkManager kpNetworkManager = (KpNetworkManager)ToLua.CheckObject<KpNetworkManager>(L, 1);
			bool b = kpNetworkManager.IsSocketOnLine();
			LuaDLL.lua_pushboolean(L, b);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
    
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int IsNetSending(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			KpNetworkManager kpNetworkManager = (KpNetworkManager)ToLua.CheckObject<KpNetworkManager>(L, 1);
			bool b = kpNetworkManager.IsNetSending();
			LuaDLL.lua_pushboolean(L, b);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int op_Equality(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			// ToObject does no type check, so a non-Object argument fails at the cast and reaches
			// the catch, and nil becomes null. Unity's overloaded == then treats a destroyed
			// object as equal to null.
			UnityEngine.Object obj = (UnityEngine.Object)ToLua.ToObject(L, 1);
			UnityEngine.Object obj2 = (UnityEngine.Object)ToLua.ToObject(L, 2);
			bool b = obj == obj2;
			LuaDLL.lua_pushboolean(L, b);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_ProtoBufferTemp(IntPtr L)
	{
		try
		{
			// No instance is read from the stack, so Lua gets the same static value whichever
			// instance or class table it indexes.
			ToLua.Push(L, KpNetworkManager.ProtoBufferTemp);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
    
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_HandleError(IntPtr L)
	{
		// obj is declared outside the try so the catch can pass it on; when slot 1 held nil, the
		// Lua error reports indexing HandleError on a nil value instead of a bare null-reference
		// message.
		object obj = null;
		try
		{
			obj = ToLua.ToObject(L, 1);
			KpNetworkManager kpNetworkManager = (KpNetworkManager)obj;
			IHandleNetError handleError = kpNetworkManager.HandleError;
			ToLua.PushObject(L, handleError);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index HandleError on a nil value");
		}
	}
    
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_ProtoBufferTemp(IntPtr L)
	{
		try
		{
			// In an assignment the new value sits in slot 2, slot 1 being the object assigned on;
			// the bytes are wrapped in a new LuaByteBuffer before being stored in the static
			// field.
			LuaByteBuffer luaByteBuffer = new LuaByteBuffer(ToLua.CheckByteBuffer(L, 2));
			KpNetworkManager.ProtoBufferTemp = luaByteBuffer;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
    
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_HandleError(IntPtr L)
	{
		object obj = null;
		try
		{
			obj = ToLua.ToObject(L, 1);
			KpNetworkManager kpNetworkManager = (KpNetworkManager)obj;
			// The assigned value is type-checked, unlike self, so assigning something that is not
			// an IHandleNetError raises a Lua error.
			IHandleNetError handleError = (IHandleNetError)ToLua.CheckObject<IHandleNetError>(L, 2);
			kpNetworkManager.HandleError = handleError;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index HandleError on a nil value");
		}
	}
}
