namespace bravavia.gen.abrt.functions
{

	using bravavia.gen.vwrt;
	using bravavia.gen.vwrt.types;

	/// <summary>
	/// RANDOM NUMBER
	/// This function will random double number
	/// Return type is Double.
	/// </summary>

	public class RandomDoubleNumber
	{
        /// <summary>
        /// One shared generator per class, so calls do not restart from the same time-based seed.
        /// </summary>
        private static System.Random random = new System.Random();

		public static double Execute(object rp1, IRuntimePStepContext rp2, GlobData globdata)
		{
			globdata.GetErrorData().SetFunctionName("RandomDoubleNumber");
			globdata.GetErrorData().SetErrorMessage("");
			globdata.GetErrorData().SetErrorMessageNumber(0);
			// The result is in the range 0 inclusive to 1 exclusive.
			lock (random)
			{
				return random.NextDouble();
			}
		}
	}
}
