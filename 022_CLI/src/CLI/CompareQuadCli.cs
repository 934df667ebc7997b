/*
 * Orders QuadripoleCLI objects by ascending Id; a null argument throws NullReferenceException.
 */
using System;
using System.Collections.Generic;

namespace CLI;

public class CompareQuadCli : Comparer<QuadripoleCLI>
{
	public override int Compare(QuadripoleCLI a, QuadripoleCLI b)
	{
		int result = a.Id.CompareTo(b.Id);
		GC.KeepAlive(this);
		return result;
	}
}
