using System;
using System.Net;
using System.Runtime.InteropServices;
using System.Net.Sockets;

namespace ValteMex.Net.ICMP
{   
    /// <summary>
    /// Represents the result of an ICMP echo request.
    /// </summary>
    public sealed class EchoResponse 
    {
        /// <summary>
        /// Both the code and its message are fixed at construction; the message is computed once.
        /// </summary>
        private UInt32 _errCode;
        private String _errorMessage;
        private Int64 _responseTime;
        private IPAddress _address;

        // hide default constructor so it's not accessible
        //
        private EchoResponse()
        {
        }
        
        /// <summary>
        /// Constructs an instance of this class.
        /// </summary>
        /// <param name="errCode">The error code returned by the operating system function.</param>
        /// <param name="responseTime">The round trip time of the ICMP echo request, in microseconds.</param>
        /// <param name="addr">The IP address of the entity that transmitted the reply.</param>
        public EchoResponse(UInt32 errCode, Int64 responseTime, IPAddress addr)
        {
            _errCode = errCode;
            _responseTime = responseTime;
            // Known IP helper codes get fixed English text; any other code falls back to the
            // system message for that number.
            _errorMessage = LookupErrorMessage(errCode);
            _address = addr;
        }

        /// <summary>
        /// Gets the operating system error code.
        /// </summary>
        public UInt32 ErrorCode
        {
            get
            {
                return _errCode;
            }
        }
        
        /// <summary>
        /// Gets the operating system error code as a strong-type value.
        /// </summary>
        public Errors ErrorCodeEnum
        {     
            get
            {
                // Codes with no member in Errors still cast and yield an unnamed enum value.
                return (Errors)_errCode;
            }
        }

        /// <summary>
        /// Gets the error message.
        /// </summary>
        public String ErrorMessage
        {
            get
            {
                return _errorMessage;
            }
        }

        /// <summary>
        /// Gets the round trip time in microseconds or -1 if the error code is not 0.
        /// </summary>
        public Int64 ResponseTime
        {
            get
            {
                return _responseTime;
            }
        }

        /// <summary>
        /// Gets the IP address of the entity that transmitted the reply.
        /// </summary>
        public IPAddress Address
        {     
            get
            {
                return _address;
            }
        }

        // Map an error code to some text.
        private static String LookupErrorMessage(UInt32 errorCode)    
        {
            // The Errors enum covers both IP status codes and Win32 codes such as
            // ERROR_NOT_ENOUGH_MEMORY.
            switch((Errors)errorCode)
            {
                case Errors.IP_SUCCESS: return "OK";
                case Errors.IP_BUF_TOO_SMALL:
                    return "Buffer Too Small";
                case Errors.IP_DEST_NET_UNREACHABLE: 
                    return "Network Unreachable";
                case Errors.IP_DEST_HOST_UNREACHABLE:
                    return "Host Unreachable";
                case Errors.IP_DEST_PROT_UNREACHABLE: 
                    return "Destination Protocol Unreachable";
                case Errors.IP_DEST_PORT_UNREACHABLE:
                    return "Destination Port Unreachable";
                case Errors.IP_NO_RESOURCES:
                    return "No Resources";
                case Errors.IP_BAD_OPTION: return "Bad Option";
                case Errors.IP_HW_ERROR: return "Hardware Error";
                case Errors.IP_PACKET_TOO_BIG:
                    return "Packet Too Big";
                case Errors.IP_REQ_TIMED_OUT:
                    return "Request Timed Out";
                case Errors.IP_BAD_REQ: return "Bad Request";
                case Errors.IP_BAD_ROUTE: return "Bad route";
                case Errors.IP_TTL_EXPIRED_TRANSIT:
                    return "TTL expired during transit";
                case Errors.IP_TTL_EXPIRED_REASSEM:
                    return "TTL Expired on reassembly";
                case Errors.IP_PARAM_PROBLEM:
                    return "Parameter Problem";
                case Errors.IP_SOURCE_QUENCH:
                    return "Source Quench";
                case Errors.IP_OPTION_TOO_BIG:
                    return "Too Big";
                case Errors.IP_BAD_DESTINATION: 
                    return "Bad Destination Address";
                case Errors.ERROR_NOT_ENOUGH_MEMORY:
                    return "Unable to Allocate memory for buffer!";
                case Errors.ICMP_ERROR_CANNOT_ALLOCATE_HANDLE:
                    return "Cannot allocate ICMP handle";
                default:
                    // Fallback for any code not listed above.
                    return PlatformHelper.GetMessageText(errorCode);
            }
        }
    }
}
