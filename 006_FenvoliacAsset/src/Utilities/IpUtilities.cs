using System;
using System.Collections;
using System.Net;
using System.Net.Sockets;
using System.Text;
using Fenvolia;

namespace Fenvolia.cAsset.Utilities
{
	public class IpUtilities
	{
		///<summary>
		/// Function to get a IP range from two inputs.
		/// End address is inclusive.
		/// </summary>
		public static string[] GetIpAddressRange(string startAddress,string endAddress)
		{
			long start = IpString2Long(startAddress);
			long end = IpString2Long(endAddress);

			// Equal start and end are allowed and give a single address.
			if (start > end)
			{
				throw new Fenvolia.Exceptions.FenvoliaException("Start address must be less than end address when obtaining an address range.");
			}

			ArrayList networkRange = new ArrayList();

			for (long address = start;address <= end; address++)
			{
				networkRange.Add(Long2IpString(address));
			}

			return (string[])networkRange.ToArray(typeof(string));
		}

		/// <summary>
		/// Function to convert a long from netword order to host order.
		/// </summary>
		public static long NetworkToHostOrder(long network)
		{
			// Byte swapping is its own inverse, so the host-to-network call also converts network
			// to host.
			return IPAddress.HostToNetworkOrder(network);
		}

		/// <summary>
		/// Function to convert an int from network order to host order.
		/// </summary>
		public static int NetworkToHostOrder(int network)
		{
			return IPAddress.HostToNetworkOrder(network);
		}

		/// <summary>
		/// Function to convert a long from host order to network order.
		/// </summary>
		public static long HostToNetworkOrder(long host)
		{
			long left = ((long)HostToNetworkOrder((int)host)) << 32;
			long leftMask = unchecked((long) 0xFFFFFFFF00000000);
			long right = HostToNetworkOrder((int)(host >> 32));
			long rightMask = 0x00000000FFFFFFFFL;

			// Keep the high half of the left value, then or in the right value.
			return (left & leftMask) | (right & rightMask);
		}

		/// <summary>
		/// Function to convert an int from host order to network order.
		/// </summary>
		public static int HostToNetworkOrder(int host)
		{
			short left = IPAddress.HostToNetworkOrder((short)host);
			short right = IPAddress.HostToNetworkOrder((short)(host >> 16));
			return (int)((left << 16) & 0xFFFF0000) | (right & 0x0000FFFF);
		}

		/// <summary>
		/// This function converts a valid IP address (126.255.255.255) to a long (big endian).
		/// </summary>
		/// <param name="ip">The string representation of a IP address.</param>
		public static long IpString2Long(string ip)
		{
			//Get the valid ip address
			IPAddress parseIp = IPAddress.Parse(ip);

			string[] tmp = ip.Split('.');

			// Any input IPAddress.Parse rejects has already thrown at the Parse call above, before
			// this check runs.
			if (!ValidateIp4Address(ip)) 
			{
				throw new Fenvolia.Exceptions.FenvoliaException("Invalid IP Address format.");
			}

			long a = Convert.ToInt64(tmp[0]) << 24 & 0xFF000000;
			long b = Convert.ToInt64(tmp[1]) << 16 & 0x00FF0000;
			long c = Convert.ToInt64(tmp[2]) << 8  & 0x0000FF00;
			long d = Convert.ToInt64(tmp[3])       & 0x000000FF;

			// The masks never overlap, so this sum is the same as OR-ing the parts.
			return a + b + c + d;
		}

		/// <summary>
		/// This function takes the long output of IpString2Long and converts it 
		/// to it's string (dot format) representation.
		/// </summary>
		public static string Long2IpString(long lng)
		{
			long a,b,c,d;

			string dot = ".";

			a = (lng & 0xFF000000) >> 24;
			b = (lng & 0x00FF0000) >> 16;
			c = (lng & 0x0000FF00) >> 8;
			d = (lng & 0x000000FF);

			return a.ToString() + dot + b.ToString() + dot + c.ToString() + dot + d.ToString();
		}

		/// <summary>
		/// This function validates the address
		/// </summary>
		public static bool ValidateIp4Address(string ipAddress)
		{
			bool b = true;
			try
			{
				// A null or unparsable string makes Parse throw, and the catch turns that into
				// false.
				IPAddress parseIp = IPAddress.Parse(ipAddress);
			}
			catch
			{
				b = false;
			}

			return b;
		}

