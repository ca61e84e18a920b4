/*
 * Contract for pooled objects: a settable pool name and a reset method.
 */
using System;

namespace bravavia.gen.csu
{
	public interface IPoolable
	{
		String PoolName { get; set; }
		void reset();
	}
}
