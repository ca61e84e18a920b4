namespace bravavia.gen.odc.coopflow {
	/// <summary>
	/// An enumeration of possible asynchronous call states.
	/// </summary>
	public enum FlowStatus {Ready = 0 , NotReady = 1 , InvalidId = 2}
}
