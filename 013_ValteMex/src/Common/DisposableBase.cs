using System;

namespace ValteMex.Common
{
    /// <summary>
    /// The disposable base class which implements the dispose pattern. This class should be used as base class for
    /// instances that need or want to free resources sooner than in the garbage collection phase. This class also
    /// implements the <c>IDisposable</c> semantics. The finalizer invokes the virtual <c>Dipose(bool)</c> method.
    /// All derivate classes must override the <c>Dipose(bool)</c> method to free aggregated resources.
    /// </summary>
    public abstract class DisposableBase : IDisposable
    {
        /// <summary>
        /// The base sets this in Dispose(bool); overrides should call base so it becomes true.
        /// </summary>
        protected bool Disposed { get; set; }

        /// <summary>
        /// Disposable implementation. The method directly calls <c>Dispose(true)</c> which indicated that the
        /// invocation was explicit. When the derivate class overrides the <c>Dispose(bool)</c> method this
        /// method now should free all unmanaged and managed objects. All member object that implements the
        /// <c>IDisposable</c> interface should also directly be disposed. <br/>
        /// The method also calls the <c>GC.SuppressFinalize(this)</c> because the object was explicitly freed.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            // Suppressing finalization after explicit disposal keeps the finalizer from calling
            // Dispose(false) a second time.
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Finalizer implemented. This method calls the <c>Dispose(bool)</c> method with <c>false</c> value
        /// because the dispose action was not executed explicitly. The derived class must override this
        /// <c>Dispose(bool)</c> and should free unmanaged resources of it's member if the parameter is false.
        /// </summary>
        ~DisposableBase()
        {
            // Overrides must not touch managed members when disposing is false, since they may
            // already be finalized.
            Dispose(false);
        }

        protected virtual void Dispose(bool disposing)
        {
            // This is set on every call, so Dispose may run more than once; overrides need to
            // guard on it themselves.
            this.Disposed = true;
        }
    }
}
