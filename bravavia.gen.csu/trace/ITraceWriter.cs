/*
 * Single-method sink that receives each formatted trace line from the tracing code.
 */
namespace bravavia.gen.csu.trace
{
    public interface ITraceWriter
    {
        void WriteLine(string message);
    }
}
