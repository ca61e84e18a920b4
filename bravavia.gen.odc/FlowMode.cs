namespace bravavia.gen.odc {
	/// <summary>
	/// An enumeration of possible ways to call a procedure.
	/// </summary>
	public enum FlowMode	{Sync = 1,
							 /// <summary>
							 /// AsyncPoll: the caller keeps a token and later checks for and
							 /// retrieves the reply.
							 /// </summary>
							 AsyncPoll = 2,
							 /// <summary>
							 /// AsyncFF: fire and forget, no reply is collected.
							 /// </summary>
							 AsyncFF = 3}
}
