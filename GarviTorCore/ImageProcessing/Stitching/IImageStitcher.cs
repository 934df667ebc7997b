using GarviTor.ImageProcessing.Projecting;

namespace GarviTor.ImageProcessing.Stitching
{
    /// <summary>Joins the projected forward and rearward images into one panorama.</summary>
    public interface IImageStitcher
    {
        bool Stitch(ProjectedImage forward, ProjectedImage rearward, out ProjectedImage stitched, out string errorMessage);
    }
}
