/// <summary>
/// Lets Lua scripts call Init on a ClawDragHelper component, compare two such objects, and read or
/// write six of its fields. Register declares the class, with MonoBehaviour as its base, on a
/// LuaState and binds each Lua-visible name to one static callback here. Each callback reads its
/// arguments from the Lua stack at L, works on the C# object, pushes any result and returns how
/// many values it pushed. Register must run before scripts use these names. No callback keeps state
/// between calls, and any exception is passed to toluaL_exception, whose return value the callback
/// returns.
/// </summary>
public class ClawDragHelperWrap {
	public ClawDragHelperWrap()
	{
	}

	public static void Register(LuaInterface.LuaState L)
	{
		// Every RegFunction and RegVar call must sit between BeginClass and EndClass, because they
		// add to the class that BeginClass opened.
		L.BeginClass(typeof(ClawDragHelper), typeof(UnityEngine.MonoBehaviour), null);
		L.RegFunction("Init", Init);
		// Binding "__eq" makes Lua's == operator on two of these objects run op_Equality instead
		// of comparing references.
		L.RegFunction("__eq", op_Equality);
		L.RegFunction("__tostring", LuaInterface.ToLua.op_ToString);
		// Each RegVar pairs a getter and a setter, so Lua can both read and assign the field
		// through the same name.
		L.RegVar("_startYAnchor", get__startYAnchor, set__startYAnchor);
		L.RegVar("_endYAnchor", get__endYAnchor, set__endYAnchor);
		L.RegVar("_startPosition", get__startPosition, set__startPosition);
		L.RegVar("_endPosition", get__endPosition, set__endPosition);
		L.RegVar("clawUpSprite", get_clawUpSprite, set_clawUpSprite);
		L.RegVar("clawDownSprite", get_clawDownSprite, set_clawDownSprite);
		L.EndClass();
	}

	/// <summary>
	/// This attribute marks the method as a native callback of the LuaCSFunction type; every
	/// callback in this class carries it.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int Init(System.IntPtr L)
	{
		try
		{
			// Seven values are required because Lua calls this with colon syntax: the object at
			// index 1 and the six numbers at indexes 2 to 7.
			LuaInterface.ToLua.CheckArgsCount(L, 7);
			var obj = (ClawDragHelper)LuaInterface.ToLua.CheckObject<ClawDragHelper>(L, 1);
			// luaL_checknumber raises an error for a non-number argument, and the double it
			// returns is narrowed to float, so a value such as 0.1 keeps only float precision.
			var arg0 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			var arg1 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 3);
			var arg2 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 4);
			var arg3 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 5);
			var arg4 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 6);
			var arg5 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 7);
			obj.Init(arg0, arg1, arg2, arg3, arg4, arg5);
			// Init returns nothing to Lua, so zero results are reported.
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int op_Equality(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			// ToObject is used instead of CheckObject, so either side may be nil; the comparison
			// then uses UnityEngine.Object's == operator.
			UnityEngine.Object arg0 = (UnityEngine.Object)LuaInterface.ToLua.ToObject(L, 1);
			UnityEngine.Object arg1 = (UnityEngine.Object)LuaInterface.ToLua.ToObject(L, 2);
			bool o = arg0 == arg1;
			LuaInterface.LuaDLL.lua_pushboolean(L, o);
			// One result, the boolean, was pushed.
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get__startYAnchor(System.IntPtr L)
	{
		// o is declared outside the try block so the catch block can pass whatever was read,
		// possibly null, to toluaL_exception along with the nil-index message.
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			// If index 1 holds an object of another type, this cast throws and the catch block
			// handles the failure.
			ClawDragHelper obj = (ClawDragHelper)o;
			float ret = obj._startYAnchor;
			LuaInterface.LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index _startYAnchor on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get__endYAnchor(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			ClawDragHelper obj = (ClawDragHelper)o;
			float ret = obj._endYAnchor;
			LuaInterface.LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index _endYAnchor on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get__startPosition(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			ClawDragHelper obj = (ClawDragHelper)o;
			// Vector2 is a struct, so ret is a copy of the field; changing the component's
			// position needs the matching setter.
			UnityEngine.Vector2 ret = obj._startPosition;
			LuaInterface.ToLua.Push(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index _startPosition on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get__endPosition(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			ClawDragHelper obj = (ClawDragHelper)o;
			UnityEngine.Vector2 ret = obj._endPosition;
			LuaInterface.ToLua.Push(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index _endPosition on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_clawUpSprite(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			ClawDragHelper obj = (ClawDragHelper)o;
			UnityEngine.Sprite ret = obj.clawUpSprite;
			// The Sprite reference is pushed as is; a null field is passed to PushSealed
			// unchanged.
			LuaInterface.ToLua.PushSealed(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index clawUpSprite on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_clawDownSprite(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			ClawDragHelper obj = (ClawDragHelper)o;
			UnityEngine.Sprite ret = obj.clawDownSprite;
			LuaInterface.ToLua.PushSealed(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index clawDownSprite on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int set__startYAnchor(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			ClawDragHelper obj = (ClawDragHelper)o;
			// The new value comes from index 2, after the object at index 1; a non-number there
			// raises an error before the field is touched.
			float arg0 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			obj._startYAnchor = arg0;
			// A setter leaves nothing on the stack, so it returns zero.
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index _startYAnchor on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int set__endYAnchor(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			ClawDragHelper obj = (ClawDragHelper)o;
			float arg0 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			obj._endYAnchor = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index _endYAnchor on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int set__startPosition(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			ClawDragHelper obj = (ClawDragHelper)o;
			// ToVector2 turns the Lua value at index 2 into a Vector2 before it is assigned.
			UnityEngine.Vector2 arg0 = LuaInterface.ToLua.ToVector2(L, 2);
			obj._startPosition = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index _startPosition on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int set__endPosition(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			ClawDragHelper obj = (ClawDragHelper)o;
			UnityEngine.Vector2 arg0 = LuaInterface.ToLua.ToVector2(L, 2);
			// Both components of the stored Vector2 are replaced together, because the whole
			// struct is assigned.
			obj._endPosition = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index _endPosition on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int set_clawUpSprite(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			ClawDragHelper obj = (ClawDragHelper)o;
			// CheckObject with an explicit type rejects an argument at index 2 that is not a
			// Sprite, so only a Sprite value reaches the field.
			UnityEngine.Sprite arg0 = (UnityEngine.Sprite)LuaInterface.ToLua.CheckObject(L, 2, typeof(UnityEngine.Sprite));
			obj.clawUpSprite = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index clawUpSprite on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int set_clawDownSprite(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			ClawDragHelper obj = (ClawDragHelper)o;
			// The down sprite is checked the same way as the up sprite before it is stored.
			UnityEngine.Sprite arg0 = (UnityEngine.Sprite)LuaInterface.ToLua.CheckObject(L, 2, typeof(UnityEngine.Sprite));
			obj.clawDownSprite = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index clawDownSprite on a nil value");
		}
	}
}
