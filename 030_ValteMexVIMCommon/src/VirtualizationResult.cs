/*
 * A serializable outcome that carries an overall result code and a list of errors. AddError
 * appends errors and raises the code, HasError searches by error code, and the two text methods
 * join the error messages as plain text or HTML.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using ValteMex.Logging;

namespace ValteMex.VIM.Common
{
    [DataContract(Name = "VirtualizationResult", Namespace = Strings.VirtualizationServiceNamespace)]
    public class VirtualizationResult
    {
        [DataMember(Name = "Result", Order = 1)]
        public VirtualizationResultCode Result = VirtualizationResultCode.Ok;

        [DataMember(Name = "Errors", Order = 1)]
        public List<VirtualizationError> Errors = new List<VirtualizationError>();

        public VirtualizationResult()
        {
        }

        public VirtualizationResult(VirtualizationResultCode Result)
        {
            this.Result = Result;
        }

        public static VirtualizationResult Success()
        {
            return new VirtualizationResult(VirtualizationResultCode.Ok);
        }

        public void AddError(VirtualizationResultCode result, VirtualizationCommonErrorCode code, params object[] args)
        {
            VirtualizationError error = new VirtualizationError(code, result, args);
            // Codes compare by their underlying enum values, so Result keeps the highest code seen
            // and never goes down. Example: with Result at value 2, adding an error of value 1
            // leaves 2, and one of value 3 raises it to 3.
            if(Result < result)
                Result = result;
            Errors.Add(error);
        }

        public bool HasError(VirtualizationCommonErrorCode Code)
        {
            foreach (VirtualizationError error in Errors)
                if (error.code == Code)
                    return true;
            return false;
        }

        public string GetFullErrorText()
        {
            // Deserialization skips field initializers, so Errors can arrive null; that case and
            // an empty list both return "". Each message gets a line break after it, the last one
            // included.
            if (Errors == null)
                return "";

            string res = "";
            for (int i = 0; i < Errors.Count; ++i)
                res += Errors[i].message + "\r\n";
            return res;
        }
        
        public string GetFullErrorHtml()
        {
            if (Errors == null)
                return "";

            string res = "";
            for (int i = 0; i < Errors.Count; ++i)
                res += Errors[i].message + "<br />";
            return res;
        }

    }
 }
