namespace bravavia.gen.wmrt
{
	/// <summary>
	/// There is a resource handler that is shared by the various runtimes.  This class is created on a per resource basis,
	/// implying its content can be Runtime dependent.
	/// </summary>

	public class ResourceHelper
	{
		virtual public object Request
		{
			get
			{
				return null;
			}
		}

		virtual public object Response
		{
			get
			{
				return null;
			}
		}
	}
}
