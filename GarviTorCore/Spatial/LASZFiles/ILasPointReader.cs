using laszip.net;

namespace GarviTor.Spatial.LASZFiles
{
    /// <summary>
    /// Collects the points of a LAS file as it is read: InitialisePointCollection is called once
    /// with the point count, then Add once per point in file order.
    /// </summary>
    public interface ILasPointReader
    {
        int Count { get; }

        void InitialisePointCollection(int size);

        void Add(laszip_point point, laszip_header header);
    }
}
