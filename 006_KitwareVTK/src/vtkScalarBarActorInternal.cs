/*
 * Declares a managed wrapper type for a native class and gives it no methods of its own. It can
 * only adopt an existing native pointer through its constructor, and its static constructor
 * registers the type with the mummy runtime.
 */
namespace Kitware.VTK
{
  using System;

  public class vtkScalarBarActorInternal : 
    WrappedObject
  {
    public const string MRFullTypeName = "Kitware.VTK.vtkScalarBarActorInternal";
    public vtkScalarBarActorInternal(IntPtr rawCppThis, bool callDisposalMethod, bool strong) :
      base(rawCppThis, callDisposalMethod, strong)
    {
    }

    protected override void Dispose(bool disposing)
    {
      base.Dispose(disposing);
    }

    public static readonly string MRClassNameKey = "class vtkScalarBarActorInternal";
    static vtkScalarBarActorInternal()
    {
      Kitware.mummy.Runtime.Methods.RegisterType(System.Reflection.Assembly.GetExecutingAssembly(),
                                                 MRClassNameKey,
                                                 Type.GetType(MRFullTypeName));
    }

  }
}
