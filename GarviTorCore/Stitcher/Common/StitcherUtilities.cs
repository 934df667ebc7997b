using System.Collections.Generic;

namespace Stitcher.Common
{
    public static class StitcherUtilities
    {
        /// <summary>Extensions (lower case, with the dot) of the lens images that are stitched.</summary>
        public static readonly List<string> ImageFileExtensionsLower = new List<string> { ".jpg", ".png" };

        /// <summary>The last character of a lens image name: F for the forward lens, R for the rearward lens.</summary>
        public const char ForwardFileSuffix = 'F';

        public const char RearwardFileSuffix = 'R';

        public static readonly List<char> InputFileSuffices = new List<char> { ForwardFileSuffix, RearwardFileSuffix };

        public static string FilesCouldntBeDeletedMessage(int imageFilesThatCouldntBeDeleted, int scriptsThatCouldntBeDeleted)
        {
            return $"Warning: {imageFilesThatCouldntBeDeleted} temporary image file(s) and {scriptsThatCouldntBeDeleted} script file(s) could not be deleted.";
        }
    }
}
