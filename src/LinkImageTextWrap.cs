/*
 * Exposes LinkImageText to Lua through tolua, registering it with Text as its base and binding two
 * methods and two fields to static callbacks. Each callback validates its Lua arguments, forwards
 * to the component and returns the number of values it pushed, turning exceptions into Lua errors.
 * funLoadSprite is static and shared by every instance, while onHrefClick belongs to one instance.
 */
using System;
using LuaInterface;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class LinkImageTextWrap
{
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(LinkImageText), typeof(Text), null);
		L.RegFunction("SetVerticesDirty", SetVerticesDirty);
		L.RegFunction("OnPointerClick", OnPointerClick);
		L.RegFunction("__eq", op_Equality);
		L.RegFunction("__tostring", ToLua.op_ToString);
		L.RegVar("funLoadSprite", get_funLoadSprite, set_funLoadSprite);
		L.RegVar("onHrefClick", get_onHrefClick, set_onHrefClick);
		L.EndClass();
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int SetVerticesDirty(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			LinkImageText linkImageText = (LinkImageText)ToLua.CheckObject<LinkImageText>(L, 1);
			linkImageText.SetVerticesDirty();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int OnPointerClick(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			LinkImageText linkImageText = (LinkImageText)ToLua.CheckObject<LinkImageText>(L, 1);
			// Lua must supply the PointerEventData itself, and the call runs the component's click
			// handling directly rather than through the event system.
			PointerEventData eventData = (PointerEventData)ToLua.CheckObject<PointerEventData>(L, 2);
			linkImageText.OnPointerClick(eventData);
			return 0;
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
	private static int get_funLoadSprite(IntPtr L)
	{
		try
		{
			// Static delegate: returned without reading an instance, so every LinkImageText shares
			// the same sprite loader.
			ToLua.Push(L, LinkImageText.funLoadSprite);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_onHrefClick(IntPtr L)
	{
		object obj = null;
		try
		{
			obj = ToLua.ToObject(L, 1);
			LinkImageText linkImageText = (LinkImageText)obj;
			LinkImageText.HrefClickEvent hrefClickEvent = linkImageText.onHrefClick;
			ToLua.PushObject(L, hrefClickEvent);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index onHrefClick on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_funLoadSprite(IntPtr L)
	{
		try
		{
			// CheckDelegate takes the Lua function in slot 2 and wraps it as a Func<string,
			// Sprite>, letting Lua code supply the loader that maps a string to a sprite.
			Func<string, UnityEngine.Sprite> funLoadSprite = (Func<string, UnityEngine.Sprite>)ToLua.CheckDelegate<Func<string, UnityEngine.Sprite>>(L, 2);
			LinkImageText.funLoadSprite = funLoadSprite;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_onHrefClick(IntPtr L)
	{
		// Held outside the try so a nil self produces the attempt to index onHrefClick on a nil
		// value error from the catch.
		object obj = null;
		try
		{
			obj = ToLua.ToObject(L, 1);
			LinkImageText linkImageText = (LinkImageText)obj;
			// The assigned value must already be a HrefClickEvent object rather than a bare Lua
			// function, and it replaces the whole event object instead of adding a listener.
			LinkImageText.HrefClickEvent onHrefClick = (LinkImageText.HrefClickEvent)ToLua.CheckObject<LinkImageText.HrefClickEvent>(L, 2);
			linkImageText.onHrefClick = onHrefClick;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index onHrefClick on a nil value");
		}
	}
}
