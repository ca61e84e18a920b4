/*
 * Returns fixed system, user and terminal identifiers. UserExit pads or cuts each one to eight
 * characters.
 */
using System.Security.Principal;
using bravavia.gen.csu.dispatcher;
using bravavia.gen.csu.trace;

namespace bravavia.gen.exits.amrt
{
	public class SessionIdExit
	{
		public static string SystemId 
		{
			get
			{
				return "WIN32";
			}
		}
		
		public static string UserId 
		{
			get 
			{ 
				return "USERID"; 
			}
		}

		public static string TerminalId 
		{
			get 
			{ 
				return "DOMAIN"; 
			}
		}
	}	
}
