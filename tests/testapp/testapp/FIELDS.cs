using System;
using bravavia.gen.vwrt;
using bravavia.gen.abrt;
using bravavia.gen.abrt.functions;
using bravavia.gen.abrt.manager;

namespace testapp
{
	/// <summary>
	/// The action block of the test step FIELDS. It fills the rows of the window's list box and,
	/// on the window's commands, doubles the amount (DOUBLE), names the row picked in the list box
	/// (PICK) or clicked in the varying size table (VARY), asks a message box (ASK), reads and sets
	/// a button's caption and reads a field's left by dot notation (DOT), or names the list box's
	/// scroll event (TOP, BOTTOM) or the tool bar's link or button (LINK, TOOL). RETRY inserts the
	/// row numbered by the amount and asks for a retry on its first pass; DEFER inserts that row
	/// twice where the table checks its uniqueness only at commit.
	/// </summary>
	public class FIELDS : ABBase
	{
		private static readonly string[] Names = { "ALPHA", "BETA", "GAMMA" };

		public void Execute(object in_runtime_parm1, IRuntimePStepContext in_runtime_parm2, GlobData in_globdata, FIELDS_IA import, FIELDS_OA export)
		{
			IefRuntimeParm1 = in_runtime_parm1;
			IefRuntimeParm2 = in_runtime_parm2;
			Globdata = in_globdata;

			export.Expgrp_MA = Names.Length;
			for (int i = 0; i < Names.Length; i++)
				export.ExpName[i] = Names[i];

			string command = Globdata.GetStateData().GetCommand().Trim();
			if (command == "DOUBLE")
			{
				export.Total = import.Amount * 2;
			}
			else if (command == "PICK" || command == "VARY")
			{
				for (int i = 0; i < Names.Length; i++)
					if (TIRGSEL.Execute(IefRuntimeParm1, IefRuntimeParm2, Globdata, (command == "PICK" ? import.ImpSel : import.VarySel)[i][0], TIRGSEL.CHECK_HIGHLIGHTED))
						export.Result = Names[i];
			}
			else if (command == "TOP" || command == "BOTTOM" || command == "LINK" || command == "TOOL")
			{
				export.Result = command;
			}
			else if (command == "ASK")
			{
				export.Result = MessageBox.Execute(IefRuntimeParm1, IefRuntimeParm2, Globdata,
					"Keep the amount?", "Amount", "YesNo", 1, "Question", "Application", 0);
			}
			else if (command == "DOT")
			{
				object button = Invoker.InvokeMethod(IefRuntimeParm2.GetApplicationObject(), "GUIObject", Globdata,
					new Type[] { typeof(string) }, new object[] { "FIELDS_WINDOW.DOUBLE" }, typeof(object), false, IefRuntimeParm1, IefRuntimeParm2);
				string caption = (string)Invoker.GetProperty(button, "Caption", Globdata, null, typeof(string), false, IefRuntimeParm1, IefRuntimeParm2);
				Invoker.SetProperty(button, "Caption", Globdata, caption + " again", null, IefRuntimeParm1, IefRuntimeParm2);
				int left = (int)Invoker.InvokeMethod(IefRuntimeParm2.GetApplicationObject(), "GetLeft", Globdata,
					new Type[] { typeof(string) }, new object[] { "FIELDS_WINDOW.RESULT()" }, typeof(int), false, IefRuntimeParm1, IefRuntimeParm2);
				export.Result = caption + " at " + left;
			}
			else if (command == "RETRY" || command == "DEFER")
			{
				IDBMSManager dbms = Globdata.GetDBMSData().GetDBMSManager();
				for (int i = command == "RETRY" ? 1 : 0; i < 2; i++)
				{
					IAbstractCommand insert = dbms.GetCommand(Globdata, IefRuntimeParm2, "lorrevex",
						command == "RETRY" ? "INSERT INTO sample_rows (id) VALUES (?)" : "INSERT INTO deferred_rows (id) VALUES (?)");
					insert.InsertParameter();
					insert.BindParameter(1, (int)import.Amount);
					insert.ExecuteNonQuery();
					insert.Close();
				}
				if (command == "RETRY" && Globdata.GetStateData().GetTransactionRetryCount() == 0)
					Globdata.GetErrorData().SetStatus(ErrorData.StatusRetryTranRequested);
			}
		}
	}
}
