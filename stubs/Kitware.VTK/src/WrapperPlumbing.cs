// Stand-in for the VTK .NET wrapper (Kitware.VTK): what the generated wrapper classes of
// 006_KitwareVTK build on. These are PLAIN STAND-INS: the pointer constructors of the base
// classes, the mummy runtime's type registry, and the base classes those wrappers derive from,
// with the virtual members they override. There is no native VTK here, so the wrappers' own
// P/Invoke calls fail when called; nothing in the project calls them.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace Kitware.mummy.Runtime
{
    public static partial class Methods
    {
        private static readonly Dictionary<string, Type> s_types = new Dictionary<string, Type>();

        /// <summary>Notes which wrapper type stands for a native class name.</summary>
        public static void RegisterType(Assembly assembly, string classNameKey, Type type)
        {
            lock (s_types)
            {
                s_types[classNameKey] = type;
            }
        }

        /// <summary>Would wrap a native object; there is no native VTK runtime to ask for its class.</summary>
        public static Kitware.VTK.WrappedObject CreateWrappedObject(uint mteStatus, uint mteIndex, uint rawRefCount, IntPtr rawCppThis, bool callDisposalMethod, out bool createCalledDispose)
        {
            throw new NotSupportedException("No native VTK runtime: native objects cannot be wrapped");
        }
    }
}

namespace Kitware.VTK
{
    // Pointer constructors along the chains the wrappers derive from.
    public partial class vtkAlgorithm
    {
        public vtkAlgorithm() { }
        public vtkAlgorithm(IntPtr rawCppThis, bool callDisposalMethod, bool strong) : base(rawCppThis, callDisposalMethod, strong) { }
    }

    public partial class vtkImageAlgorithm
    {
        public vtkImageAlgorithm() { }
        public vtkImageAlgorithm(IntPtr rawCppThis, bool callDisposalMethod, bool strong) : base(rawCppThis, callDisposalMethod, strong) { }
    }

    public partial class vtkImageReader2
    {
        public vtkImageReader2() { }
        public vtkImageReader2(IntPtr rawCppThis, bool callDisposalMethod, bool strong) : base(rawCppThis, callDisposalMethod, strong) { }
    }

    public partial class vtkPolyDataAlgorithm
    {
        public vtkPolyDataAlgorithm() { }
        public vtkPolyDataAlgorithm(IntPtr rawCppThis, bool callDisposalMethod, bool strong) : base(rawCppThis, callDisposalMethod, strong) { }
    }

    public partial class vtkUnstructuredGridAlgorithm
    {
        public vtkUnstructuredGridAlgorithm() { }
        public vtkUnstructuredGridAlgorithm(IntPtr rawCppThis, bool callDisposalMethod, bool strong) : base(rawCppThis, callDisposalMethod, strong) { }
    }

    public partial class vtkAbstractMapper
    {
        public vtkAbstractMapper() { }
        public vtkAbstractMapper(IntPtr rawCppThis, bool callDisposalMethod, bool strong) : base(rawCppThis, callDisposalMethod, strong) { }
    }

    public partial class vtkAbstractMapper3D
    {
        public vtkAbstractMapper3D() { }
        public vtkAbstractMapper3D(IntPtr rawCppThis, bool callDisposalMethod, bool strong) : base(rawCppThis, callDisposalMethod, strong) { }

        public virtual double[] GetBounds()
        {
            // Gives null in this stub, unlike VTK, which returns the six bounds xmin, xmax, ymin,
            // ymax, zmin, zmax; the IntPtr overload below likewise writes nothing into the buffer
            // it is given.
            return null;
        }

        public virtual void GetBounds(IntPtr bounds)
        {
        }
    }

    public partial class vtkCollection
    {
        public vtkCollection() { }
        public vtkCollection(IntPtr rawCppThis, bool callDisposalMethod, bool strong) : base(rawCppThis, callDisposalMethod, strong) { }
    }

    public partial class vtkAbstractTransform
    {
        public vtkAbstractTransform() { }
        public vtkAbstractTransform(IntPtr rawCppThis, bool callDisposalMethod, bool strong) : base(rawCppThis, callDisposalMethod, strong) { }
    }

    public partial class vtkHomogeneousTransform
    {
        public vtkHomogeneousTransform() { }
        public vtkHomogeneousTransform(IntPtr rawCppThis, bool callDisposalMethod, bool strong) : base(rawCppThis, callDisposalMethod, strong) { }
    }

    public partial class vtkLinearTransform
    {
        public vtkLinearTransform() { }
        public vtkLinearTransform(IntPtr rawCppThis, bool callDisposalMethod, bool strong) : base(rawCppThis, callDisposalMethod, strong) { }

