/*
 * Holds the data-source descriptions read from datasourceinfo.xml as a list of entries. Each entry
 * carries a logical name, assembly and type names, a DBMS name and a connection string. The list
 * can be filled by XmlSerializer through its attributes or built by hand from an XmlNode, and is
 * searched by logical name. Each entry can also give a copy of its connection string with any
 * password value masked for display.
 */
namespace bravavia.gen.abrt.manager {
	using System;
	using System.Text;
	using System.Text.RegularExpressions;
	using System.Xml;
	using System.Xml.Serialization;
	
	[XmlType(TypeName = "DataSources")]
	public class DataSourceInfoList
	{
		/// <summary>
		/// Each DataSource child element deserializes into one array element, in document order.
		/// </summary>
		[XmlElement(ElementName = "DataSource")]
		public DataSourceInfo[] dataSources;
		
		public DataSourceInfoList() 
		{
			this.dataSources = new DataSourceInfo[0];
		}


        /// <summary>
        /// Only direct DataSource children of node are read, since SelectNodes with a bare name is
        /// evaluated relative to node.
        /// </summary>
        public DataSourceInfoList(XmlNode node)
        {
            XmlNodeList list = node.SelectNodes("DataSource");
            this.dataSources = new DataSourceInfo[list.Count];
            for (int loop = 0; loop < list.Count; loop ++)
            {
                this.dataSources[loop] = new DataSourceInfo(list[loop]);
            }
        }

		public int Length
		{
			get
			{
				if(this.dataSources == null)
				{
					return 0;
				}
				else
				{
					return this.dataSources.Length;
				}
			}
		}
		
		/// <summary>
		/// The getter scans in order and returns the first entry whose LogicalName equals index
		/// under case-sensitive ordinal comparison, or null. The setter copies the array into one a
		/// slot longer and stores value in that last slot, so each set costs a full copy.
		/// </summary>
		public DataSourceInfo this[string index]
		{
			get
			{
				if (this.dataSources != null)
				{
				    foreach(DataSourceInfo ds in this.dataSources)
				    {
				        if(ds.LogicalName == index)
				        {
				            return ds;
				        }
				    } 
				}
				return null;
			}
			set
			{
				DataSourceInfo[] newDataSources = new DataSourceInfo[this.dataSources.Length + 1];
				Array.Copy(this.dataSources, newDataSources, this.dataSources.Length);
				newDataSources[newDataSources.Length - 1] = value;
				this.dataSources = newDataSources;
			}
		}
		
		public override String ToString()
		{
			StringBuilder locBuf = new StringBuilder();
			locBuf.Append("DataSourceInfoList: ");
			if (this.dataSources == null)
			{
				locBuf.Append("null dataSources");
			}
			else
			{
				locBuf.Append("DataSourceInfo: Length=" + this.dataSources.Length);
				foreach(DataSourceInfo info in this.dataSources)
				{
				    locBuf.Append("DataSourceInfo (LogicalName=\"" + info.LogicalName + "\"");
				    locBuf.Append(", DataSourceAssemblyName=\"" + info.DataSourceAssemblyName + "\"");
				    locBuf.Append(", DataSourceTypeName=\"" + info.DataSourceTypeName + "\"");
				    locBuf.Append(", DBMSName=\"" + info.DBMSName + "\"), ");
				    locBuf.Append(", ConnectionString=\"" + info.DisplayConnectionString + "\"), ");
				}
			}
			return locBuf.ToString();
		}
	}
	
	/// <summary>
	/// represents info on a type of DataSource (name, assembly name, type name, and DBMSName)
	/// </summary>
	public class DataSourceInfo
	{
		/// <summary>
		/// Name is read from an XML attribute; the remaining public fields map to child elements of
		/// the same name.
		/// </summary>
		[XmlAttribute("Name")]
		public String LogicalName = "";
		public String DataSourceAssemblyName = "";
		public String DataSourceTypeName = "";
		public String DBMSName = "";
		public String ConnectionString = "";
		[XmlIgnore]
        private String myDisplayConnectionString = "";

		public DataSourceInfo() 
		{
        }
        
		/// <summary>
		/// Reads the same shape by hand. Child elements with other names are skipped, and a
		/// repeated element keeps its last value.
		/// </summary>
		public DataSourceInfo(XmlNode node)
		{
            foreach(XmlAttribute attribute in node.Attributes)
            {
                if(attribute.Name == "Name")
                    this.LogicalName = attribute.Value;
            }
            for(int loop = 0; loop <  node.ChildNodes.Count; loop++)
            {
                XmlNode child = node.ChildNodes[loop];
                if(child.Name == "ConnectionString")
                    this.ConnectionString = child.InnerText;
                else if(child.Name == "DataSourceAssemblyName")
                    this.DataSourceAssemblyName = child.InnerText;
                else if(child.Name == "DataSourceTypeName")
                    this.DataSourceTypeName = child.InnerText;
                else if(child.Name == "DBMSName")
                    this.DBMSName = child.InnerText;                
            }			
		}
        
        [System.Xml.Serialization.XmlIgnore]
		public string DisplayConnectionString
		{
			get
			{
				// The masked text is computed on first read and then cached, so later changes to
				// ConnectionString are not reflected.
				if(String.Empty == myDisplayConnectionString)
				{
					const string rePassword = @"\s*(password|pwd)\s*(=)";
					Regex reScanner		= new Regex(rePassword,RegexOptions.IgnoreCase | RegexOptions.Compiled);
					
					Match match			= reScanner.Match(ConnectionString);
					if(!match.Success)
					{
						// no password was present, so just the original
						myDisplayConnectionString = ConnectionString;
					}
					else
					{
						// provide eight asterisks to make sure no-one knows how long the password is.
						int pwdEnd			= match.Groups[2].Captures[0].Index;
						// Keeps everything through the '=' of the first password or pwd key, then
						// eight asterisks, then the text from the next ';' on. In
						// "Server=db;Password=abc;User=u" the '=' is at 18 and the next ';' at 22,
						// giving "Server=db;Password=********;User=u". With no later ';', as in
						// "Pwd=x", the result is "Pwd=********".
						myDisplayConnectionString = ConnectionString.Substring(0,pwdEnd+1) + "********";
						
						// now add the rest (anything after the next semi-colon or nothing at all if the colon was not present);
						int printTail		= ConnectionString.IndexOf(';',pwdEnd);
						if(-1 != printTail)
							myDisplayConnectionString += ConnectionString.Substring(printTail);
					}
				}
				return myDisplayConnectionString;
			}
		}
	}
}
