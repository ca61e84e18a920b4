/*
 * Decides how a server error is handled: ServerError returns the static failAction, which starts
 * at PROPAGATE_ERR (0) and is not assigned again anywhere in this class, so every call returns 0.
 */
namespace bravavia.gen.exits.scrt
{
    //============================================================================
    //  SrvrErrorExit SRVR-Exit
    //============================================================================
    public class SrvrErrorExit
    {
        public const int PROPAGATE_ERR = 0;
        public const int NOTPROPAGATE_ERR = 1;

        public const int CFBUILD = 0;
        public const int XFAL = 1;
        public const int XERR = 2;

        private static int failAction = PROPAGATE_ERR;
	
        public static int ServerError(
            string toPstep,
            string fromPstep,
            string errorList,
            int failureType
            )
        {
            return failAction;
        }
    }
}