        /// <summary>
        /// Leaves outNms unchanged in this stub, whereas VTK appends each transformed normal to it;
        /// TransformVectors below is equally empty here instead of appending transformed vectors.
        /// </summary>
        public virtual void TransformNormals(vtkDataArray inNms, vtkDataArray outNms)
        {
        }

        public virtual void TransformVectors(vtkDataArray inVrs, vtkDataArray outVrs)
        {
        }
    }

    public partial class vtkTransform
    {
        public vtkTransform() { }
        public vtkTransform(IntPtr rawCppThis, bool callDisposalMethod, bool strong) : base(rawCppThis, callDisposalMethod, strong) { }
    }

    // Base classes of the wrappers, with the members they override.
    public partial class vtkMultiBlockDataSetAlgorithm : vtkAlgorithm
    {
        public vtkMultiBlockDataSetAlgorithm() { }
        public vtkMultiBlockDataSetAlgorithm(IntPtr rawCppThis, bool callDisposalMethod, bool strong) : base(rawCppThis, callDisposalMethod, strong) { }
    }

    public partial class vtkStreamingDemandDrivenPipeline : vtkObject
    {
        public vtkStreamingDemandDrivenPipeline() { }
        public vtkStreamingDemandDrivenPipeline(IntPtr rawCppThis, bool callDisposalMethod, bool strong) : base(rawCppThis, callDisposalMethod, strong) { }
    }

    public partial class vtkProgressObserver : vtkObject
    {
        public vtkProgressObserver() { }
        public vtkProgressObserver(IntPtr rawCppThis, bool callDisposalMethod, bool strong) : base(rawCppThis, callDisposalMethod, strong) { }

        /// <summary>
        /// Does nothing in this stub, whereas VTK records the amount and fires a progress event to
        /// its observers.
        /// </summary>
        public virtual void UpdateProgress(double amount)
        {
        }
    }

    public partial class vtkWarpVector : vtkAlgorithm
    {
        public vtkWarpVector() { }
        public vtkWarpVector(IntPtr rawCppThis, bool callDisposalMethod, bool strong) : base(rawCppThis, callDisposalMethod, strong) { }
    }

    public partial class vtkContourGrid : vtkPolyDataAlgorithm
    {
        public vtkContourGrid() { }
        public vtkContourGrid(IntPtr rawCppThis, bool callDisposalMethod, bool strong) : base(rawCppThis, callDisposalMethod, strong) { }
    }

    public partial class vtkThreadedSynchronizedTemplates3D : vtkPolyDataAlgorithm
    {
        public vtkThreadedSynchronizedTemplates3D() { }
        public vtkThreadedSynchronizedTemplates3D(IntPtr rawCppThis, bool callDisposalMethod, bool strong) : base(rawCppThis, callDisposalMethod, strong) { }
    }

    public partial class vtkGenericMovieWriter : vtkImageAlgorithm
    {
        public vtkGenericMovieWriter() { }
        public vtkGenericMovieWriter(IntPtr rawCppThis, bool callDisposalMethod, bool strong) : base(rawCppThis, callDisposalMethod, strong) { }

        /// <summary>
        /// Empty in this stub, whereas VTK declares Start, Write and End abstract, so each concrete
        /// movie writer opens, adds frames to and closes its own output.
        /// </summary>
        public virtual void Start() { }
        public virtual void Write() { }
        public virtual void End() { }
    }

    public partial class vtkAbstractCellLinks : vtkObject
    {
        public vtkAbstractCellLinks() { }
        public vtkAbstractCellLinks(IntPtr rawCppThis, bool callDisposalMethod, bool strong) : base(rawCppThis, callDisposalMethod, strong) { }

        /// <summary>
        /// Empty bodies and a memory size of 0 in this stub; in VTK these members are abstract, and
        /// each kind of cell links builds, copies, resets and measures its own structure.
        /// </summary>
        public virtual void BuildLinks(vtkDataSet ds) { }
        public virtual void DeepCopy(vtkAbstractCellLinks src) { }
        public virtual void Initialize() { }
        public virtual void Reset() { }
        public virtual void Squeeze() { }
        public virtual uint GetActualMemorySize() { return 0; }
    }

    public partial class vtkFrameBufferObjectBase : vtkObject
    {
        public vtkFrameBufferObjectBase() { }
        public vtkFrameBufferObjectBase(IntPtr rawCppThis, bool callDisposalMethod, bool strong) : base(rawCppThis, callDisposalMethod, strong) { }

        public virtual IntPtr GetLastSize() { return IntPtr.Zero; }
        public virtual void GetLastSize(ref int width, ref int height) { }
        public virtual void GetLastSize(IntPtr size) { }
    }

