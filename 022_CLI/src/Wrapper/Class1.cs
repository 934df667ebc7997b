/*
 * Declares Class1, an empty public class in the Wrapper namespace.
 */
namespace Wrapper
{
    public class Class1
    {
	}
}
