using System;
using System.Runtime.Serialization;

namespace ValteMex.VIM.Common
{
    /// <summary>
    /// Contract name and namespace identify this type on the wire; changing either breaks existing
    /// clients.
    /// </summary>
    [DataContract(Name="MinMaxAvgValue", Namespace="http://schemas.valtemex.com/2008/Virtualization")]
    [Serializable]
    public class MinMaxAvgValue
    {
        [DataMember]
        public double Min;
        [DataMember]
        public double Max;
        [DataMember]
        public double Avg;

        #region equality comparison and overloads

        /// <summary>
        /// Test for the object being MinMaxAvgValue instance or one with same values.
        /// </summary>
        /// <param name="obj">The object to compare to</param>
        /// <returns>True if objects match</returns>
        public override bool Equals(object obj)
        {
            if (obj == null) return false;
            MinMaxAvgValue p = obj as MinMaxAvgValue;
            // Casting to object compares references, so the overloaded == is not re-entered.
            if ((System.Object)p == null)
            {
                return false;
            }
            // Doubles compare exactly, so a NaN in any field makes Equals false, even against the
            // same instance.
            return (Min == p.Min) && (Max == p.Max) && (Avg == p.Avg);
        }
        /// <summary>
        /// Test for the values of equality
        /// </summary>
        /// <param name="p">MinMaxAvgValue instance</param>
        /// <returns>Return true if same values</returns>
        public bool Equals(MinMaxAvgValue p)
        {
            if ((object)p == null)
            {
                return false;
            }
            return (this.Min == p.Min) && (this.Max == p.Max) && (this.Avg == p.Avg);
        }
        /// <summary>
        /// Produce HashCode from three individual values
        /// </summary>
        public override int GetHashCode()
        {
            // Keep the same fields as Equals. XOR ignores order: Min 1, Max 2 and Min 2, Max 1
            // hash alike. The fields are mutable, so don't change them while the instance sits in
            // a hashed collection.
            return Min.GetHashCode() ^ Max.GetHashCode() ^ Avg.GetHashCode();
        }
        /// <summary>
        /// Implemets equal operator as compare by values
        /// </summary>
        /// <param name="a">Left instance paramater</param>
        /// <param name="b">Right instance parameter</param>
        /// <returns>True if matched</returns>
        public static bool operator ==(MinMaxAvgValue a, MinMaxAvgValue b)
        {
            // The same reference, including both null, is equal before any value test.
            if ((object)a == (object)b)
            {
                return true;
            }
            if (((object)a == null) || ((object)b == null))
            {
                return false;
            }
            return a.Equals(b);
        }
        /// <summary>
        /// Not equal as of inverted values from Equal method
        /// </summary>
        /// <param name="a">Left part parameter</param>
        /// <param name="b">Right part parameter</param>
        /// <returns>True if both params values are not equal</returns>
        public static bool operator !=(MinMaxAvgValue a, MinMaxAvgValue b)
        {
            return !(a == b);
        }
        /// <summary>
        /// String representation of MinMaxAvgValue
        /// </summary>
        /// <returns>MinMaxAvgValue's values representation</returns>
        public override string ToString()
        {
            return string.Format("[MinMaxAvgValue] Min: {0}, Avg: {1}, Max: {2}", Min, Avg, Max);
        }
        #endregion
    }
}