    public partial class vtkCellGridQuery : vtkObject
    {
        public vtkCellGridQuery() { }
        public vtkCellGridQuery(IntPtr rawCppThis, bool callDisposalMethod, bool strong) : base(rawCppThis, callDisposalMethod, strong) { }

        public virtual void Initialize() { }
        public virtual void FinalizeWrapper() { }
    }

    public partial class vtkCellGridResponderBase : vtkObject
    {
        public vtkCellGridResponderBase() { }
        public vtkCellGridResponderBase(IntPtr rawCppThis, bool callDisposalMethod, bool strong) : base(rawCppThis, callDisposalMethod, strong) { }
    }

    public partial class vtkAbstractVolumeMapper : vtkAbstractMapper3D
    {
        public vtkAbstractVolumeMapper() { }
        public vtkAbstractVolumeMapper(IntPtr rawCppThis, bool callDisposalMethod, bool strong) : base(rawCppThis, callDisposalMethod, strong) { }
    }

    public partial class vtkVolumeMapper : vtkAbstractVolumeMapper
    {
        public vtkVolumeMapper() { }
        public vtkVolumeMapper(IntPtr rawCppThis, bool callDisposalMethod, bool strong) : base(rawCppThis, callDisposalMethod, strong) { }

        /// <summary>
        /// Each setter of this stub stores nothing, so each getter below returns a fixed 0 or null
        /// whatever was set, while VTK keeps the values and returns them; GetCroppingRegionPlanes,
        /// for one, gives null instead of six plane positions.
        /// </summary>
        public virtual void SetInputData(vtkDataSet arg0) { }
        public virtual void SetInputData(vtkImageData arg0) { }
        public virtual void SetInputData(vtkRectilinearGrid arg0) { }
        public virtual void SetScalarMode(int mode) { }
        public virtual void SetBlendMode(int mode) { }
        public virtual int GetBlendMode() { return 0; }
        public virtual void SetCropping(int arg0) { }
        public virtual int GetCropping() { return 0; }
        public virtual void SetCroppingRegionFlags(int mode) { }
        public virtual int GetCroppingRegionFlags() { return 0; }
        public virtual void SetCroppingRegionPlanes(double arg1, double arg2, double arg3, double arg4, double arg5, double arg6) { }
        public virtual void SetCroppingRegionPlanes(IntPtr planes) { }
        public virtual double[] GetCroppingRegionPlanes() { return null; }
        public virtual void GetCroppingRegionPlanes(IntPtr planes) { }
        public virtual void SelectScalarArray(int arrayNum) { }
        public virtual void SelectScalarArray(string arrayName) { }
        public virtual string GetArrayName() { return null; }
        public virtual int GetArrayId() { return 0; }
        public virtual int GetArrayAccessMode() { return 0; }
        /// <summary>
        /// Has an empty body in this stub, whereas in VTK it is abstract and each concrete volume
        /// mapper renders the volume for the renderer.
        /// </summary>
        public virtual void Render(vtkRenderer ren, vtkVolume vol) { }
        public virtual void ReleaseGraphicsResources(vtkWindow arg0) { }
    }

    public partial class vtkOSPRayVolumeInterface : vtkVolumeMapper
    {
        public vtkOSPRayVolumeInterface() { }
        public vtkOSPRayVolumeInterface(IntPtr rawCppThis, bool callDisposalMethod, bool strong) : base(rawCppThis, callDisposalMethod, strong) { }
    }

    public partial class vtkViewNode : vtkObject
    {
        public vtkViewNode() { }
        public vtkViewNode(IntPtr rawCppThis, bool callDisposalMethod, bool strong) : base(rawCppThis, callDisposalMethod, strong) { }

        public virtual void Render(bool prepass) { }
        public virtual void Invalidate(bool prepass) { }
    }

    public partial class vtkActorNode : vtkViewNode
    {
        public vtkActorNode() { }
        public vtkActorNode(IntPtr rawCppThis, bool callDisposalMethod, bool strong) : base(rawCppThis, callDisposalMethod, strong) { }
    }

    public partial class vtkCameraNode : vtkViewNode
    {
        public vtkCameraNode() { }
        public vtkCameraNode(IntPtr rawCppThis, bool callDisposalMethod, bool strong) : base(rawCppThis, callDisposalMethod, strong) { }
    }

    public partial class vtkLightNode : vtkViewNode
    {
        public vtkLightNode() { }
        public vtkLightNode(IntPtr rawCppThis, bool callDisposalMethod, bool strong) : base(rawCppThis, callDisposalMethod, strong) { }
    }

