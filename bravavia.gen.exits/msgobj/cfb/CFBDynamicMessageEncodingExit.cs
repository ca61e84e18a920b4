/*
 * Names the code page for messages to the server: UTF-8's, 65001, whatever transaction is passed.
 */
using System.Text;
using bravavia.gen.csu.dispatcher;
using bravavia.gen.csu.trace;

namespace bravavia.gen.exits.msgobj.cfb
{
	public class CFBDynamicMessageEncodingExit
	{
		public CFBDynamicMessageEncodingExit()
		{
		}

        public static int ServerCodePage(string tran)
        {
            return Encoding.UTF8.CodePage;
        }
	}
}
