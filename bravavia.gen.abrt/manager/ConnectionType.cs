/*
 * Kind of connection passed to a transaction manager's Enlist and Retrieve.
 */
namespace bravavia.gen.abrt.manager
{ 
	public enum ConnectionType
	{
		TypeUnknown,
		TypeAdoNet
	}
}
