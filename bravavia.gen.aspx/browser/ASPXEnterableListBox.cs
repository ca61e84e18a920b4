/*
 * A list box that differs from its base only in reporting its control type as "EnterableListBox".
 */
using System.Web.UI;

namespace bravavia.gen.aspx.browser
{
	public class ASPXEnterableListBox : ASPXListBox
	{
		public override string GetControlType()
		{
			return "EnterableListBox";
		}
	}
}
