/*
 * Contract that reports whether method tracing and detail tracing are on.
 */
namespace bravavia.gen.fmrt
{
	public interface Traceable
	{
		bool isTracingMethods();
		bool isTracingDetails();
	}
}
