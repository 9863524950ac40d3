/*
 * Session values for one player that UpdateCommonData copies into request headers; the static
 * members are shared by every instance. Version is read once from the "info" text asset and
 * cached, and ResourceVersion is derived from it.
 */
using System;
using UnityEngine;

public class NDataGamePackage : NDataPackage
{
	//roomId
	public string RoomID { get; set; }
	//userId
	public int UserID{ get; set; }
	//prepareScene
	public string Sign{ get; set; }
	//服务器连接IP地址  "127.0.0.1";
	public string GameAddress
	{
		get{ return m_gameAddress; }
		set{ m_gameAddress = value; }
	}
	string m_gameAddress = string.Empty;
	
	//服务器连接IP端口  9933;
	public int GamePort
	{
		get{ return m_gamePort; }
		set{ m_gamePort = value; }
	}
	int m_gamePort;

	//大区ID
	public int ZoneID
	{
		// Backed by a static field, so every instance shares one zone id.
		get {return m_zoneId;}
		set {m_zoneId = value;}
	}
	string m_zoneName = string.Empty;
	public string ZoneName
	{
		get {return m_zoneName;}
		set {m_zoneName = value;}
	}

	//hellgateid EnterHellGate的content，string
	public string BattleId{ get; set; }
	//用户创角成功时间
	public int RoleCreateTimstamp { get; set; }

	public string CID
	{
		get{return m_cId;}
		set{m_cId = value;}
	}
	string m_cId = string.Empty;
	//玩家IP
	public string MyIp
	{
		get{return m_ip;}
		set{m_ip = value;}
	}
	string m_ip = string.Empty;

	public string UserToken{ get; set; }

	//默认头信息
	public static string LinkData
	{
		get{ return m_linkData; }
		set{ m_linkData = value; }
	}
	
	//游戏APK版本信息
	public static string Version
	{
		get
		{
			// An empty value means not yet loaded, so the asset is read on first use.
			if(string.IsNullOrEmpty(m_version))
			{
				m_version = Resources.Load("info",typeof(TextAsset)).ToString();
			}
			return m_version;
		}
	}
	
	//游戏资源版本
	public static int ResourceVersion
	{
		get
		{
			if(m_resourceVersion == 0)
			{
					// Takes the last dot-separated piece, so "1.2.37" gives 37; because 0 marks a
					// value not yet computed, a version ending in ".0" is parsed again on every
					// read.
					var versions = Version.Split('.');
					m_resourceVersion = Convert.ToInt32(versions[versions.Length - 1]);
			}
			return m_resourceVersion;
		}
	}
	
	//服务器列表数据
	public static string ServerListData
	{
		get{ return m_serverListData; }
		set{ m_serverListData = value; }
	}

	//备注：静态成员
	static string m_version = string.Empty;
	static int m_resourceVersion = 0;
	static int m_zoneId = 0;
	static string m_linkData = string.Empty;
	static string m_serverListData;
}
