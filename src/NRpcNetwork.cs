/*
 * Runs an RPC client over one TCP socket, polled from a per-frame Update that accumulates clamped
 * time, reads incoming frames, then pushes queued requests out. Each request goes on the wire as a
 * run of frames, each a varint holding length plus one followed by its bytes; a single zero byte
 * ends the message. Requests queue under a lock and are sent one at a time; the in-flight one
 * stays in NSending until a non-push reply arrives, it times out, or it was a push-type request
 * that finished writing. Disconnects rewind the in-flight request so it is resent whole after a
 * half-second reconnect delay. Replies and server pushes reach callers through DelegateRPC and
 * DelegatePushRPC.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Net;
using System.Net.Sockets;
using System.IO;
using System.Collections.Generic;
using LuaInterface;
using com.norbelio.common.proto;
using Google.ProtocolBuffers;



public class NRpcNetwork
{
	#region internal class
	/// <summary>
	/// Client-wide flags in m_state; Stop and TimeOut halt both sending and socket polling in
	/// Update.
	/// </summary>
	[System.Flags]
	private enum EState
	{
		SocketClose = 0x1,
		UpdateUserInfo = 0x2,
		Stop = 0x4,
		TimeOut = 0x8,
	}
	/// <summary>
	/// One queued call: args starts as the header bytes then payloads, and SendRequests replaces it
	/// with the framed form where size and data buffers alternate.
	/// </summary>
	public class NRpcRequest
	{
		#region member
		public NRpcParams     args = new NRpcParams();
		public double         timeout;
		public double 		  requestTimeout;
		public DelegateRPC    callback;
		int                   m_state;
		#endregion

		[System.Flags]
		public enum EState
		{
			Header = 0x1,
			PushType = 0x2,
		}

		#region method
		public NRpcRequest()
		{

		}

		public bool IsState(EState state)
		{
			return (m_state & (int)state) != 0;
		}
		
		public void SetState(EState state)
		{
			m_state |= (int)state;
		}
		
		public void ClearState(EState state)
		{
			m_state &= ~((int)state);
		}

		/// <summary>
		/// Shares args rather than copying its buffers, so both requests see later changes to the
		/// list.
		/// </summary>
		public void Clone(NRpcRequest request)
		{
			args = request.args;
			timeout = request.timeout;
			requestTimeout = request.requestTimeout;
			callback = request.callback;
			m_state = request.m_state;
		}

		/// <summary>
		/// Only valid once args is framed: index 0 is the header's size varint and index 1 the
		/// header. It re-parses the header, adds the user info, swaps both entries for the rebuilt
		/// header and its new size, and marks Header so a request is rewritten at most once.
		/// </summary>
		public void CheckHeader(MessageHeaderInfo headInfo)
		{
			if(!IsState(EState.Header)){

				MessageHeaderRequest.Builder headRequest = MessageHeaderRequest.ParseFrom(args[1]).ToBuilder();
				headRequest.SetUserInfo(headInfo);
				SetState(EState.Header);

				//head size
				args.RemoveAt(0);
				// head request
				args.RemoveAt(0);
				byte[] requestByte = headRequest.Build().ToByteArray();
				args.Insert(0, requestByte);
				args.Insert(0, SizeToVarint32(requestByte));
			}
		}

		
		
		#endregion
	}
	/// <summary>
	/// Tracks the in-flight request and the write position inside its framed args, as a buffer
	/// index plus a byte offset within that buffer.
	/// </summary>
	private class NSending
	{
		private NRpcRequest m_sendingRequest = null;
		
		private int m_sendingBufferId = 0;
		private int m_sendingBufferOffset = 0;

		private NSending(){
		}

		static public NSending CreateInstance()
		{
			return new NSending();
		}

		#region member properties

		public NRpcRequest SendingRequest{
			get{
				return m_sendingRequest;
			}
		}

		public int SendingBufferId{
			get{
				return m_sendingBufferId;
			}
			set{
				m_sendingBufferId = value;
			}
		}

		public int SendingBufferOffset{
			get{
				return m_sendingBufferOffset;
			}
			set{
				m_sendingBufferOffset = value;
			}
		}


		#endregion

		#region sending methods

		public void CheckHeader(MessageHeaderInfo headInfo)
		{
			if(m_sendingRequest != null){
				m_sendingRequest.CheckHeader(headInfo);
			}
		}

		/// <summary>
		/// True once the in-flight request's deadline, an absolute _totalTime value, has passed.
		/// </summary>
		public bool CheckTimeOut(double totalTime)
		{
			if(m_sendingRequest != null && m_sendingRequest.timeout < totalTime)
				return true;

			return false;
		}

		/// <summary>
		/// Rewinding to buffer 0 makes SendRequests write the whole request again; the deadline is
		/// left unchanged.
		/// </summary>
		public void ResendToServer( double totalTime)
		{
			Debugger.LogWarning("resend msg to server" );
			ResetSending();
		}

		/// <summary>
		/// Takes a request and starts writing it from its first byte.
		/// </summary>
		public void InitSending(NRpcRequest request)
		{
			m_sendingRequest = request;
			m_sendingBufferId = m_sendingBufferOffset = 0;
		}
		/// <summary>
		/// Pushes the deadline out by one full requestTimeout from now, used when resuming after a
		/// timeout.
		/// </summary>
		public void ReSending(double totalTime)
		{
			if(m_sendingRequest != null)
			{
				m_sendingRequest.timeout = m_sendingRequest.requestTimeout + totalTime;
			}
		}
		public void ResetSending()
		{
			m_sendingBufferId = 0;
			m_sendingBufferOffset = 0;
		}

		public void ClearSending()
		{
			m_sendingRequest = null;
			ResetSending();
		}
		
		public bool IsSending{
			get{
				if(m_sendingRequest != null) return true;
				return false;
			}
		}

		/// <summary>
		/// Reads m_sendingRequest without a null check, so callers test IsSending first.
		/// </summary>
		public bool Empty{
			get{
				if(m_sendingBufferId >= m_sendingRequest.args.Count) return true;
				return false;
			}
		}
		
		public byte[] BufferData{
			get{
				return m_sendingRequest.args[m_sendingBufferId];
			}
		}

		public void NextBuffer()
		{
			m_sendingBufferId++;
			m_sendingBufferOffset = 0;
		}

		#endregion
	};
	#endregion

	#region member properties
	public NRpcNetwork(string host, int port)
	{
		_host = host;
		_port = port;
	}

	public void InitPushCallBack( DelegatePushRPC rpc){
		m_pushHandler = rpc;
	}

	/// <summary>
	/// The info is attached to the next request built by RequestRpc, then the flag clears.
	/// </summary>
	public void UpdateUserInfo(MessageHeaderInfo userInfo)
	{
		SetState(EState.UpdateUserInfo);
		_userHeadInfo = userInfo;
	}
	#endregion

	#region state methods
	bool IsState(EState state){ return (m_state & (int)state) != 0;}
	 void SetState(EState state){ m_state |= (int)state;}
	 void ClearState(EState state){ m_state &= ~((int)state); }
	/// <summary>
	/// Starts closed, so the first request sent gets _userHeadInfo merged into its header unless it
	/// already carried user info.
	/// </summary>
	int m_state = (int)EState.SocketClose;

	#endregion

	#region request methods
	/// <summary>
	/// Serializes each message to bytes and hands them to the list overload.
	/// </summary>
	public void RequestRpc(string name, double request_timeout, DelegateRPC callback, bool ispush_message, params IMessageLite[] args)
	{
		List<byte[]> list = new List<byte[]>();
		foreach(IMessageLite iMessageLite in args){
			list.Add(iMessageLite.ToByteArray());
		}

		RequestRpc( name, request_timeout, callback, ispush_message, list );

	}
	/// <summary>
	/// Builds the header with the call name and a fresh GUID token, then appends payloads. Payloads
	/// are encrypted when NRpcParams.mode is 2 or 4, except for HeartBeat and FinishPush, which
	/// always go as plain bytes.
	/// </summary>
	public void RequestRpc(string name, double request_timeout, DelegateRPC callback, bool ispush_message,List<byte[]> args)
	{
		var builder = MessageHeaderRequest.CreateBuilder();
		builder.SetName(name);
		
		if(IsState(EState.UpdateUserInfo))
		{
			builder.SetUserInfo(_userHeadInfo);
			ClearState(EState.UpdateUserInfo);
		}
		builder.SetRequestToken(Guid.NewGuid().ToString());
		
		NRpcRequest request = new NRpcRequest();
		// A header that already holds user info must not be rewritten later by CheckHeader.
		if(builder.HasUserInfo) {
			request.SetState(NRpcRequest.EState.Header);
		}

		request.requestTimeout = request_timeout;

		if(ispush_message) {
			request.SetState(NRpcRequest.EState.PushType);
		}

		request.callback = callback;
		request.args.Add(builder.Build().ToByteArray());

		for(int i = 0; i < args.Count; ++i)
		{
			if(name != "HeartBeat" && name != "FinishPush") {
				if(NRpcParams.mode == 2 || NRpcParams.mode == 4) {
					byte[] buffer = NRpcParams.Encrypt(args[i]);
					request.args.Add(buffer);
				} else {
					request.args.Add(args[i]);
				}
			} else {
				request.args.Add(args[i]);
			}
		}
		
		// Locks the same object Update holds, so enqueueing from another thread cannot interleave
		// with SendRequests dequeuing.
		lock(this){
			_requestQueue.Enqueue(request);
		}


	}
	#endregion

	#region receive methods
	/// <summary>
	/// Puts the client back to a reconnectable state: the in-flight request keeps its place but
	/// restarts from byte 0, the next connect waits 0.5 s, partial receive state is dropped, and
	/// listeners get the local close push.
	/// </summary>
	public void OnDisconnected()
	{
		SetState(EState.SocketClose);
		// The header is rewritten before the rewind so the resent request carries current user
		// info.
		m_sending.CheckHeader(_userHeadInfo);
		m_sending.ResetSending();

		_connectingArgs = null;
		_connectRetryTime = _totalTime + 0.5;
		SetState(EState.UpdateUserInfo);
		
		_receiveBuff = null;
		_receiveBuffPos = 0;
		_receiveBuffSize = 0;
		_receiveHeadShift = 0;
		_receiveHeadSize = 0;
		_receivePacket.Clear();
		
		try{
			if(_socket != null){
				_socket.Close();
			}
		}catch(Exception e){ 
			Debugger.LogError("<Net>OnDisconnected Net: Failed to close socket : {0}, {1}", e.Message, e.StackTrace );  
		}finally{
			_socket = null;
		}

		Debugger.Log("<Net>Net: connection closed.");
		
		ResponsePush("#SocketCloseLocalPush", null);

	}
	
	/// <summary>
	/// A null packet is replaced by an empty one, and callback exceptions are logged rather than
	/// allowed to reach Update, where they would force a disconnect.
	/// </summary>
	protected void ResponseCallback(DelegateRPC callback, int error, NRpcParams packet)
	{
		if(packet == null)
		{
			Debugger.LogWarning("<Net>ResponseCallback Net:packet is null");
			packet = new NRpcParams();
		}
		if(callback != null) {
			try {
				callback(error, packet);

			}catch(Exception e) {
				Debugger.LogError("<Net>ResponseCallback Net: exception caught in callback: {0}, trace : {1}", e.Message, e.StackTrace );
			}
		}
	}
	
	/// <summary>
	/// Names starting with "#" are pushes, either from the server or raised locally for socket
	/// close and reconnect.
	/// </summary>
	protected void ResponsePush(string name, NRpcParams packet)
	{
		if(name!="#HeartBeat")
		{
			Debugger.LogWarning("<net>push {0} message received", name );
		}
		
		if(packet == null){
			packet = new NRpcParams();
		}
		
		if(m_pushHandler != null){
			try {
				
				m_pushHandler(name, packet);

			} catch(Exception e) {
				Debugger.LogError("<Net>ResponsePush Net: exception caught in callback: {0}, trace : {1}", e.Message, e.StackTrace );  
			}
		}
	}
	/// <summary>
	/// packet[0] is the response header; the rest are payloads, decrypted when mode is 3 or 4. A
	/// parse or decrypt failure gives retcode -2 with a null packet, which still completes the
	/// in-flight request.
	/// </summary>
	protected void OnPackedReceived(NRpcParams packet)
	{
		int retcode = -1;
		MessageHeaderResponse header = null;
		try{
			header = MessageHeaderResponse.ParseFrom(packet[0]);
			if(header != null){
				retcode = header.Error; //(error)
				packet.RemoveAt(0);
				if(NRpcParams.mode == 3 || NRpcParams.mode == 4) {
					//复杂取出其他包并解密
					for(int i = 0; i < packet.Count; i++) {
						packet[i] = NRpcParams.Decrypt(packet[i]);
						//这种情况不常见，出错基本是解密错误
						if(packet[i] == null) {
							throw new Exception("Decrypt error!");
						}
					}
				}
			}
		} catch(Exception e){
			packet = null;
			retcode = -2;
			Debugger.LogError("<Net>Net: exception while paring net header: " + e.Message );
		}
		
		// Any header name containing "#" is routed to the push handler and does not complete the
		// in-flight request.
		if(header != null && header.Name.Contains("#"))
		{
			ResponsePush(header.Name, packet);
		}else if(retcode == 300) //服务器版本号不一致 返回协议300
		{
			// The request is rewound and sent again; it stays in flight and keeps its original
			// deadline.
			m_sending.ResendToServer(_totalTime);
		}else{ //处理返回协议
			if(m_sending.IsSending)
			{
				NRpcRequest request = m_sending.SendingRequest;
				m_sending.ClearSending();

				ResponseCallback(request.callback, retcode, packet);
			}
			else
			{
				Debugger.LogError("<Net>OnPackedReceived pack not impl ...");
			}
		}
	}

	/// <summary>
	/// A small state machine: with no body buffer it reads the varint one byte at a time; once the
	/// varint ends it reads the body. Reaching the socket's Available count stops it, and the
	/// partial state carries over to the next Update.
	/// </summary>
	void OnDataReceived()
	{
		ClearState(EState.SocketClose);
		
		byte[]       auxBuff = new byte[1];

		while (_socket != null && _socket.Available > 0)
		{
			int avail = _socket.Available;
			if (_receiveBuff == null)
			{
				int read = _socket.Receive(auxBuff, 1, SocketFlags.None);
				if(read != 1)
					return;
				
				byte b = auxBuff[0];
				
				// At shift 28 only the low three bits fit in a 31-bit int, so any higher payload
				// bit is rejected.
				if(_receiveHeadShift == 28 && (b & 0x7F) > 0x07)
					throw new System.Exception("size greater than 31 bits.");
				
				_receiveHeadSize |= (b & 0x7F) << _receiveHeadShift;
				
				if((b & 0x80) != 0) {
					_receiveHeadShift += 7;
					if(_receiveHeadShift > 32)
						throw new System.Exception("size greater than 32 bits.");
				} else {
					// A zero varint is the end-of-message marker, so the collected frames go to
					// OnPackedReceived as one packet.
					if(_receiveHeadSize == 0) 
					{
						_receiveHeadSize = 0;
						_receiveHeadShift = 0;
						OnPackedReceived(_receivePacket);
						_receivePacket.Clear();
					}
					else
					{
						// The sender wrote length plus one, so a value of 1 means an empty frame,
						// added directly without a body read.
						int recvBuffSize = _receiveHeadSize - 1;

						_receiveHeadSize = 0;
						_receiveHeadShift = 0;
						
						_receiveBuffPos = 0;
						
						if(recvBuffSize > 0)
						{
							_receiveBuffSize = recvBuffSize;
							// Starts no larger than the bytes already waiting, at least 1, so a
							// large declared size is not allocated up front.
							_receiveBuff = new byte[Math.Min(recvBuffSize, Math.Max(_socket.Available, 1))];
						}
						else
						{
							_receivePacket.Add(new byte[0]);
						}

					}
				}
			}
			else
			{
				if(_receiveBuffPos >= _receiveBuff.Length)
				{
					// Grows by doubling or to fit what is waiting, whichever is larger, capped at
					// the declared size. Example: size 1000, length 64 at position 64, 500
					// available gives max(128, 564) = 564.
					long grow = Math.Max(_receiveBuff.Length * 2L, (long)_receiveBuffPos + avail);
					Array.Resize(ref _receiveBuff, (int)Math.Min(_receiveBuffSize, grow));
				}
				int read = _receiveBuff.Length - _receiveBuffPos;
				if(read > avail){ 
					read = avail; 
				}
				int ret = _socket.Receive(_receiveBuff, _receiveBuffPos, read, SocketFlags.None);
				_receiveBuffPos += ret;
				
				// The full frame is stored and the buffer reset to null, so the next byte read is
				// a new varint.
				if(_receiveBuffPos >= _receiveBuffSize)
				{
					_receivePacket.Add(_receiveBuff);

					_receiveBuff = null;
				}
				
			}
		}
	}
	#endregion

	#region sending requests
	/// <summary>
	/// Returns true only when the socket is connected; while the retry delay is running or an async
	/// connect is pending it returns false and the caller stops sending.
	/// </summary>
	private bool CheckConnection()
	{
		if(_totalTime < _connectRetryTime) {
			return false;
		}
		
		if(_socket == null) {
			try {
				// Only the first resolved address is tried.
				IPAddress []ipAddress = Dns.GetHostAddresses(_host);

				if(ipAddress.Length == 0) {
					Debugger.LogError("<Net>CheckConnection Rpc : Failed to connect, could not get IP address of server {0}", _host);
					_connectRetryTime = _totalTime+0.5;
					return false;
				}
				
				_connectingArgs = new SocketAsyncEventArgs();
				_connectingArgs.RemoteEndPoint = new IPEndPoint(ipAddress[0], _port);
				
				_connectingArgs.Completed += OnConnectAsyncCompleted;
				
				_socket = new Socket(ipAddress[0].AddressFamily, SocketType.Stream, ProtocolType.Tcp  );
				
				// A connect that completes at once raises no Completed event, so it is handled here.
				if(!_socket.ConnectAsync(_connectingArgs)) {
					OnConnectAsyncCompleted(_socket, _connectingArgs);
				}
				
			} catch(System.Exception e) {
				Debugger.LogError("<Net>CheckConnection Rpc: Failed to connect to server : {0}, trace : {1}", e.Message, e.StackTrace );
				_connectingArgs = null;
				return false;
			}
		}

		if(_socket.Connected) {
			// A non-null _connectingArgs marks the first check after connecting, when the socket
			// is switched to non-blocking.
			if(_connectingArgs != null) {
				_connectingArgs = null;
				_socket.Blocking = false;
			}
			return true;
		}
		
		return false;
	}
	
	/// <summary>
	/// May be raised off the Update thread, so it only sets a flag that Update turns into a
	/// reconnect push.
	/// </summary>
	void OnConnectAsyncCompleted(object sender, SocketAsyncEventArgs e)
	{
		if(e.SocketError == SocketError.Success) {
			_connectionCompleted = true;
		}
	}
	
	/// <summary>
	/// Writes data.Length + 1 as a base-128 varint, low seven bits first with the high bit marking
	/// more bytes. Example: 199 bytes gives 200, written as 0xC8 then 0x01.
	/// </summary>
	private static byte[] SizeToVarint32(byte[] data)
	{

		System.IO.MemoryStream ret = new System.IO.MemoryStream(5);
		uint size = (uint)data.Length + 1;
		
		for(; size > 0x7F; size >>= 7) {
			ret.WriteByte((byte)((size & 0x7F) | 0x80));
		}
		
		ret.WriteByte((byte)(size));

		return ret.ToArray();
	}
	
	/// <summary>
	/// Starts the next queued request if none is in flight, framing its args and setting its
	/// deadline, then writes as much as the socket accepts without blocking.
	/// </summary>
	void SendRequests()
	{	

		if(IsState(EState.Stop)||IsState(EState.TimeOut)) {
			return;
		}

		if(!m_sending.IsSending)
		{
			if(_requestQueue.Count == 0) {
				return;
			}
			m_sending.InitSending(_requestQueue.Dequeue());

			NRpcRequest sendingRequest = m_sending.SendingRequest;

			sendingRequest.timeout = _totalTime + sendingRequest.requestTimeout;

			NRpcParams list = new NRpcParams();
			foreach (var item in sendingRequest.args) {
				list.Add(SizeToVarint32(item));
				list.Add(item);
			}
			// One zero byte: the varint 0 that tells the receiver the message is complete.
			list.Add(new byte[1]);

			sendingRequest.args = list;

			// After a close, even a newly started request needs the stored user info in its
			// header, since the server may have lost it.
			if(IsState(EState.SocketClose)){
				m_sending.CheckHeader(_userHeadInfo);
			}
			
		}

		while (m_sending.IsSending && !m_sending.Empty) 
		{

			if(!CheckConnection()){ 
				break;
			}
			
			if(!_socket.Poll(0, SelectMode.SelectWrite))
			{
				break;
			}
			
			byte[] requestData = m_sending.BufferData;
			
			if(requestData.Length > 0)
			{
				int ret = _socket.Send(requestData, m_sending.SendingBufferOffset, requestData.Length - m_sending.SendingBufferOffset, SocketFlags.None);
				
				if(ret <= 0) {
					//socket send none
					break;
				}
				
				m_sending.SendingBufferOffset += ret;
			}
			
			if(m_sending.SendingBufferOffset >= requestData.Length){
				m_sending.NextBuffer();
			}
		}
        // Push-type requests expect no reply, so they are released once every buffer has been
        // written.
        if (m_sending.IsSending && m_sending.Empty && m_sending.SendingRequest.IsState(NRpcRequest.EState.PushType))
		{
			m_sending.ClearSending();
		}
		
		// On timeout the caller gets error -4 and the socket is dropped; TimeOut then blocks
		// Update until RenewRpc or Open clears it.
		if(m_sending.IsSending && m_sending.CheckTimeOut(_totalTime)){
			NRpcRequest notSendingRequest = m_sending.SendingRequest;
			SetState(EState.TimeOut); 
			ResponseCallback(notSendingRequest.callback, -4, null);

			OnDisconnected();
		}
	}
	#endregion

	#region update methods
	
	/// <summary>
	/// Runs the reconnect push first, even while stopped or timed out, so listeners hear about the
	/// completed connect.
	/// </summary>
	public void Update(double deltaTime = 0.017)
	{
		if(_connectionCompleted){
			ResponsePush("#SocketReconnectPush", null);
			_connectionCompleted = false;
		}

		if(IsState(EState.Stop)||IsState(EState.TimeOut)) {
			return;
		}

		lock(this) {
			// Caps each step at 0.1 s so a long frame stall does not use up request timeouts or
			// the retry delay all at once.
			if(deltaTime > 0.1){ 
				deltaTime = 0.1;
			}

			_totalTime += deltaTime;

			try {
				if(_socket != null) {
					if(_socket.Poll(0, SelectMode.SelectError)) {
						if(_connectingArgs != null) {
							Debugger.LogWarning("<Net>Rpc : Failed to connect to server : {0}.", _connectingArgs.SocketError);				
						}
						OnDisconnected();
					} else if(_socket.Poll(0, SelectMode.SelectRead)) {
						if(_socket.Available > 0) {
							OnDataReceived();
						} else {
							OnDisconnected();
						}
					}
				}
				SendRequests();
			} catch(System.Exception e) {
				// Any socket or parsing error here resets the connection through OnDisconnected.
				Debugger.LogError("<Net>Update Rpc: exception caught : {0}", e.Message);
				OnDisconnected();
			}
		}
	}

	public void ClearRequestQueue()
	{
		lock(this) {
			_requestQueue.Clear();
		}
	}
	#endregion
	
	/// <summary>
	/// Lets Update run again after Close or a timeout; a timed-out request keeps its old deadline
	/// here, unlike RenewRpc.
	/// </summary>
	public void Open()
	{
		if(IsState(EState.Stop))
		{
			ClearState(EState.Stop);
		}

		if(IsState(EState.TimeOut))
		{
			ClearState(EState.TimeOut);
		}

	}

	/// <summary>
	/// Drops the socket, all queued requests and the in-flight request, then blocks Update until
	/// Open.
	/// </summary>
	public void Close()
	{
		if(_socket != null){
			OnDisconnected();
		}

		ClearRequestQueue();
		
		if(m_sending != null)
			m_sending.ClearSending();

		SetState(EState.Stop);
	}

	public bool IsConnected()
	{
		return _socket != null&&_socket.Connected;
	}

	/// <summary>
	/// Resumes after a timeout with a fresh deadline for the same in-flight request, which
	/// OnDisconnected already rewound to resend.
	/// </summary>
	public void RenewRpc()
	{
		if(IsState(EState.TimeOut))
		{
			m_sending.ReSending(_totalTime);
			ClearState(EState.TimeOut);
		}

	}

	public bool IsNetSending()
	{
		return m_sending.IsSending||_requestQueue.Count > 0;
	}
	
	public void Destory()
	{
		Close();
		m_pushHandler = null;
		m_sending = null;
	}
	#region member variables

	private Socket              _socket = null;
	
	private string              _host;
	private int                 _port;
	
	private Queue<NRpcRequest>  _requestQueue = new Queue<NRpcRequest>();
	private NSending            m_sending = NSending.CreateInstance();
	
	private SocketAsyncEventArgs	_connectingArgs = null;
	
	private double                  _connectRetryTime = 0;
	

	/// <summary>
	/// Receive state kept across Update calls: the varint value and shift being decoded, the body
	/// buffer with its fill position and declared size, and the frames collected for the current
	/// message.
	/// </summary>
	private int                 _receiveHeadSize = 0;
	private int                 _receiveHeadShift = 0;
	private byte[]              _receiveBuff = null;
	private int                 _receiveBuffPos = 0;
	private int                 _receiveBuffSize = 0;
	private NRpcParams          _receivePacket = new NRpcParams();
	private MessageHeaderInfo 	_userHeadInfo = MessageHeaderInfo.DefaultInstance;


	/// <summary>
	/// Clock advanced only by Update; all deadlines and retry times are measured against it.
	/// </summary>
	private double              _totalTime;

	DelegatePushRPC 	m_pushHandler;

	bool 				_connectionCompleted = false;

	#endregion
}