		/// <summary>
		/// Function to validate a IP4 address.
		/// </summary>
		public static bool ValidateIp4Address(long ipAddress)
		{
			// The comparison is done in double against 256^4 = 4294967296, and negative values are
			// rejected.
			if ((ipAddress > (Math.Pow(256,4))) || ipAddress < 0)
			{
				return false;
			}
			else
			{
				return true;
			}
		}

		/// <summary>
		/// Function to determine if a host name is a local host.
		/// </summary>
		public static bool IsLocalHost(string host)
		{
			// Null or empty input returns false without any DNS lookup.
			if (host == null || host == String.Empty) 
			{
				return false;
			}

			//Test if it is localhost /127.0.0.1
			if (host =="127.0.0.1") 
			{
				return true;
			}

			//Check if host eqaul to 'localhost'
			if (String.Compare(host,"localhost", true ) == 0) 
			{
				return true;
			}
		
			//Check the host name
			string strHostName = Dns.GetHostName();
			if (strHostName == null || strHostName == String.Empty) 
			{
				return false;
			}

			//Check if host matches as it is
			if (String.Compare(host,strHostName, true) == 0) 
			{
				return true;
			}

			//Check if hosts are the same
			IPAddress[] adrList = Dns.GetHostEntry(strHostName).AddressList;
			if (adrList == null || adrList.Length < 1) 
			{
				return false;
			}

			foreach(IPAddress address in adrList) 
			{
				// Addresses must match the text of IPAddress.ToString exactly.
				if (host == address.ToString()) 
				{
					return true;
				}
			}

			return false;
		}

		public class Ping
		{
			#region Constants

			private const int PING_SUCCESS            = 0;
			private const int PING_ERROR              = -1;
			private const int PING_ERROR_BASE         = 32768;
			private const int PING_ERROR_HOST_NOT_FOUND = PING_ERROR_BASE + 1;
			private const int PING_ERROR_SOCKET_DIDNT_SEND = PING_ERROR_BASE + 2;
			private const int PING_ERROR_HOST_NOT_RESPONDING = PING_ERROR_BASE + 3;
			private const int PING_ERROR_TIME_OUT = PING_ERROR_BASE + 4;
			private const int SOCKET_ERROR = -1;

			#endregion

			#region Public Variables

			public enum HostResponseTypes
			{
				/// <summary>
				/// Success must stay 0, because a status byte of 0 is treated as a successful
				/// reply.
				/// </summary>
				Success = PING_SUCCESS,
				Buffer_too_Small = 1,
				Destination_Unreahable = 2,
				Dest_Host_Not_Reachable = 3,
				Dest_Protocol_Not_Reachable = 4,
				Dest_Port_Not_Reachable = 5,
				No_Resources_Available = 6,
				Bad_Option = 7,
				Hardware_Error = 8,
				Packet_Too_Big = 9,
				Reqested_Timed_Out = 10,
				Bad_Request = 11,
				Bad_Route = 12,
				TTL_Exprd_In_Transit = 13,
				TTL_Exprd_Reassemb = 14,
				Parameter_Problem = 15,
				Source_Quench = 16,
				Option_Too_Big = 17,
				Bad_Destination = 18,
				Address_Deleted = 19,
				Spec_MTU_Change = 20,
				MTU_Change = 21,
				Unload = 22,
				General_Failure = 1000
			}
			#endregion
			
			#region Event Handler Region

			public event PingResponseHandler PingResponse;
			#endregion

			#region Private variables

			private IPHostEntry ipHostEntry;
			#endregion

			#region Private variables

			/// <summary>
			/// Timeouts are in milliseconds.
			/// </summary>
			private int sendTimeout  = 1000;
			private int receiveTimeout = 1000;
			private int packetSize   = 32;
			private int pingCount    = 4;
			private int ttl          = 32;

			#endregion

			#region Constructor

			public Ping()
			{
			}
			#endregion

			#region Public Properties

			public int Count 
			{
				get 
				{
					return pingCount;
				}
				set 
				{
					pingCount = value;
				}
			}

			public int TTL
			{
				get
				{
					return ttl;
				}
				set
				{
					ttl = value;
				}
			}

