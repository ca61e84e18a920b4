using System;
using System.Text;

using bravavia.gen.wmrt;
using bravavia.gen.fmrt;

namespace bravavia.gen.aspx.browser
{
	public class MenuStringBuilder	
	{
		/// <summary>
		/// '&amp;', '&lt;', '&gt;' and '"' are replaced; '&amp;' comes first so the entities
		/// written by later pairs are not escaped again.
		/// </summary>
		protected String[][] specialChars = {
								new String[2] {"&", "&amp;"},
								new String[2] {"<", "&lt;"},
								new String[2] {">", "&gt;"},
								new String[2] {"\"", "&quot;"} };


		/// <summary>
		/// Returns the value with special characters substituted (e.g. '<' -> '&lt;')
		/// </summary>
		/// <param name="value">string</param>
		/// <returns>string</returns>
		public String SpecialCharSubstitution(String value) 
		{			
			StringBuilder newValue = new StringBuilder(value);

			// Each pair is applied to the whole string in turn, so a later pair also sees the
			// output of earlier ones.
			for (int i = 0; i < specialChars.Length; i++) 
			{
				newValue.Replace(specialChars[i][0], specialChars[i][1]);								
			}

			return newValue.ToString();
		}

		#region Properties
		private StringBuilder _DisabledbyBuffer;
		public StringBuilder DisabledbyBuffer
		{
			get
			{
				return _DisabledbyBuffer;
			}
			set
			{
				_DisabledbyBuffer = value;
			}
		}	
		
		private StringBuilder _Buffer;
		public StringBuilder Buffer
		{
			get
			{
				return _Buffer;
			}
			set
			{
				_Buffer = value;
			}
		}	

		/// <summary>
		/// True means the next AppendComma writes nothing; it must be set to true each time a fresh
		/// Buffer is started.
		/// </summary>
		private bool _FirstComma;
		public bool FirstComma
		{
			get
			{
				return _FirstComma;
			}
			set
			{
				_FirstComma = value;
			}
		}			
		#endregion Properties

		#region Buffer Append Functions
		public void AppendComma()
		{
			//append comma once
			if (!_FirstComma)
				_Buffer.Append(",");

			_FirstComma = false;
		}

		public void AppendDQuotedValue(string value)
		{
			AppendComma();
			_Buffer.Append("\"");
			_Buffer.Append(value);
			_Buffer.Append("\"");
		}

		/// <summary>
		/// Writes no separator, so a caller placing this after another value must call AppendComma
		/// itself.
		/// </summary>
		public void AppendBoolValue(bool bValue)
		{
			_Buffer.Append(bValue ? "true" : "false");
		}

		public void AppendValue(string value)
		{
			AppendComma();
			_Buffer.Append(value);
		}
		#endregion Buffer Append Functions
	}
}
