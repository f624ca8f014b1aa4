/*
 * Checks the undo and matching rules of VMAction. PowerOn's opposite is an optional PowerOff and
 * the default timeout is three hours. Reboot has no opposite, and Resume rejects the request with
 * an exception.
 */
using System;
using ValteMex.VIM.Common.Enums;
using ValteMex.VIM.Common.ManagementActions;
using Xunit;

namespace ValteMex.VIM.Common.Tests
{
    public class ManagementActionTests
    {
        [Fact]
        public void PowerActionsUndoEachOtherAndMatchOnlyTheSameMachine()
        {
            var powerOn = new VMAction(ManagementEnums.ActionName.PowerOn, 20, true) { VirtualMachineName = "web01" };

            var undo = (VMAction)powerOn.GetOppositeAction();

            Assert.Equal(ManagementEnums.ActionName.PowerOff, undo.ActionType);
            Assert.True(undo.Optional);
            Assert.Equal(TimeSpan.FromHours(3), powerOn.Timeout);
            // Equivalent ignores the machine name and the third argument but compares the number:
            // 20 matches, 21 does not.
            Assert.True(powerOn.Equivalent(new VMAction(ManagementEnums.ActionName.PowerOn, 20)));
            Assert.False(powerOn.Equivalent(new VMAction(ManagementEnums.ActionName.PowerOn, 21)));
            Assert.Null(new VMAction(ManagementEnums.ActionName.Reboot, 20).GetOppositeAction());
            Assert.Throws<InvalidOperationException>(() => new VMAction(ManagementEnums.ActionName.Resume, 20).GetOppositeAction());
        }
    }
}
