/*
 * Holds one set of call-control network settings exchanged through ICallCtrlPref. The ports and
 * timeouts are UInt16, so each ranges from 0 to 65535, and the server address is kept as a string.
 */
using System;

namespace CydeLia
{
	/// <summary>
	/// CallCtrlValues struct.
	/// </summary>
	public struct CallCtrlValues
	{
        public UInt16 tcp_port;               //primary tcp port for networking 
        public UInt16 udp_port;               //primary udp port for networking 
        public UInt16 keepalive_tmout;        //time in between checking if link is still up 
        public UInt16 connect_timeout;        //Time to wait for a call to connect to destination 
        public string ip_addr;                //primary ip address of server
	}
}
