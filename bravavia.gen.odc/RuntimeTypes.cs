namespace bravavia.gen.odc {
	/// <summary>
	/// An enumeration of distribution configurations -- describing where a
	/// distribution is running.
	/// </summary>
	public enum RuntimeTypes {	Unknown = 0 ,
								/// <summary>
								/// Unknown is 0, so an unset field of this type reads as Unknown.
								/// </summary>
								Client = 1 ,
								Server = 2 ,
								Proxy = 3}
}
