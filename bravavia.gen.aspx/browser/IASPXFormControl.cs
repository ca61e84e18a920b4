/*
 * Form control contract that adds reading the raw client value and building a movement script for
 * an offset.
 */
using System.Web;

using bravavia.gen.wmrt;
namespace bravavia.gen.aspx.browser
{
    public interface IASPXFormControl : IFormControl
    {
        string GetValueFromClient();

        string GetControlMovingScript(string offset);
    }
}
