namespace bravavia.gen.abrt.functions
{

	using bravavia.gen.vwrt;
	using bravavia.gen.vwrt.types;

	/// <summary>
	/// RANDOM NUMBER
	/// This function will return a random non-negative integer number
	/// Return type is Integer.
	/// </summary>

	public class RandomLongNumber
	{
        /// <summary>
        /// Separate from the generator used for random doubles.
        /// </summary>
        private static System.Random random = new System.Random();

		public static int Execute(object rp1, IRuntimePStepContext rp2, GlobData globdata)
		{
			globdata.GetErrorData().SetFunctionName("RandomLongNumber");
			globdata.GetErrorData().SetErrorMessage("");
			globdata.GetErrorData().SetErrorMessageNumber(0);
            // Returns a value from 0 up to int.MaxValue - 1; never negative.
            lock (random)
            {
                return random.Next();
            }
		}
	}
}
