using System;
using System.Data.Odbc;

namespace bravavia.gen.abrt.manager
{
	/// <summary>
	/// The rows of a query; reading a column with no current row is "No data found".
	/// </summary>
	public class AdoNetResultSet : IAbstractResultSet
	{
		private OdbcDataReader reader;
		private bool onRow;

		public AdoNetResultSet(OdbcDataReader reader)
		{
			this.reader = reader;
		}

		public bool MoveNext()
		{
			return onRow = reader.Read();
		}

		public object GetValue(int i)
		{
			CheckRow();
			return reader.GetValue(i - 1);
		}

		public bool IsNull(int i)
		{
			CheckRow();
			return reader.IsDBNull(i - 1);
		}

		private void CheckRow()
		{
			if (!onRow)
				throw new Exception("No data found");
		}

		public void Close()
		{
			reader.Close();
		}

		/// <summary>
		/// The number of columns of a row.
		/// </summary>
		public int Count()
		{
			return reader.FieldCount;
		}
	}
}
