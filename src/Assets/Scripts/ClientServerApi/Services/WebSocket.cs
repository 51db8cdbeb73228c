/*
 * Bundles the string and boolean callbacks that API.SetWebSocketCallBack hands to the socket.
 */
using Kernel;
using Kernel.ServerCommunication;
using UnityEngine;

public class WebSocketCallBacks {
	
	public FUNC_VOID_STRING onReceivedCallback;
	
	public FUNC_VOID_BOOLEAN onCloseCallback;
}
