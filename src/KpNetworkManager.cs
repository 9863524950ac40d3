/*
 * Init must run first to install the error handler, and InitNet must run before anything that uses
 * m_net, which stays null until then; only Update checks for that. GamePackage holds the session
 * values that UpdateCommonData copies into the header, and ReInit reuses the URL that InitNet
 * kept. Replies reach Lua through SendLuaMessage's callback, and server pushes reach it through
 * the one function given to RegisterPush.
 */
using UnityEngine;
using LuaInterface;
using com.norbelio.common.proto;

/// <summary>
/// Lua's way to the server: runs one NRpcNetwork each frame, sends Lua's requests and hands replies
/// and pushes back to Lua functions.
/// </summary>
public class KpNetworkManager : Manager
{
	#region member
	/// <summary>
	/// Seconds; used by the SendLuaMessage overload without a timeout and by SendHeartBeat.
	/// </summary>
	const double DEFAULT_TIMEOUT = 10;

	public static LuaByteBuffer ProtoBufferTemp;

	public IHandleNetError HandleError;
	public NDataGamePackage GamePackage = new NDataGamePackage();

	private NRpcNetwork m_net;
	private string m_url;
	private LuaFunction m_pushFunc;
	#endregion

	#region method
	public void Init()
	{
		HandleError = new NNetErrorImpl();
	}

	public void ParseHostAndPort(string url, out string host, out int port)
	{
		int split = url.LastIndexOf(':');
		host = url.Substring(0, split);
		port = int.Parse(url.Substring(split + 1));
	}

	public void InitNet(string url)
	{
		string host;
		int port;
		ParseHostAndPort(url, out host, out port);
		m_url = url;
		m_net = new NRpcNetwork(host, port);
		m_net.InitPushCallBack(OnPush);
	}

	public void ReInit()
	{
		// The old network is destroyed before a new one is built from m_url, so this needs an
		// earlier InitNet.
		m_net.Destory();
		InitNet(m_url);
	}

	public void RegisterPush(LuaFunction func)
	{
		// Replaces any earlier function; null stops pushes from reaching Lua.
		m_pushFunc = func;
	}

	void OnPush(string name, NRpcParams packet)
	{
		if(m_pushFunc != null) {
			m_pushFunc.Call(name, FirstPart(packet));
		}
	}

	static LuaByteBuffer FirstPart(NRpcParams packet)
	{
		// Lua gets only the first part; an empty packet gives null.
		return packet.Count > 0 ? new LuaByteBuffer(packet[0]) : null;
	}

	public void UpdateCommonData()
	{
		var builder = MessageHeaderInfo.CreateBuilder();
		// A null or empty string is left unset.
		if(!string.IsNullOrEmpty(GamePackage.UserToken)) builder.SetUserToken(GamePackage.UserToken);
		if(!string.IsNullOrEmpty(NDataGamePackage.Version)) builder.SetVersion(NDataGamePackage.Version);
		if(!string.IsNullOrEmpty(GamePackage.MyIp)) builder.SetClientIp(GamePackage.MyIp);
		// Zone and user ids are ints, so they are always set, 0 included.
		builder.SetZoneId(GamePackage.ZoneID);
		if(!string.IsNullOrEmpty(GamePackage.CID)) builder.SetChannelId(GamePackage.CID);
		builder.SetUserId(GamePackage.UserID);
		if(!string.IsNullOrEmpty(GamePackage.RoomID)) builder.SetRoomId(GamePackage.RoomID);
		if(!string.IsNullOrEmpty(GamePackage.BattleId)) builder.SetBattleId(GamePackage.BattleId);
		if(!string.IsNullOrEmpty(GamePackage.Sign)) builder.SetSign(GamePackage.Sign);
		m_net.UpdateUserInfo(builder.Build());
	}

	public void ClearCommonData()
	{
		m_net.UpdateUserInfo(MessageHeaderInfo.DefaultInstance);
	}

	public void SendLuaMessage(string name, LuaFunction onResp, byte[] arg)
	{
		SendLuaMessage(name, DEFAULT_TIMEOUT, onResp, arg);
	}

	// The reply goes to HandleError first; onResp gets (code, bytes of the first part or nil) only
	// when HandleError did not handle the code.
	public void SendLuaMessage(string name, double timeoutSeconds, LuaFunction onResp, byte[] arg)
	{
		var args = new NRpcParams();
		args.Add(arg);
		// The lambda captures name and onResp, so each request keeps its own callback.
		m_net.RequestRpc(name, timeoutSeconds, (error, packet) => {
			if(HandleError != null && HandleError.HandleNetError(error, name, packet)) {
				return;
			}
			if(onResp != null) {
				onResp.Call(error, FirstPart(packet));
			}
		}, false, args);
	}

	public void SendHeartBeat()
	{
		m_net.RequestRpc("HeartBeat", DEFAULT_TIMEOUT, null, true, new NRpcParams());
	}

	public void ReworkSendMessage()
	{
		m_net.RenewRpc();
	}

	public void Open()
	{
		m_net.Open();
	}

	public void Close()
	{
		m_net.Close();
	}

	public bool IsSocketOnLine()
	{
		return m_net.IsConnected();
	}

	public bool IsNetSending()
	{
		return m_net.IsNetSending();
	}

	void Update()
	{
		// Skipped until InitNet creates the network; each frame's delta time drives it.
		if(m_net != null) {
			m_net.Update(Time.deltaTime);
		}
	}
	#endregion
}