			public int ReceiveTimeout
			{
				get
				{
					return receiveTimeout;
				}
				set
				{
					receiveTimeout = value;
				}
			}

			public int SendTimeout
			{
				get
				{
					return sendTimeout;
				}
				set
				{
					sendTimeout = value;
				}
			}

			public int PacketSize
			{
				get
				{
					return packetSize;
				}
				set
				{
					// Values above MAX_PACKET_SIZE are clamped to it rather than rejected.
					if (value > IpUtilities.Ping.IcmpEchoPacket.MAX_PACKET_SIZE)
					{
						packetSize = IpUtilities.Ping.IcmpEchoPacket.MAX_PACKET_SIZE; 
					}
					else
					{
						packetSize = value;
					}
				}
			}

			public IPHostEntry IPHostEntry
			{
				get
				{
					return ipHostEntry;
				}
			}

			#endregion

			private EndPoint GetHostEndPoint(string host)
			{
				//Check if host has been passed
				if (host == null || host == String.Empty)
				{
					throw new NullReferenceException("No host specified.");
				}

				//Check if IP address is passed then create IPHostEntry based on it
				if (IpUtilities.ValidateIp4Address(host))
				{
					// A literal address skips DNS, and the IPHostEntry property then reports the
					// host exactly as given.
					ipHostEntry = new IPHostEntry();
					ipHostEntry.AddressList = new IPAddress[] {IPAddress.Parse(host)};
					ipHostEntry.Aliases = new string[0];
					ipHostEntry.HostName = host;
				}
				else
				{
					// Only the first IPv4 address DNS returns is ever pinged.
					ipHostEntry = Dns.GetHostEntry(host);
				}

				//Create IPEndPoint based on IPHostentry and return
				foreach (IPAddress address in ipHostEntry.AddressList)
				{
					if (address.AddressFamily == AddressFamily.InterNetwork)
					{
						return new IPEndPoint(address,0);
					}
				}
				throw new Fenvolia.Exceptions.FenvoliaException("No IPv4 address found for host.");

			}