    public partial class vtkMapperNode : vtkViewNode
    {
        public vtkMapperNode() { }
        public vtkMapperNode(IntPtr rawCppThis, bool callDisposalMethod, bool strong) : base(rawCppThis, callDisposalMethod, strong) { }
    }

    public partial class vtkPolyDataMapperNode : vtkMapperNode
    {
        public vtkPolyDataMapperNode() { }
        public vtkPolyDataMapperNode(IntPtr rawCppThis, bool callDisposalMethod, bool strong) : base(rawCppThis, callDisposalMethod, strong) { }
    }

    public partial class vtkVolumeMapperNode : vtkMapperNode
    {
        public vtkVolumeMapperNode() { }
        public vtkVolumeMapperNode(IntPtr rawCppThis, bool callDisposalMethod, bool strong) : base(rawCppThis, callDisposalMethod, strong) { }
    }

    public partial class vtkVolumeNode : vtkViewNode
    {
        public vtkVolumeNode() { }
        public vtkVolumeNode(IntPtr rawCppThis, bool callDisposalMethod, bool strong) : base(rawCppThis, callDisposalMethod, strong) { }
    }

    public partial class vtkWindowNode : vtkViewNode
    {
        public vtkWindowNode() { }
        public vtkWindowNode(IntPtr rawCppThis, bool callDisposalMethod, bool strong) : base(rawCppThis, callDisposalMethod, strong) { }
    }

    public partial class vtkRendererNode : vtkViewNode
    {
        public vtkRendererNode() { }
        public vtkRendererNode(IntPtr rawCppThis, bool callDisposalMethod, bool strong) : base(rawCppThis, callDisposalMethod, strong) { }
    }

    public partial class vtkOSPRayRendererNode : vtkRendererNode
    {
        public vtkOSPRayRendererNode() { }
        public vtkOSPRayRendererNode(IntPtr rawCppThis, bool callDisposalMethod, bool strong) : base(rawCppThis, callDisposalMethod, strong) { }
    }

    public partial class vtkViewNodeFactory : vtkObject
    {
        public vtkViewNodeFactory() { }
        public vtkViewNodeFactory(IntPtr rawCppThis, bool callDisposalMethod, bool strong) : base(rawCppThis, callDisposalMethod, strong) { }
    }

    public partial class vtkRenderPass : vtkObject
    {
        public vtkRenderPass() { }
        public vtkRenderPass(IntPtr rawCppThis, bool callDisposalMethod, bool strong) : base(rawCppThis, callDisposalMethod, strong) { }
    }

    // Types the wrappers take or return only.
    public partial class vtkLight : vtkObject { }
    public partial class vtkVolume : vtkProp3D { }
    public partial class vtkTexture : vtkImageAlgorithm { }
    public partial class vtkImplicitFunction : vtkObject { }
    public partial class vtkPiecewiseFunction : vtkDataObject { }
    public partial class vtkMultiBlockDataSet : vtkDataObject { }
    public partial class vtkOverlappingAMR : vtkDataObject { }
    public partial class vtkMutableDirectedGraph : vtkDataObject { }
    public partial class vtkRectilinearGrid : vtkDataSet { }
    public partial class vtkExodusIIReader : vtkMultiBlockDataSetAlgorithm
    {
        // The kinds of Exodus II objects, numbered as the Exodus II library numbers them.
        public enum ObjectType
        {
            /// <summary>
            /// Only these object kinds are listed in this stub; VTK's enum also names further
            /// kinds, such as assemblies, parts, materials and connectivity, with their own
            /// numbers.
            /// </summary>
            ELEM_BLOCK = 1,
            NODE_SET = 2,
            SIDE_SET = 3,
            ELEM_MAP = 4,
            NODE_MAP = 5,
            EDGE_BLOCK = 6,
            EDGE_SET = 7,
            FACE_BLOCK = 8,
            FACE_SET = 9,
            ELEM_SET = 10,
            EDGE_MAP = 11,
            FACE_MAP = 12,
            GLOBAL = 13,
            NODAL = 14
        }
    }
    public partial class vtkExodusIIReaderParser : vtkObject { }
    public partial class vtkCellMetadata : vtkObject { }
    public partial class vtkCellGridResponders : vtkObject { }
    public partial class vtkOpenGLCellGridMapper : vtkMapper { }

    public partial class vtkInformationDoubleKey : vtkInformationKey
    {
        public vtkInformationDoubleKey(string name) : base(name) { }
    }

    public partial class vtkInformationStringKey : vtkInformationKey
    {
        public vtkInformationStringKey(string name) : base(name) { }
    }

    public partial class vtkInformationObjectBaseKey : vtkInformationKey
    {
        public vtkInformationObjectBaseKey(string name) : base(name) { }
    }
}
