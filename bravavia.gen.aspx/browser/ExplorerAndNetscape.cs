/*
 * Two Browser subclasses that add nothing beyond their empty constructors.
 */
using System.Web;
using bravavia.gen.wmrt;
using bravavia.gen.fmrt;

namespace bravavia.gen.aspx.browser
{
	public class Explorer : Browser
	{
		public Explorer()
		{
		}
	}

	public class Netscape : Browser
	{
		public Netscape()
		{
		}
	}
}
