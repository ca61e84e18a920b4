/*
 * Defines ComPlusTxMException, a GenException built from a message, or from an empty message when
 * none is given.
 */
namespace bravavia.gen.abrt
{
    using bravavia.gen.csu.exception;
    using System;
    
	public class ComPlusTxMException : GenException
	{
        public ComPlusTxMException(String message) : base(message)
		{
		}
        
     
        public ComPlusTxMException() : base("")
        {
        }
	}
}
