/*
 * Event arguments carrying one read-only Type string set at construction.
 */
using System;
using System.Web;
using System.Web.SessionState;


using bravavia.gen.fmrt;
using bravavia.gen.wmrt;

namespace bravavia.gen.aspx.browser
{	
	public class MenuArgs : System.EventArgs 	
	{		
		private string _Type;
		public string Type
		{
			get
			{
				return _Type;
			}
		}
		public MenuArgs(string type)
		{
			_Type = type;
		}
	}
}
