/*
 * Runs statements against the PostgreSQL data source "lorrevex" through the standard transaction
 * and DBMS managers. Each test instance has its own GlobData, a ProcedureStepManager and a row id
 * taken from the clock, so runs against the shared tables seldom collide. The constructor creates
 * the tables in one committed transaction and leaves a second one open, which every test ends with
 * Commit or Rollback. Execute and SelectName open a command on SQL with ? placeholders, bind the
 * values by 1-based position, and close the command when done.
 */
using System;
using bravavia.gen.abrt;
using bravavia.gen.abrt.manager;
using bravavia.gen.amrt;
using bravavia.gen.fmrt;
using bravavia.gen.wmrt;
using testapp;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The standard transaction and DBMS managers against PostgreSQL, with the data source
    /// "lorrevex" of datasourceinfo.xml.
    /// </summary>
    public class DbmsTests
    {
        readonly GlobData globdata = new GlobData();
        readonly ProcedureStepManager psm = new ProcedureStepManager(new BusinessSystemManager(new WindowManager(null),
            new StartupInfo("lorrevex", "MAIN_MENU", "", false, null, null, null)));
        /// <summary>
        /// Ticks modulo 1000000000 stays below int's maximum of 2147483647, so the cast cannot
        /// overflow; ticks ending in 123456789 give id 123456789.
        /// </summary>
        readonly int id = (int)(DateTime.Now.Ticks % 1000000000);

        public DbmsTests()
        {
            globdata.GetDBMSData().SetTransactionManager(DBMSData.TxmgrTypeStandard, new object[1]);
            globdata.GetDBMSData().SetDBMSManager(DBMSData.DbmgrTypeStandard);
            Begin();
            // IF NOT EXISTS lets the constructor run before every test against tables that earlier
            // runs left.
            Execute("CREATE TABLE IF NOT EXISTS sample_rows (id integer PRIMARY KEY, name varchar(20))");
            // The UNIQUE check on deferred_rows runs at commit, not at insert, so a duplicate
            // there shows up as a failed commit.
            Execute("CREATE TABLE IF NOT EXISTS deferred_rows (id integer UNIQUE DEFERRABLE INITIALLY DEFERRED)");
            Commit();
            // This open transaction is the one each test works in and must end.
            Begin();
        }

        IDBMSManager Dbms
        {
            get { return globdata.GetDBMSData().GetDBMSManager(); }
        }

        void Begin()
        {
            globdata.GetDBMSData().GetTransactionManager().Begin();
        }

        void Commit()
        {
            globdata.GetDBMSData().GetTransactionManager().Commit();
        }

        int Execute(string sql, params object[] values)
        {
            IAbstractCommand command = Dbms.GetCommand(globdata, psm, "lorrevex", sql);
            // Each InsertParameter adds a slot, which BindParameter then fills at position i with
            // values[i - 1].
            for (int i = 1; i <= values.Length; i++)
            {
                command.InsertParameter();
                command.BindParameter(i, values[i - 1]);
            }
            int rows = command.ExecuteNonQuery();
            command.Close();
            return rows;
        }

        string SelectName(int row)
        {
            IAbstractCommand command = Dbms.GetCommand(globdata, psm, "lorrevex", "SELECT name, id FROM sample_rows WHERE id = ?");
            command.InsertParameter();
            command.BindParameter(1, row);
            IAbstractResultSet result = command.ExecuteQuery();
            try
            {
                // With no row, GetValue throws and WasNoDataFound has to recognize that exception;
                // null is then returned, as RollbackDiscardsTheInsert expects.
                if (!result.MoveNext())
                {
                    Exception none = Assert.ThrowsAny<Exception>(() => result.GetValue(1));
                    Assert.True(Dbms.WasNoDataFound(none));
                    return null;
                }
                // The columns are selected as name, id, so index 1 is the name and index 2 the id.
                Assert.Equal(2, result.Count());
                Assert.Equal(row, Dbms.GetInt32(psm, "lorrevex", result.GetValue(2)));
                return Dbms.GetString(psm, "lorrevex", result.GetValue(1));
            }
            finally
            {
                result.Close();
                command.Close();
            }
        }

        [Fact]
        public void InsertWithBoundParametersIsSelectedBackAndCommitted()
        {
            Assert.Equal(1, Execute("INSERT INTO sample_rows (id, name) VALUES (?, ?)", id, "first"));
            Assert.Equal("first", SelectName(id));
            // The row is read back again after Commit and a fresh Begin, to show it outlived its
            // transaction.
            Commit();
            Begin();
            Assert.Equal("first", SelectName(id));
            Assert.True(Dbms.IsDBMS(psm, "lorrevex", "postgresql"));
            Assert.Equal(10101, Dbms.GetNullDate(psm, "lorrevex"));
            Commit();
        }

        [Fact]
        public void RollbackDiscardsTheInsert()
        {
            Execute("INSERT INTO sample_rows (id, name) VALUES (?, ?)", id, "gone");
            // After the rollback a new transaction is begun before the select, which must find no
            // row.
            globdata.GetDBMSData().GetTransactionManager().Rollback();
            Begin();
            Assert.Null(SelectName(id));
            Commit();
        }

        /// <summary>
        /// Runs the test step FIELDS on the command, with the amount as the row's number, as the
        /// web program runs a step.
        /// </summary>
        void RunFields(string command)
        {
            // The step gets its own BusinessSystemManager on testapp, and its managers are set on
            // bsm.GlobData, not on this class's globdata.
            BusinessSystemManager bsm = new BusinessSystemManager(new WindowManager(null),
                new StartupInfo("testapp", "FIELDS", "", false, null, null, null));
            ProcedureStepManager steps = new ProcedureStepManager(bsm);
            // The step is looked up by its name within the namespace of the load module's
            // extension table.
            ProcedureStep step = bsm.LoadModule.PstepList["FIELDS", bsm.LoadModule.ExtensionTable.NameSpace];
            steps.Add(step);
            bsm.GlobData.GetDBMSData().SetTransactionManager(DBMSData.TxmgrTypeStandard, new object[1]);
            bsm.GlobData.GetDBMSData().SetDBMSManager(DBMSData.DbmgrTypeStandard);
            // The command chooses which path FIELDS takes: "RETRY" or "DEFER".
            bsm.GlobData.GetStateData().Command = command;
            ((FIELDS_IA)step.ImportView).Amount = id;
            step.Execute(bsm, steps, "");
        }

        [Fact]
        public void AStepRollsBackThePassItRetriesAndReportsAFailedCommit()
        {
            // the first pass's row is rolled back, so the second pass inserts it again
            RunFields("RETRY");
            // Exactly one row is deleted, so the retried pass left one row with this id; the
            // delete also frees the id for the DEFER run.
            Assert.Equal(1, Execute("DELETE FROM sample_rows WHERE id = ?", id));
            // The DEFER run fails at commit, and the RuntimeException's message names the data
            // source.
            RuntimeException failure = Assert.Throws<RuntimeException>(() => RunFields("DEFER"));
            Assert.Contains("Caught Exception trying to commit: lorrevex", failure.Message);
            // This commits the delete made in the test's own transaction.
            Commit();
        }

        [Fact]
        public void DuplicateKeyIsReported()
        {
            Execute("INSERT INTO sample_rows (id, name) VALUES (?, ?)", id, "one");
            // A second insert with the same id breaks the primary key.
            Exception duplicate = Assert.ThrowsAny<Exception>(() => Execute("INSERT INTO sample_rows (id, name) VALUES (?, ?)", id, "two"));
            // The DBMS manager classifies that exception as a duplicate and not as a deadlock or
            // timeout.
            Assert.True(Dbms.WasDuplicateFound(psm, "lorrevex", duplicate));
            Assert.False(Dbms.WasDeadlockOrTimeout(psm, "lorrevex", duplicate));
            globdata.GetDBMSData().GetTransactionManager().Rollback();
        }
    }
}
