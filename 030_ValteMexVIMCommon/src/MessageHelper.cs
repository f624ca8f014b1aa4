/*
 * Wraps a caught exception into a typed WCF FaultException. The public overloads record the
 * calling method's name. The private overload creates a new T, fills it through T's
 * SetFaultDetails method, logs the exception as an error and builds the fault reason.
 */
using System;
using System.ServiceModel;
using System.Diagnostics;
using System.Reflection;
using ValteMex.Logging;

namespace ValteMex.VIM.Common
{
    public class MessageHelper
    {
        private static readonly Log _log = new Log();
        public static FaultException<T> NewFaultException<T>(Exception ex) where T: VirtualizationFaultContract, new()
        {
            // Frame 1 is the method that called this overload; capturing it here rather than in
            // the private overload keeps the helper's own frame out of the name.
            StackFrame frame = new StackFrame(1);
            string methodName = frame.GetMethod().Name;

            return NewFaultException<T>(ex, methodName, VirtualizationFaultType.Unknown, null);
        }

        public static FaultException<T> NewFaultException<T>(Exception ex, VirtualizationFaultType faultType, string message) where T: VirtualizationFaultContract, new()
        {
            StackFrame frame = new StackFrame(1);
            string methodName = frame.GetMethod().Name;

            return NewFaultException<T>(ex, methodName, faultType, message);
        }

        private static FaultException<T> NewFaultException<T>(Exception ex, string methodName, VirtualizationFaultType faultType, string message) where T: VirtualizationFaultContract, new()
        {
            Exception exception = ex;
            T details = new T();
            
            Type detailsType = details.GetType();
            // The method is called by name through reflection, so T needs a public instance
            // SetFaultDetails that accepts an exception and a VirtualizationFaultType, or this
            // call throws at run time.
            detailsType.InvokeMember("SetFaultDetails",
                BindingFlags.Public | BindingFlags.Instance | BindingFlags.InvokeMethod,
                null,
                details,
                new object[2] {exception, faultType});
            
            _log.Error("Exception caught in method " + methodName, exception);

            // Example: called from a method named GetHosts with no message, the reason is
            // "GetHosts failed, check fault information.".
            string reason = message ?? (methodName + " failed, check fault information.");

            return new FaultException<T>(details, new FaultReason(reason));
        }        
    }
}
