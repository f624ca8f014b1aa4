using System;

namespace ValteMex.JobEngine.WCFUtils
{
    /// <summary>
    /// Calls a WCF channel, opening a new one when the cached channel has failed.
    /// </summary>
    public interface IChannelProxy<T> where T : class
    {
        void Invoke(Action<T> action);

        TResult Invoke<TResult>(Func<T, TResult> fnc);

        void Close();
    }
}