			/// <summary>
			/// Sends Count echo requests and raises PingResponse for the header line, for each
			/// reply or timeout, and for the closing statistics.
			/// </summary>
			public bool Execute(string remoteHost)
			{
				bool		pinged = false;
				string		status = "";
				EndPoint	endPoint;

				try
				{
					// Any failure to resolve the host, including an empty name or a DNS error,
					// returns false before any event is raised.
					endPoint = GetHostEndPoint(remoteHost);
				}
				catch
				{
					return false;
				}

				//Create a packet
				IpUtilities.Ping.IcmpEchoPacket packet = new IpUtilities.Ping.IcmpEchoPacket(packetSize);

				//ready the op's
				Socket socket   = null;

				int  tickStart   = 0;
				int  tickMinimum = 0;
				int  tickMaximum = 0;
				int  totalTime   = 0;
				int  lost      = 0;
				int  sent      = 0;

				//Give the user some feedback!
				status = "Pinging " + remoteHost + " ";
				status += "with " + packetSize.ToString() + " ";
				status += "bytes of data:" + Environment.NewLine;

				//Tell the world what we are up to!
				OnPingResponse(new PingResponseEventArgs(status));

				// Creating the socket and setting its options happen inside this try, so the
				// finally closes the socket on any failure.
				try
				{
					//Create the socket
					socket = new Socket(AddressFamily.InterNetwork,SocketType.Raw,ProtocolType.Icmp);

					//Set the timeouts
					socket.SetSocketOption(SocketOptionLevel.Socket,SocketOptionName.ReceiveTimeout,receiveTimeout);
					socket.SetSocketOption(SocketOptionLevel.Socket,SocketOptionName.SendTimeout,sendTimeout);
					socket.SetSocketOption(SocketOptionLevel.IP,SocketOptionName.ReuseAddress,ttl);

					//For each of the ping's asked for
					for(int n=0; n < pingCount; n++)
					{
						int bytesReceived = 0;
						int bytesSent     = 0;
						bool timedOut     = false;
		
						//Create a buffer for the response.
						Byte [] buffer = new Byte[IpUtilities.Ping.IcmpEchoPacket.MAX_PACKET_SIZE];
						try
						{
							//Record Sent time
							tickStart = Environment.TickCount;
							bytesSent = socket.SendTo(packet.ToByteArray(),0,packet.Length,SocketFlags.None,endPoint);

							if (bytesSent == SOCKET_ERROR)
							{
								OnPingResponse(new PingResponseEventArgs("Error sending data"));
								break;
							}

							//Get the response, fail if no response within the timeout period
							do
							{
								try
								{
									// ReceiveFrom throws when ReceiveTimeout elapses; that ping is
									// then counted as lost and the inner loop ends.
									bytesReceived = socket.ReceiveFrom(buffer,buffer.Length,SocketFlags.None,ref endPoint);
								}
								catch
								{
									//Tell the user 
									OnPingResponse(new PingResponseEventArgs("Request timed out."));
									//Increment the lost count
									lost++;

									//Skip the rest of this ping
									timedOut = true;
									break;
								}

								if (bytesReceived == SOCKET_ERROR) 
								{
									OnPingResponse(new PingResponseEventArgs("Request timed out. (Socket Error)"));
									lost++;

									timedOut = true;
									break;
								}

							} while ( bytesReceived <= 0 );

							if (timedOut)
							{
								// After a timeout the loop still waits a second before the next
								// ping, because continue skips the pause at the end of the loop.
								if (pingCount > 1) System.Threading.Thread.Sleep(1000);
								continue;
							}

							//Find the IP portion
							int iphLength  = buffer[19] * 256 + buffer[20];
							// The byte at offset 20 of the received datagram is cast to
							// HostResponseTypes; values with no case are reported as General
							// Failure.
							IpUtilities.Ping.HostResponseTypes ipStatus = (IpUtilities.Ping.HostResponseTypes)buffer[20];

							switch (ipStatus) 
							{
								case IpUtilities.Ping.HostResponseTypes.Success: 
									//Sucessfull - update the array and stats

									//Record the count
									sent++;

									//Record time
									tickStart = Environment.TickCount - tickStart;
									// A minimum of 0 doubles as "no sample yet", so a 0 ms reply
									// is replaced by the next reply's time.
									tickMinimum = (tickMinimum > tickStart || tickMinimum == 0) ? tickStart : tickMinimum;
									tickMaximum = (tickMaximum < tickStart) ? tickStart : tickMaximum;
									totalTime   = totalTime + tickStart;

									//Tell the user the code actually worked
									status = "Reply from " + remoteHost + ": ";
									status += "bytes=" + packetSize.ToString() + " ";
									status += "time=" + ((tickStart < 1) ? "<1ms" : tickStart.ToString() + "ms") + " ";
									status += "TTL=" + Convert.ToInt32(socket.GetSocketOption(SocketOptionLevel.IP,SocketOptionName.ReuseAddress));
                                
									break;

								case IpUtilities.Ping.HostResponseTypes.Buffer_too_Small:
									status = "Buffer too Small";
									break;

								case IpUtilities.Ping.HostResponseTypes.Destination_Unreahable: 
									status = "Destination Unreahable";
									break;

								case IpUtilities.Ping.HostResponseTypes.Dest_Host_Not_Reachable: 
									status = "Destination Host or Net Not Reachable";
									break;

								case IpUtilities.Ping.HostResponseTypes.Dest_Protocol_Not_Reachable: 
									status = "Destination Protocol Not Reachable";
									break;

								case IpUtilities.Ping.HostResponseTypes.Dest_Port_Not_Reachable: 
									status = "Destination Port Not Reachable";
									break;

								case IpUtilities.Ping.HostResponseTypes.No_Resources_Available: 
									status = "No Resources Available";
									break;

								case IpUtilities.Ping.HostResponseTypes.Bad_Option: 
									status = "Bad Option";
									break;

								case IpUtilities.Ping.HostResponseTypes.Hardware_Error: 
									status = "Hardware Error";
									break;

								case IpUtilities.Ping.HostResponseTypes.Packet_Too_Big: 
									status = "Packet too Big";
									break;
 
								case IpUtilities.Ping.HostResponseTypes.Reqested_Timed_Out: 
									status = "Reqested Timed Out";
									break;
 
								case IpUtilities.Ping.HostResponseTypes.Bad_Request : 
									status = "Bad Request";
									break;

								case IpUtilities.Ping.HostResponseTypes.Bad_Route: 
									status = "Bad Route";
									break;

								case IpUtilities.Ping.HostResponseTypes.TTL_Exprd_In_Transit: 
									status = "TTL Expired In Transit";
									break;

								case IpUtilities.Ping.HostResponseTypes.TTL_Exprd_Reassemb: 
									status = "TTL Expired Reassemb";
									break;

								case IpUtilities.Ping.HostResponseTypes.Parameter_Problem: 
									status = "Parameter Problem";
									break;

								case IpUtilities.Ping.HostResponseTypes.Source_Quench: 
									status = "Source Quench";
									break;

								case IpUtilities.Ping.HostResponseTypes.Option_Too_Big: 
									status = "Option too Big";
									break;

								case IpUtilities.Ping.HostResponseTypes.Bad_Destination: 
									status = "Bad Destination";
									break;

								case IpUtilities.Ping.HostResponseTypes.Address_Deleted: 
									status = "Address Deleted";
									break;
                               
								case IpUtilities.Ping.HostResponseTypes.Spec_MTU_Change  : 
									status = "Spec MTU Change";
									break;

								case IpUtilities.Ping.HostResponseTypes.MTU_Change: 
									status = "MTU Change";
									break;

								case IpUtilities.Ping.HostResponseTypes.Unload: 
									status = "Unload";
									break;

								default:
									status = "General Failure";
									break;
							}

							// Every non-success status counts as lost, and iphLength is appended
							// to its message.
							if (ipStatus != IpUtilities.Ping.HostResponseTypes.Success) 
							{
								status = status + " (" + iphLength.ToString() + ")";

								//Increment failure count
								lost++;
							}
                        
							OnPingResponse(new PingResponseEventArgs(status));

							// This is set once any datagram is received and parsed, whatever its
							// status, so a true result does not mean every reply succeeded.
							pinged = true;
						}
						catch(Exception e)
						{
							throw e;
						}
						// The one-second pause also runs after the last ping whenever Count is
						// above 1.
						if (pingCount > 1) System.Threading.Thread.Sleep(1000);

					}
				}
				catch (SocketException e)
				{
					throw e;
				}
				catch (Exception e)
				{
					throw e;
				}
				finally
				{
					//Make sure the sockets clean up!
					if (socket != null)
					{
						// The socket is closed even when an exception escapes, and in that case
						// the statistics event is not raised.
						socket.Close();
					}
				}

				//Give some feedback on the stats
				string newLine = Environment.NewLine;
				string count = pingCount.ToString(); 
				string snt = sent.ToString();
				string lst = lost.ToString();
				// Integer division truncates, so 1 lost of 4 gives 25. With no successful replies
				// the loss is reported as 100, whatever lost holds.
				string pctLost = (sent <= 0) ? "100" : (lost * 100 / (sent + lost)).ToString();
				string tickMin = (tickMinimum < 1) ? "<1" : tickMinimum.ToString();
				string tickMax = (tickMaximum < 1) ? "<1" : tickMaximum.ToString();
				// The average divides by Count rather than by replies received. For example, 30 ms
				// in total over 4 pings gives 7ms.
				string tickAv  = ((totalTime/pingCount >= 1) ? (totalTime/pingCount).ToString() : "<1") + "ms"; 

				status = Environment.NewLine;                                                               
				status = newLine + "Ping statistics for " + remoteHost + ":" + newLine;
				status = status + "    Packets: Sent = " + count + " , Received = " + snt + ", Lost = " + lst + " (" + pctLost +  "% loss)," + newLine;
				status = status + "Approximate round trip times in milli-seconds:" + newLine;
				status = status + "    Minimum = " + tickMin + "ms, Maximum = " + tickMax + "ms, Average = " + tickAv + newLine;            
        
				OnPingResponse(new PingResponseEventArgs(status));

				return pinged;
			}

