/*
 * Wraps an IAutoReset so that disposing the wrapper calls its Reset, letting a using block put the
 * wrapped object back when the block ends.
 */
using ValteMex.Common;

namespace ValteMex.Common
{
    public class AutoResetWrappedType : DisposableBase
    {
        #region Properties
        public IAutoReset ResetableType { get; set; }
        #endregion Properties

        #region Construction
        public AutoResetWrappedType( IAutoReset typeToReset )
        {
            ResetableType = typeToReset;
        }
        #endregion Construction

        #region Public methods
        protected override void Dispose( bool disposing )
        {
            // Reset runs before the base disposal.
            ResetableType.Reset();
            base.Dispose( disposing );
        }
        #endregion Public methods
    }
}
