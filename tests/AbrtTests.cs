/*
 * Checks the shared GlobData instance: the state data it hands out, the status and rollback flags
 * of its error data, a BinaryFormatter round trip of the whole object, and Reset. Every step works
 * on that one instance, so each assertion sees the changes made before it.
 */
using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using bravavia.gen.abrt;
using Xunit;

namespace Tests
{
    public class AbrtTests
    {
        [Fact]
        public void GlobDataKeepsStateAndErrorDataAndSerializesState()
        {
            GlobData globdata = GlobData.GetInstance();
            StateData state = globdata.GetStateData();
            state.SetTranCode("MAIN_MENU_TOO_LONG");
            state.SetExitState(65763);
            state.SetCommand("SUB 3");
            // The eighteen-character trancode comes back cut to its first eight characters.
            Assert.Equal("MAIN_MEN", state.GetTranCode());
            Assert.Same(state, globdata.GetStateData());

            ErrorData error = globdata.GetErrorData();
            Assert.False(error.isRollbackNeeded());
            error.SetStatus(ErrorData.StatusDbError);
            Assert.True(error.isRollbackNeeded());
            error.SetStatus(null);
            Assert.Equal(ErrorData.StatusNone, error.GetStatus());
            error.SetRollbackRequested(ErrorData.RollbackRequestedAbend);
            Assert.True(error.isRollbackNeeded());

            MemoryStream stream = new MemoryStream();
            new BinaryFormatter().Serialize(stream, globdata);
            stream.Position = 0;
            GlobData copy = (GlobData)new BinaryFormatter().Deserialize(stream);
            Assert.Equal(65763, copy.GetStateData().GetExitState());
            Assert.Equal("SUB 3", copy.GetStateData().GetCommand());
            // The copy's error data reports no rollback needed, even though the original had an
            // abend rollback requested when it was serialized.
            Assert.False(copy.GetErrorData().isRollbackNeeded());

            globdata.Reset();
            Assert.Equal(0, globdata.GetStateData().GetExitState());
        }
    }
}