			protected virtual void OnPingResponse(PingResponseEventArgs e)
			{

				// The null check allows raising the event with no subscribers; handlers run
				// synchronously on the calling thread.
				if (PingResponse != null)
				{
					PingResponse(this, e);
				}

			}

			#region "ICMP Packet Object"

			/// <summary>
			/// This class is used to hold the ICMP packet
			/// </summary>
			internal class IcmpEchoPacket
			{
				#region Private Variables
				/// <summary>
				/// Type 8 with code 0 is an ICMP echo request.
				/// </summary>
				private byte type        = 8;
				private byte subCode     = 0;

				//*** Don't send checksum in ToByteArray() as this is auto calculated ***
				private ushort checksum;
				
				private ushort identifier    = 0;
				private ushort sequenceNumber = 0;
				private byte[] data;
				private int packetSize = 32;

				public static int MAX_PACKET_SIZE = 65535; //Sizeof(ushort)
                
				#endregion   

				/// <summary>
				/// This object is used to hold an ICMP echo packet.
				/// </summary>
				public IcmpEchoPacket() 
				{		
					int i;

					//Set up a default packet size (32 bytes)
					data = new byte[packetSize];

					for (i=0; i < data.Length; i++) 
					{
						data[i] = (byte)'#';
					}
				}

