using System;
using LuaInterface;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Lua binding for LinkImageText. Members not registered here resolve through the Text base class
/// table.
/// </summary>
public class LinkImageTextWrap
{
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(LinkImageText), typeof(Text), null);
		L.RegFunction("SetVerticesDirty", new LuaCSFunction(LinkImageTextWrap.SetVerticesDirty));
		// Lets Lua forward a click by hand. Both the label and a PointerEventData are required.
		L.RegFunction("OnPointerClick", new LuaCSFunction(LinkImageTextWrap.OnPointerClick));
		L.RegFunction("__eq", new LuaCSFunction(LinkImageTextWrap.op_Equality));
		L.RegFunction("__tostring", new LuaCSFunction(ToLua.op_ToString));
		L.RegVar("funLoadSprite", new LuaCSFunction(LinkImageTextWrap.get_funLoadSprite), new LuaCSFunction(LinkImageTextWrap.set_funLoadSprite));
		L.RegVar("onHrefClick", new LuaCSFunction(LinkImageTextWrap.get_onHrefClick), new LuaCSFunction(LinkImageTextWrap.set_onHrefClick));
		L.EndClass();
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int SetVerticesDirty(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 1);
			LinkImageText linkImageText = (LinkImageText)ToLua.CheckObject<LinkImageText>(L, 1);
			((Graphic)linkImageText).SetVerticesDirty();
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int OnPointerClick(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 2);
			LinkImageText linkImageText = (LinkImageText)ToLua.CheckObject<LinkImageText>(L, 1);
			PointerEventData eventData = (PointerEventData)ToLua.CheckObject<PointerEventData>(L, 2);
			linkImageText.OnPointerClick(eventData);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e);
		}
		return result;
	}

	/// <summary>
	/// This is Unity equality, so a destroyed label compares equal to nil. A non-Unity argument
	/// fails the cast and becomes a Lua error.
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
	private static int get_funLoadSprite(IntPtr L)
	{
		int result;
		try
		{
			// funLoadSprite is static, so one loader is shared by every LinkImageText.
			ToLua.Push(L, LinkImageText.funLoadSprite);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_onHrefClick(IntPtr L)
	{
		// obj is declared outside the try so a nil label is reported with the nil-index message.
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			LinkImageText linkImageText = (LinkImageText)obj;
			LinkImageText.HrefClickEvent hrefClickEvent = linkImageText.onHrefClick;
			ToLua.PushObject(L, hrefClickEvent);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index onHrefClick on a nil value");
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_funLoadSprite(IntPtr L)
	{
		int result;
		try
		{
			// The value is read from index 2, and CheckDelegate converts the Lua function into the
			// delegate. Replacing it changes sprite loading for every instance.
			Func<string, UnityEngine.Sprite> funLoadSprite = (Func<string, UnityEngine.Sprite>)ToLua.CheckDelegate<Func<string, UnityEngine.Sprite>>(L, 2);
			LinkImageText.funLoadSprite = funLoadSprite;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_onHrefClick(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			LinkImageText linkImageText = (LinkImageText)obj;
			// CheckObject rejects anything that is not a HrefClickEvent before the field is
			// changed.
			LinkImageText.HrefClickEvent onHrefClick = (LinkImageText.HrefClickEvent)ToLua.CheckObject<LinkImageText.HrefClickEvent>(L, 2);
			linkImageText.onHrefClick = onHrefClick;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index onHrefClick on a nil value");
		}
		return result;
	}
}
