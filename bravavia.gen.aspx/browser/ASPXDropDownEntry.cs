/*
 * Behaves exactly like the no-entry drop-down, except that it reports its control type as
 * "DropDownEntry".
 */
namespace bravavia.gen.aspx.browser{
public class ASPXDropDownEntry : ASPXDropDownNoEntry {
    public override string GetControlType() { return "DropDownEntry"; }
}


}