				/// <summary>
				/// This object is used to hold an ICMP echo packet.
				/// </summary>
				/// <param name="packetSize">The size of the packet.</param>
				public IcmpEchoPacket(int packetSize) 
				{		
					int i;

					this.packetSize = packetSize;

					//Set up the packet data
					data = new byte[this.packetSize];

					for (i=0; i < data.Length; i++) 
					{
						data[i] = (byte)'#';
					}
				}	

				/// <summary>
				/// Function to convert the object to a byte array so it can be transmitted.
				/// </summary>
				public byte[] ToByteArray()
				{
					checksum = 0;

					//Create the buffer
					Byte [] bytes = new Byte[Length];

					//Start to add the package
					bytes[0] = type;
					bytes[1] = subCode;

					BitConverter.GetBytes(checksum).CopyTo(bytes,2);
					BitConverter.GetBytes(identifier).CopyTo(bytes,4);
					BitConverter.GetBytes(sequenceNumber).CopyTo(bytes, 6);

					data.CopyTo(bytes,8);

					BitConverter.GetBytes(GetChecksum(bytes)).CopyTo(bytes, 2);

					return bytes;
				}

				/// <summary>
				/// Function to calculate a Checksum based on a buffer of bytes.
				/// </summary>
				private ushort GetChecksum(byte[] bytes)
				{
					int checkSum = 0;

					//Convert ushort to int so when they are + we don't overflow
					for (int i=0;i < bytes.Length;i=i+2)
					{
						checkSum += (i + 1 < bytes.Length) ? Convert.ToInt32(BitConverter.ToUInt16(bytes,i)) : Convert.ToInt32(BitConverter.ToUInt16(new byte[] {bytes[i], 0},0));
					}
					
					// The one's-complement sum gives the same result in either byte order, so
					// words are read and written with BitConverter in host order. Folding carries
					// twice, for example 0x2A5F3 becomes 0xA5F3 + 0x2 = 0xA5F5, and the low 16
					// bits are then inverted.
					checkSum = (checkSum >> 16) + (checkSum & 0xFFFF);
					checkSum += (checkSum >> 16);   
					checkSum = ~checkSum;

					return (ushort)checkSum;
				}  
            
				/// <summary>
				/// Read only ICMP packet size.
				/// </summary>
				public int Length
				{
					get 
					{
						// The 8 extra bytes are the ICMP header: type, code, checksum, identifier
						// and sequence number.
						return data.Length + 8;
					}
				}
			}
			#endregion
		}

		#region Ping Response EventArgs
		public class PingResponseEventArgs : System.EventArgs
		{
			private string status;
			private object obj;

			public PingResponseEventArgs(string status)
			{
				this.status = status;
			}

			/// <summary>
			/// With this constructor Status stays null, so ToString also returns null.
			/// </summary>
			public PingResponseEventArgs(object obj)
			{
				this.obj = obj;
			}

			public string Status
			{
				get
				{
					return status;
				}
			}

			public object Object
			{
				get
				{
					return obj;
				}
			}

			public override string ToString()
			{
				return status;
			}
		}
		#endregion 
		#region Ping Response Handler

		/// <summary>
		/// Delegate for ping response.
		/// </summary>
		public delegate void PingResponseHandler(object sender,PingResponseEventArgs e);
		#endregion
	}
}
