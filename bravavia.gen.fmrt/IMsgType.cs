namespace bravavia.gen.fmrt
{
  public class IMsgType
  {
    /// <summary>
    /// Message categories, numbered one to eight.
    /// </summary>
    public const int       CONFIRM = 1;
    public const int       WARNING = 2;
    public const int         ERROR = 3;
    public const int         FATAL = 4;
    public const int          PVAL = 5;
    public const int         INPUT = 6;
    public const int          EDIT = 7;
    public const int          INFO = 8;

// Window status types     
    public const short WR_PVAL_ERROR  = 1;    // indicates a pvalid error
    /// <summary>
    /// Window status codes, distinct from the message categories above though the values overlap.
    /// </summary>
    public const short WR_INPUT_REQD  = 2;    // indicates input required error
    public const short WR_DD_REQD     = 3;    // indicates an invalid code 
                                              // frm a drop down box
    public const short WR_RB_REQD     = 4;    // indicates an invalid code 
                                              // from a radio button
    public const short WR_EPTRN_ERROR = 5;    // indicates that an edit (input)
                                              //  or output pattern error
  }
}
